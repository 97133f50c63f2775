/*
 * Location component with no behavior beyond its inherited empty hooks.
 */
using UnityEngine;

public class AdditionalLocation : BaseLocation {

}
