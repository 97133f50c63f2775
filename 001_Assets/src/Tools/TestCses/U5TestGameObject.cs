/*
 * Debugging aid: each Update mirrors activeSelf and activeInHierarchy into public fields and
 * accumulates deltaTime, and context-menu items toggle activity and log both flags.
 */
using UnityEngine;
public class U5TestGameObject : MonoBehaviour 
{
	public bool _activeSelf;
	public bool _activeInHierarchy;
	public bool _active;
	public float updateValue;
	
	[ContextMenu("Set Active")]
	void SetActiveTest()
	{
		gameObject.SetActive(_active);
		ShowDebug();
	}
	
	[ContextMenu("Debug")]
	void ShowDebug()
	{
		Update();
		Debug.Log("Active Self: "+gameObject.activeSelf+" Active In Hierarcy: "+gameObject.activeInHierarchy);
	}
	
	void Update()
	{
		updateValue += Time.deltaTime;
		_activeSelf = gameObject.activeSelf;
		_activeInHierarchy = gameObject.activeInHierarchy;
	}
}
