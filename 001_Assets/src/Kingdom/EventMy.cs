/*
 * Holds an inspector-set UnityEvent array and logs clicked button ids.
 */
using UnityEngine;
using UnityEngine.Events;


public class EventMy : MonoBehaviour 
{

	public UnityEvent[] events;

	public void OnClickButton(string id)
	{
		Debug.Log("OnClick My: "+id);
	}
}
