/*
 * Each frame sets this rotation from ExQuaternion.Pow of rotateOffset's local rotation and
 * Time.time.
 */
using UnityEngine;
public class exquaternionTested : MonoBehaviour 
{

	public Transform rotateOffset;

	void Update()
	{
		transform.rotation = ExQuaternion.Pow(rotateOffset.localRotation,Time.time);
	}
}
