/*
 * Removes its own game object when Press is called; Update does nothing.
 */
using UnityEngine;

public class Attention_system : MonoBehaviour
{
	public void Press()
	{
		Object.Destroy(base.gameObject);
	}

	private void Update()
	{
	}
}
