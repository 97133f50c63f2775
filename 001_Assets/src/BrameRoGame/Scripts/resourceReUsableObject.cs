/*
 * A resource that can be harvested a limited number of times. A click checks the first cost entry
 * and prepares the default process. When that process ends, the object either starts a timed Self
 * process to regrow, or frees its cells and is destroyed. A Research process, saved per profile,
 * upgrades the Food3 object and plays its effects. Materials switch between the used and the
 * regrown look, tree textures follow the harvest count, and the award icon shows whenever the
 * object is ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class resourceReUsableObject : worldObject
{
	/// <summary>
	/// True while _Grow runs. Clicks are refused with a message during that time.
	/// </summary>
	public bool StateGrowing; 

	[SerializeField] ParticleSystem[] useParticles;
	[SerializeField] Material[] useMaterials;

	/// <summary>
	/// -1 means unlimited. Otherwise ReUsable counts it down, and EndProcess destroys the object
	/// once it is 1 or less. Starting at 5, four harvests count it down to 1 and the fifth removes
	/// the object.
	/// </summary>
	public int countReUsable = 5;
	/// <summary>
	/// Harvests done so far. It forms the cut texture suffix, so the first regrow loads Tree0_cut1
	/// for Trees_collect6.
	/// </summary>
	int countGetBonus = 0;

	void Start()
	{
		// When research was saved as done for this profile, replays the Research ending without an
		// award. That restores the upgrade and effects and then starts regrowth as after a
		// harvest.
		if (name == "Food3" && BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.Research, 0, true) != 0)
		{
			currentProcess = listProcesses.Get("Research");
			EndProcess(null, false, false);
		}
	}
	
	public void Grow(float scale, float time)
	{
		StateGrowing = true;
		StartCoroutine(_Grow(scale, time));
	}

	/// <summary>
	/// Scales from scale up to 1 over time seconds. For example, time 4 gives a rate of 0.25 per
	/// second. Vector3.Lerp clamps t, so the last frame lands exactly on full size before the
	/// object is marked ready.
	/// </summary>
	IEnumerator _Grow(float scale, float time)
	{
		float t = 0.0F;
		float rate = 1.0F / time; 
		Vector3 startScale = Vector3.one * scale;
		
		while (t < 1.0F)
		{
			t += Time.deltaTime * rate;
			currentTransform.localScale = Vector3.Lerp(startScale, Vector3.one, t);
			yield return null;
		}

		isEndSelfProcess = true;
		StateGrowing = false;
	}

	public override bool isAllowAction  
	{
		get
		{
			// Also requires the self process to have ended and the player to have enough for the
			// default process cost.
			return base.isAllowAction && isEndSelfProcess && Player.isEnough(listProcesses.Get().cost, false);
		}
	}

	public override bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false)
	{
		if(StateGrowing)
		{
			BrameroSpeak.ShowMessage(LangXML.Label(80));
			return false;
		}

		// The base returns true for a locked object or one busy with a worker. Those clicks, like
		// clicks before regrowth ends, do nothing here.
		if (base.OnClickUp(id, autoClick) || !isEndSelfProcess)
			return false;
		
		// Only the first cost entry is checked here; PreparingProcess then charges the whole cost
		// array.
		if (!Player.isEnough(listProcesses.Get().cost[0], true))
		{
			BrameroSpeak.ShowMessage(LangXML.Label(98));
			return false;
		}

		PreparingProcess();
		return false;
	}

	public override void OnHoverPointer(bool _isOver)
	{
		// Locked objects get a plain tooltip, worker-busy objects get none, idle objects show
		// remaining harvests with bonus and cost, and regrowing objects show this instance's
		// progress.
		if (!isUnLock)
		{
				if (_isOver)
					mTooltipLabel.Initiate(LangXML.Label(424));

			myWin.Panel(_WindowPanel.Window.TooltipLabel, _isOver);
			return;
		}

		if (isWorkerProcess)
			return;

		if (!isSelfProcess)
		{
			base.OnHoverPointer(_isOver);

			if (_isOver)
				mTooltipGetResource.Initiate(prefabName, countReUsable, listProcesses.Get().Bonus, listProcesses.Get().Cost);

			myWin.Panel(_WindowPanel.Window.TooltipGetResource, _isOver);
			return;
		}

		bool haveProcess = currentProcess != null;
		mTooltipGameObject.Initiate(string.Empty, haveProcess, haveProcess ? currentProcess.valueProgress : 0, instanceId);
		myWin.Panel(_WindowPanel.Window.TooltipWorldObject, _isOver);
	}
		
	public override void CanceledProcess()
	{
		base.CanceledProcess();
		ShowIconAward = true;
	}

	/// <summary>
	/// The award icon shows unless a Research process exists and is unfinished.
	/// </summary>
	public override void UnLocked()
	{
		_DataWorldObjects.ProcessData process = listProcesses.Get("Research");
		bool state = true;
		if (process != null)
			if (!process.finish) state = false;

		ShowIconAward = state;
	}

	public override void Upgrade(int newLevel)
	{
		// newLevel is ignored; only Food3 reacts, by marking its research finished.
		switch(prefabName)
		{
		case "Food3":
			isResearch = true;
			break;
		}
	}


	public bool isResearch
	{
		get { return listProcesses.Get("Research").finish; }
		set { listProcesses.Get("Research").finish = value; }
	}

	public override void EndProcess(WorkerBehavior worker, bool isFishing = false, bool needAward = true)
	{
		// The base call ends the worker process and gives the award, always with isFishing false.
		base.EndProcess(worker, false, needAward);

		switch(currentProcess.id)
		{
		case "Research":
			// Saving the flag lets Start replay this ending on the next load. Food3 needs
			// particles at indices 0 to 2.
			BrameroPlayerPrefs.Instance.SetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.Research, 1, true);
			Upgrade(Level + 1);

			switch(prefabName)
			{
			case "Food3":
				useParticles[0].Play();
				useParticles[1].Play();
				useParticles[2].Play();
				break;
			}

			Destroy(Creator.Instantiate(Resources.Load<Object>("Prefabs/Effects/FX_Explore"), pointCreateAward.position, Quaternion.identity), 5);
			ShowIconAward = true;
			break;
		}
		
		if (countReUsable > 1 || countReUsable == -1)
		{
			switch(prefabName)
			{
			case "Stones1":
				useParticles[0].Stop();
				break;
			}
			ReUsable();
		}
		else
		{
			// Frees the footprint cells before the GameObject is destroyed.
			FreePlace();
			Destroy(gameObject);
		}
	}

	protected override void EndSelfProcess()
	{
		base.EndSelfProcess();
		
		if(useMaterials != null && cachedRenderer != null && useMaterials.Length > 1)
			cachedRenderer.material = useMaterials[0];

		ShowIconAward = true;
	}

	protected override void PreStartSelfProcess()
	{
		base.PreStartSelfProcess();
		ShowIconAward = false;
	}

	void ReUsable()
	{
		// Counts the harvest and shows the used material, index 1, when at least two materials
		// exist. EndSelfProcess switches back to index 0. Trees load their cut texture. The Self
		// process then restarts so the object regrows.
		countGetBonus++;
		if (countReUsable > 0)
			countReUsable--;

		if(useMaterials != null && cachedRenderer != null && useMaterials.Length > 1)
			cachedRenderer.material = useMaterials[1];

		switch(prefabName)
		{
		case "Stones1":

			break;
		case "Trees_collect6":
			cachedRenderer.material.mainTexture = Resources.Load<Texture>("Textures/Environment/Tree0_cut" + countGetBonus);
			break;
		case "Trees_collect7":
			cachedRenderer.material.mainTexture = Resources.Load<Texture>("Textures/Environment/Tree1_cut" + countGetBonus);
			break;
		case "Trees_collect8":
			cachedRenderer.material.mainTexture = Resources.Load<Texture>("Textures/Environment/Tree3_cut" + countGetBonus);
			break;
		}

		currentProcess = listProcesses.Self;
		StartSelfProcess();
	}
	
	public override void StartProcess()
	{
		switch(prefabName)
		{
		case "Stones1":
			// The Stones1 particle runs during the harvest and is stopped in EndProcess when the
			// stone can be harvested again.
			useParticles[0].Play(true);
			break;
		}
		base.StartProcess();
	}
}
