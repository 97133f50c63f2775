/*
 * Holds inspector-assigned aura materials and a renderer; it defines no behaviour.
 */
using UnityEngine;

public class BrameroSetTexturemapFlag : MonoBehaviour
{
	public Material Aura_PlaneQuest;
	public Material Aura_PlaneFreeEnemy;
	public MeshRenderer Aura_Plane;

}
