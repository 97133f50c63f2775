/*
 * Empty MonoBehaviour: its Start method has no body, so attaching it adds no behaviour.
 */
using UnityEngine;

  
public class mHelpPromt_notUsed : MonoBehaviour
{
    private void Start()
    {
    }
}
