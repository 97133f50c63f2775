/*
 * Decoration world object that adds no behaviour to worldObject.
 */
using UnityEngine;

public class DecorObject : worldObject
{
}
