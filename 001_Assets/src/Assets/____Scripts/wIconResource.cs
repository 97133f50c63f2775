/*
 * One collectable reward icon. ApplyData picks its mesh from myAwards, then PlayEffect walks the
 * icon along its flight path, starts the bobbing loop and schedules automatic collection after
 * five seconds. Hovering the mouse collects it earlier unless the game is paused. Collection hides
 * the icon, waits a short random time, credits the reward to Player, and then shows a floating
 * number and sound for ordinary resources or sends an artefact effect toward the inventory button,
 * before destroying the icon. isCollect ensures collection happens once, whichever path triggers
 * it.
 */
using UnityEngine;

public class wIconResource : MonoBehaviour {

	public ParticleSystem effect;

    /// <summary>
    /// Данные что мы добываем
    /// </summary>
    private cResource value;
	[SerializeField]
	private MeshFilter filter;
	[SerializeField]
	private Renderer render;


	[SerializeField]
	private Transform trans;

	#region LogicCollectIconResource

	private bool isCollect = false;

	#endregion

	/// <summary>
	/// Reached from both OnMouseOver and the five-second Invoke; the flag makes the second call a
	/// no-op.
	/// </summary>
	private void Collect() {
		if (isCollect)
			return;
		
		isCollect = true;
		// The icon is hidden and unclickable at once, though the reward is credited only after the
		// delay below.
		render.enabled = false;
		GetComponent<Collider>().enabled = false;
        // Invoke takes the method name as a string, so renaming AddResource breaks this without a
        // compile error.
        Invoke("AddResource", Random.Range(0, 0.25f));
	}

	private bool stopped = false;

	/// <summary>
	/// Применить значение бонуса и его первоначальное положение
	/// </summary>
	public void ApplyData(cResource _value, Vector3[] points, float delay)
    {
		value = _value;

        // Ordinary resources take the mesh at their type's integer index. Artefacts, which
        // BonusWorld gives an id, also get the artefact's own texture. Anything else is rejected
        // and destroyed before the flight starts.
        if (value.type != EntitiesDataPlayer.pResources.None && value.type != EntitiesDataPlayer.pResources.Artefact)
        {
            filter.mesh = myAwards.GetMeshResource((int)_value.type);
        }
        else if(value.id>-1)
        {
            filter.mesh = myAwards.GetMeshResource((int)_value.type);
            render.material.mainTexture = pDataArtefacts.iconArtefact(((pArtefacts.pIdArtefact)value.id));
        }
		else
        {
			Debug.LogWarning("Ошибка при инициализации иконки бонуса: "+ _value.type);
			Destroy (gameObject);
			return;
		}

		StartCoroutine(PlayEffect(delay, points));
	}

	/// <summary>
	/// Hovering is enough to collect; a timeScale of zero blocks it.
	/// </summary>
	void OnMouseOver() {
		if (Time.timeScale != 0) {
			Collect();
		}
	}
	
