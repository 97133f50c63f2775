/*
 * Adds no members; behaves exactly like the mTooltip base.
 */
using UnityEngine;

public class mTooltipMapLocation : mTooltip
{
}
