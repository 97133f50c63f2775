/*
 * MonoBehaviour that animates its own transform. MovedUpDown moves localPosition back and forth
 * between the start position and endPosition, and can squash the z scale along the way.
 * ScaleHiding waits a random time, grows the object into view, shows it, then shrinks it and hides
 * it, over and over. Play starts or stops the single running coroutine and switches the collider
 * and renderer on or off to match. Initiate saves the start pose on first use. Disabling the
 * object destroys it.
 */
using UnityEngine;
using System.Collections;

public class MovedPingPong : MonoBehaviour 
{	
	public enum typeEffect
	{
		MovedUpDown,
		ScaleHiding, 
	}

	public typeEffect effect;
	
	public bool AppearEffect;
	
	private bool initiated;
	
	public bool PlayStart;
	
	private bool wasRun;
	
	private bool isScaleEffect;
	
	[SerializeField]
	private bool scaleEffect = false;
	
	private Transform cachedTransform;
	private Collider cachedCollider;
	private Renderer cachedRenderer;

	private IEnumerator runRoutine;
	
	private float _timeIteration = 1;
	private float speedIteration = 2.5f; 
	
	[SerializeField]
	private Vector3 endPosition = Vector3.zero;
	private Vector3 startPosition = Vector3.zero;
	private Vector3 startScale = Vector3.one;
	
	[SerializeField]
	private float minTimePeriod = 80;
	[SerializeField]
	private float maxTimePeriod = 140;
	
	[SerializeField]
	private float startScaleKef = 0.3f;
	
	[SerializeField]
	private float timeShowIcon = 4;
	
	/// <summary>
	/// The first call saves the transform, renderer, collider, start position and start scale.
	/// Later calls only change the speed, so the start pose is wherever the object was at its first
	/// Play or Reset.
	/// </summary>
	private void Initiate(float _speedIteration)
	{
		if(initiated)
		{
			this.speedIteration = _speedIteration;
			return;
		}
		initiated = true;
		
		cachedTransform = this.transform;
		cachedRenderer = this.GetComponent<Renderer>();
		cachedCollider = this.GetComponent<Collider>();
		
		this.startPosition = cachedTransform.localPosition;
		this.startScale = cachedTransform.localScale;
		
		this.speedIteration = _speedIteration;
	}
	
	private float getSpeed
	{
		get{
			// Layer 11 gives 45, layer 9 gives 1.8, and layer 8 or any other layer gives 5. The
			// first value of 10 is always replaced.
			float speed = 10;
			int layer = this.gameObject.layer;
			switch(layer) 
			{
			case 11:
				speed = 45;
				break;
			case 8:
				speed = 5;
				break;
			case 9:
				speed = 1.8f;
				break;
			default:
				speed = 5;
				break;
			}
			return speed;
		}
	}
	
	public void PlayOffset(Vector3 offset, float _speedIteration)
	{
		Initiate(_speedIteration);
		
		// Example: a start of (0,0,0) with an offset of (0,1,0) gives an end of (0,1,0).
		this.endPosition = this.startPosition + offset;

		Play(_speedIteration, true);
	}
	
	public void Play(bool value)
	{
		Play(getSpeed, value);
	}
	
	public void Play(float _speedIteration, bool value)
	{

		// Returns early on an inactive object, where Unity cannot start coroutines.
		if(!this.gameObject.activeInHierarchy )
		{
			ExDebug.Log(ExDebug.Color.gold, "Run Effect on a disable object: ");
			return;
		}

		Initiate(_speedIteration);
		
		if(cachedCollider != null)
		{
			cachedCollider.enabled = value;
		}
		
		if(value)
		{
			// Stops the previous run before starting a new one, so at most one Run coroutine
			// drives the transform.
			if(runRoutine != null)
			{
				StopCoroutine(runRoutine);
			}
			runRoutine = Run();
			StartCoroutine(runRoutine);
		}
		else
		{
			if(runRoutine != null)
			{
				StopCoroutine(runRoutine);
				runRoutine = null;
			}
			// Stopping also puts the position and scale back to the saved start pose.
			Reset();
		}

		if(cachedRenderer != null)
		{
			cachedRenderer.enabled = value;
		}
	}
	
	void OnDisable()
	{
		// Disabling the object schedules its destruction 0.25 seconds later, so it cannot be
		// hidden and then reused.
		Destroy(this.gameObject, 0.25f);
	}
	
	void OnEnable()
	{
		if(PlayStart)
		{
			Play(getSpeed, true);
		}
	}
	
