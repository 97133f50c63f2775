/*
 * Projectile contract: its object, removal, and flight coroutines toward a point or transform.
 */
using System.Collections;
using UnityEngine;

public interface IBullet {
	GameObject Get { get; }
	void Delete();
	IEnumerator Run(Vector3 targetPos, float speed);
	IEnumerator Run(Transform target, float speed);
}
