/*
 * Publishes two boundary transforms, Left and Right, through a static Instance set in Awake.
 */
using UnityEngine;

public class CameraBoards : MonoBehaviour
{
	public Transform Left;

	public Transform Right;

	public static CameraBoards Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}
}
