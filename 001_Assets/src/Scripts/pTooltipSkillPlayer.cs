/*
 * Defines a MonoBehaviour component type that declares no members.
 */
using System.Xml.Serialization;

using UnityEngine;
using UnityEngine.UI;
using myNGUIClasses;

public class pTooltipSkillPlayer : MonoBehaviour
{
}