	private void AddResource() {
		
		Player.Add (value, false);

		if (value.type != EntitiesDataPlayer.pResources.Artefact) {
			// The resource type's integer value doubles as the icon index, which wNumber maps to
			// mesh index type plus 13.
			wNumberManager.Create ("BonusGameWorld", value.count, (int)value.type, trans.position);
			switch(value.type){
				case EntitiesDataPlayer.pResources.Money : SoundManager.StartSound(140, false, SoundManager.SoundType.GameEvent); break;
				case EntitiesDataPlayer.pResources.Food : SoundManager.StartSound(139, false, SoundManager.SoundType.GameEvent); break;
				case EntitiesDataPlayer.pResources.Exp : SoundManager.StartSound(142, false, SoundManager.SoundType.GameEvent); break;
				case EntitiesDataPlayer.pResources.Crystals : SoundManager.StartSound(143, false, SoundManager.SoundType.GameEvent); break;
				case EntitiesDataPlayer.pResources.Wood : SoundManager.StartSound(144, false, SoundManager.SoundType.GameEvent); break;
				case EntitiesDataPlayer.pResources.Stones : SoundManager.StartSound(145, false, SoundManager.SoundType.GameEvent); break;
				case EntitiesDataPlayer.pResources.Skins : SoundManager.StartSound(146, false, SoundManager.SoundType.GameEvent); break;
			}
		} else
        {
            // Artefacts get no floating number; instead, a flying effect travels to the Inventary
            // button over two seconds and then shows a localized message.
            GameObject effectArtefact = Instantiate(Resources.Load<GameObject>("Prefabs/Effects/FX_Artefact"), transform.position, Quaternion.identity) as GameObject;
            wFlyToButton scr = effectArtefact.GetComponent<wFlyToButton>();
			scr.Initiate("Inventary", LangXML.Label(54), 2f);
			SoundManager.StartSound(26, false, SoundManager.SoundType.GameEvent);
		}
		
		Destroy(gameObject);
	}

	
	private System.Collections.IEnumerator PlayEffect(float delay, Vector3[] points) {
		// Each path point is held for 0.025 seconds, so a 20-point path takes half a second;
		// collection mid-flight stops the walk.
		yield return new WaitForSeconds(delay);
		for(int i=0;i<points.Length;i++){
			if(isCollect)yield break;
			trans.position = points[i];
			yield return new WaitForSeconds(0.025f);
		}
		
		effect.Play(true);
		
		StartCoroutine(bonusFlyIcon());
		// Uncollected icons collect themselves five seconds after landing. This Invoke also breaks
		// silently if Collect is renamed.
		Invoke("Collect", 5f); 

	}
	
	/// <summary>
	/// Rises by yUp and then falls back, once each. On the way up, the speed starts at 1/timeUp and
	/// eases to a tenth of that; the boost values then swap, so the fall speeds up from a tenth
	/// back to full. With timeUp 0.25, the rate eases from 4 to 0.4 per second over about 0.46
	/// seconds.
	/// </summary>
	private System.Collections.IEnumerator upY(float yUp, float timeUp) {
		
		float maxRate = 1/timeUp;
		
		float rateBoostUp = 1/(timeUp*1.85f);
		float rateBoostDown = 1/timeUp;
		float rateBoost = rateBoostUp;
		float startBoost = maxRate;
		float endBoost = maxRate*0.1f;
		
		Vector3 currentVector = trans.position;
		
		float yStart = currentVector.y;
		float yEnd = yStart+yUp;
		
		float swapY = 0;
		float rate = 0;
		float deltaT = 0;
		float swapBoost = 0;
		float t = 0;
		float tBoost = 0;
		
		int countUp = 0;
		
		while(true){
			while(t<1){
				
				if(stopped)yield break;
				
				deltaT = Time.smoothDeltaTime;
				
				if(tBoost<1){
					tBoost += deltaT * rateBoost;
					rate = Mathf.Lerp(startBoost, endBoost, tBoost);
				}
				
				t += deltaT * rate;
				currentVector.y = Mathf.Lerp(yStart, yEnd, t);
				trans.position = currentVector;
				// Snaps to the end once t is within 1 percent, so the last step lands exactly on
				// yEnd.
				if(t>0.99f){
					t = 1;
					currentVector.y = yEnd;
					trans.position = currentVector;
				}
				
				yield return null;
				
			}
			
			// The second pass ends the coroutine, so each call moves up and back once.
			if(countUp!=0){
				yield break;
			}
			
			countUp++;
			
			swapY = yEnd;
			yEnd = yStart;
			yStart = swapY;
			
			swapBoost = endBoost;
			endBoost = startBoost;
			startBoost = swapBoost;
			
			rateBoost = rateBoostDown;
			tBoost = 0;
			t = 0;
		}
	}
	
	
	
	private System.Collections.IEnumerator bonusFlyIcon() {
		// Repeats until the icon is destroyed, since stopped stays false: a 5.5 bounce, emission
		// on for 0.1 seconds, a 1.5 hop, then 0.675 seconds with emission off.
		while(!stopped){
			yield return StartCoroutine(upY(5.5f, 0.25f));
			
			effect.enableEmission = true;
			yield return new WaitForSeconds(0.1f);
			yield return StartCoroutine(upY(1.5f, 0.1f));
			
			effect.enableEmission = false;
			yield return new WaitForSeconds(0.675f);
		}
	}

}
