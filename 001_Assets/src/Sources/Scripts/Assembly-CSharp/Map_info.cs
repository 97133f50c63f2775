/*
 * Behaviour with empty Start and Update.
 */
using UnityEngine;

public class Map_info : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
