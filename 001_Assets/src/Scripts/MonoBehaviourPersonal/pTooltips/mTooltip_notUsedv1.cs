/*
 * Holds one serialized offset vector; its Start method has no body.
 */
using UnityEngine;

  
public class mTooltip_notUsedv1 : MonoBehaviour
{
    public Vector3 offsetShowPos = Vector3.zero;

    private void Start()
    {
    }
}