	IEnumerator Run()
	{
		float t = 0;
		float rate = 1;
		
		// Each leg lasts distance / speed seconds. Example: distance 5 at speed 2.5 gives 2 s and
		// a rate of 0.5. If the start equals the end, the rate is infinite and each Lerp jumps
		// straight to its target.
		_timeIteration = Vector3.Distance(startPosition, endPosition) / speedIteration;
		rate = 1/_timeIteration;
		
		Vector3 scale = startScale;

		switch(effect)
		{
		case typeEffect.MovedUpDown:
			
			float startScaleZ = startScale.z;
			// The z scale is squashed to 85% at the far end of each leg.
			float endScaleZ = startScaleZ * 0.85f;
			
			Vector3 pointA = startPosition;
			Vector3 pointB = endPosition;
			
			// With AppearEffect set, every run after the first begins by growing from 40% of the
			// start scale at rate 2, which takes about half a second.
			if(AppearEffect && wasRun)
			{
				float appearRate = 2;
				
				Vector3 from = startScale * 0.4f;
				while(t < 1)
				{
					t += appearRate * Time.deltaTime;
					
					cachedTransform.localScale = Vector3.Lerp(from, startScale, t);
					
					yield return null;
				}
				t = 0;
			}
			
			wasRun = true;
			
			while(true)
			{
				while(t < 1)
				{
					yield return null;
					
					t += rate * Time.deltaTime;
					
					cachedTransform.localPosition = Vector3.Lerp(pointA, pointB, t);
					
					if(scaleEffect)
					{
						scale.z = Mathf.Lerp(startScaleZ, endScaleZ, t);
						
						cachedTransform.localScale = scale;
					}
				}
				
				// Swaps the endpoints so the next leg goes back the other way.
				Vector3 temp = pointB;
				pointB = pointA;
				pointA = temp;
				
				if(scaleEffect)
				{
					// temp.x is only scratch space for swapping the two z-scale bounds.
					temp.x = endScaleZ;
					endScaleZ = startScaleZ;
					startScaleZ = temp.x;
				}
				
				t = 0;
			}
			
		// Needs a Renderer on the object, because this branch sets it without a null check.
		// Growing and shrinking use the same rate as movement, so it depends on the distance to
		// endPosition.
		case typeEffect.ScaleHiding:
			Vector3 scaleMin = startScale * startScaleKef;
			
			cachedRenderer.enabled = true;
			
			while(true)
			{
				// Waits a random time between minTimePeriod and maxTimePeriod, jumps to
				// startScaleKef of the start scale, grows to full size, stays for timeShowIcon
				// seconds, shrinks, then hides the renderer.
				float timeplay = Random.Range(minTimePeriod, maxTimePeriod);
				
				yield return new WaitForSeconds(timeplay);
				
				cachedTransform.localScale = scaleMin;
				
				cachedRenderer.enabled = true;
				
				t = 0;
				while(t < 1)
				{
					yield return null;
					
					t += rate * Time.deltaTime;
					
					cachedTransform.localScale = Vector3.Lerp(scaleMin, startScale, t);
				}
				
				yield return new WaitForSeconds(timeShowIcon);
				
				t = 0;
				while(t < 1)
				{
					yield return null;
					
					t += rate * Time.deltaTime;
					
					cachedTransform.localScale = Vector3.Lerp(startScale, scaleMin, t);
				}
				
				cachedRenderer.enabled = false;
			}
			
		default:
			
			
			// Any other effect value ends the coroutine at once.
			yield break;
		}
	} 
	
	[ContextMenu("Save End Position")]
	void SaveEndPosition()
	{
		// Editor menu command that saves the object's current localPosition as endPosition.
		endPosition =  this.transform.localPosition;
	}
	
	/// <summary>
	/// Grows to 140% of startScale and back, each half taking about half a second at rate 2, then
	/// clears the flag. It needs a prior Play or Reset, because cachedTransform is set only in
	/// Initiate.
	/// </summary>
	IEnumerator _ScaleEffect()
	{
		float rate = 2;
		
		float t = 0;
		
		Vector3 to = startScale * 1.4f;
		Vector3 from = startScale;
		
		while(t < 1)
		{
			yield return null;
			
			t += rate * Time.deltaTime;
			
			cachedTransform.localScale = Vector3.Lerp(from, to, t);
		}
		t = 0;
		
		while(t < 1)
		{
			yield return null;
			
			t += rate * Time.deltaTime;
			
			cachedTransform.localScale = Vector3.Lerp(to,from, t);
		}
		
		isScaleEffect = false;
	}
	
	/// <summary>Меняет скейл от from до to затем обратно.</summary>
	public void ScaleEffect()
	{
		// Calls made while a pulse is running are ignored, so pulses never overlap.
		if(isScaleEffect)
		{
			return;
		}
		
		isScaleEffect = true;
		
		StartCoroutine(_ScaleEffect());
	}
	
	public void Reset()
	{
		// Before initialization this only calls Initiate, which saves the current pose as the
		// start. After that it puts back the saved start position and scale.
		if(!initiated)
		{
			Initiate(getSpeed);
			return;
		}
		cachedTransform.localPosition = this.startPosition;
		
		cachedTransform.localScale = this.startScale;
	}
} 
