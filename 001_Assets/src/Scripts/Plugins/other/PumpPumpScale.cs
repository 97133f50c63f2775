/*
 * Pops the object's scale each time it is enabled: the scale jumps to 0.55, grows to 1.2, then
 * settles to 1.
 */
using UnityEngine;
using System.Collections;

public class PumpPumpScale : MonoBehaviour {
	
	private Transform cachedTransform;
	private Transform current
	{
		get
		{
			if(!cachedTransform) cachedTransform = transform;
			return cachedTransform;
		}
	}

	IEnumerator Effect()
	{
		float t = 0f;
		float rate = 5f;
		
		Vector3 start = new Vector3(0.55f, 0.55f, 0.55f);
		current.localScale = start;
		
		Vector3 middle = new Vector3(1.2f, 1.2f, 1.2f);
		
		while(t < 1f) 
		{
            yield return null;
			// At rate 5, each phase lasts about 0.2 seconds; Lerp clamps t, so each phase ends
			// exactly on its target.
			t += rate * Time.smoothDeltaTime;
			current.localScale = Vector3.Lerp(start, middle, t);
		}

		t = 0f;
		rate = 5f;
		while(t < 1f)
		{
            yield return null;
			t += rate * Time.smoothDeltaTime;
			current.localScale = Vector3.Lerp(middle, Vector3.one, t);
		}
	}
	
	void OnEnable()
	{
		StartCoroutine(Effect());
	}
}
