/*
 * Spins cachedTransform each frame by x, y and z degrees per second in the chosen space;
 * cachedTransform must be assigned in the inspector.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	[SerializeField] private Transform cachedTransform;
	private float delta;
	public Space space = Space.Self;


    public float x = 25.0f;
    public float y;
    public float z;

    void Update()
    {
        delta = Time.deltaTime;
        cachedTransform.Rotate(x * delta, y * delta, z * delta, space);
    }

}
