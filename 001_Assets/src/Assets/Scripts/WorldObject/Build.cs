/*
 * Handles a placeable production building through its whole life: placing and dragging it on the
 * coverage grid, construction, upgrades, and repeated product generation. Placement goes through
 * the static Selected property, which commits or discards the previously selected building before
 * switching, and through SetBuild, which either commits the current cell or moves the building to
 * a free visible area. Worker processes named "Build", "Upgrade1" and "Upgrade2" change the
 * building's look in PreStartProcess, StartProcess and EndProcess. The self process runs the
 * product timer; when it ends the product is ready, and collecting it restarts the timer through
 * GenerateProduct. Level and ready state round-trip through DataSaving and ApplySaveData.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EntitiesDataPlayer;

public class Build : worldObject
{

	public const string IDSelling = "sellBuild";
	public const string Button_OK = "Ok";
	public const string Button_Cancel = "Deny";
	/// <summary>
	/// Collider size and centre restored by PanelAccept(false) when the building leaves drag mode.
	/// </summary>
	public Build.DataBoxCollider startingDataBoxCollider;
	/// <summary>
	/// Collider size and centre applied while the building is being dragged or its accept panel is
	/// shown.
	/// </summary>
	public Build.DataBoxCollider draggedDataBoxCollider;
	public Build.DataProgress dataProgress;
	public bool isAllowUpgrade;
	public bool isAddWorker;
	public bool isAddWarriors;
	public bool finishedBuilding;
	private UnityEngine.Object effectBuilding;
	[UnityEngine.SerializeField]
	private UnityEngine.Texture[] useTextures;
	private UnityEngine.GameObject groundBuild;
	/// <summary>
	/// Indices 4 and 5 are toggled by PanelAccept; the other indices are switched on per prefab in
	/// Upgrade.
	/// </summary>
	public UnityEngine.Renderer[] useRenderers;
	public UnityEngine.ParticleSystem[] useParticles;
	[UnityEngine.SerializeField]
	private UnityEngine.Collider[] useColliders;
	private UnityEngine.Vector3 screenPoint = UnityEngine.Vector3.zero;
	/// <summary>
	/// Offset from the cursor's world point to the building, kept so the grab point stays under the
	/// cursor while dragging.
	/// </summary>
	private UnityEngine.Vector3 offsetDraggedPosition = UnityEngine.Vector3.zero;


	/// <summary>
	/// Backing field for Selected; shared by all buildings, so at most one building is selected at
	/// a time.
	/// </summary>
	private static Build selected = null;

	/// <summary>
	/// Reads the layout written by DataSaving: data[1] holds level and ready flag, and data[0]
	/// holds the saved process as id, progress value and worker flag.
	/// </summary>
	public override void ApplySaveData ()
	{
		if (this.dataState.isAddData) {
			int level = this.dataState.data [1] [0];
			if (level > 0) {
				this.Upgrade (level);
			}
			this.isReadyProduct = (this.dataState.data [1] [1] > 0);
			if (this.isReadyProduct) {
				this.ShowIconAward = true;
			}
		}
		this.finishedBuilding = true;
		if (this.dataState.isProcess) {
			int id = this.dataState.data [0] [0];
			// Any saved process other than "Build" means construction already finished.
			if (this.listProcesses.Get(id).id.Equals("Build")) {
				this.finishedBuilding = false;
			}
			this.ResumeProcess (id, this.dataState.data [0] [1], this.dataState.data [0] [2] > 0);
			if (this.currentProcess.id == "GenerateProduct") {
				this.GenerateProduct();
			}
			// A saved "Planting" process is marked finished and left stopped instead of being
			// resumed.
			if (this.currentProcess.id == "Planting") {
				this.currentProcess.resume = false;
				this.isWorkerProcess = false;
				this.currentProcess.finish = true;
				return;
			}
			// Worker processes need a worker sent to the building again; self processes just
			// restart their timer.
			if (this.currentProcess.worker) {
				this.PreStartProcess ();
				GameWorld.WorkerToProcess (this);
			} else {
				this.StartSelfProcess ();
			}
		} else if (!this.isReadyProduct) {
			this.currentProcess = this.listProcesses.Self;
			if (this.currentProcess != null) {
				this.StartSelfProcess ();
			}
		}
	}

	public override _DataWorldObjects.WorldObjectData DataSaving {
		get {
			int[][] data = null;
			bool isAddData = true;
			// A process is saved when either a worker process or the self product timer is
			// running.
			bool isProcess = this.isWorkerProcess || this.isSelfProcess;
			// isAddData is set to true above, so data always gets two slots and slot 1 always
			// carries level and ready flag.
			if (isAddData) {
				data = new int[2][];
			} else if (isProcess) {
				data = new int[1][];
			}
			if (isAddData) {
				data [1] = new int[2]
				{
					this.Level,
					this.isReadyProduct ? 1 : 0
				};
			}
			if (isProcess) {
				data [0] = this.currentProcess.dataSave;
			}
			return new _DataWorldObjects.WorldObjectData (this.placeSet.startIndexCoverage, data, isProcess, isAddData);
		}
		set {
			base.DataSaving = value;
		}
	}

	/// <summary>
	/// Returns false only when the current spot had locked cells and the building was moved to a
	/// free place; it returns true both after committing and when no free place was found. Selected
	/// calls it again after false so the new spot is committed.
	/// </summary>
	public bool SetBuild ()
	{
		// No locked cells under the footprint means the spot is valid: drag mode ends, markers
		// hide, and the cells are taken in MainLocation.
		if (acPlaceBuild.CountLockCells < 1) {
			myInput.isObjectDragged = false;
			myInput.isModeDragged = false;
			worldCamera.StopDraggedMoved = false;
			this.PanelAccept = false;
			this.placeSet.Show = false;
			acDataCoverage.ShowLockCells = false;
			this.UpdatePlace ();
			SoundManager.StartSound (18, false, SoundManager.SoundType.GameEvent, 0f);
			if (!this.finishedBuilding) {
				// A new building starts its "Build" process with the resource cost of the last
				// shop item and is registered for saving.
				this.listProcesses.UpdateData ("Build", (BaseShop.lastItem as pItemShop).content.resourcesRequired, -1f);
				this.PreparingProcess ("Build");
				gDataLocations.AddSavingObject (base.gameObject.GetInterface<_DataWorldObjects.StateData>());
			}
			MainLocation.SetBuild (this.placeSet.lockcells, this.placeSet.perimetr);
			MainLocation.UpdateLayingRoads ();
		} else if (this.SetBuildInFreePlace ()) {
			// The width passed here is 100, not debugCoverage.Width, so the lock colours are
			// recomputed at the new spot with that row stride.
			this.UpdateStatePlace (this.placeSet.startIndexCoverage, 100);
			return false;
		}

		return true;
	}

	public override bool isAllowAction {
		get {
			return base.isAllowAction && this.isEndSelfProcess;
		}
	}

	/// <summary>
	/// Does nothing unless the product is ready; otherwise grants Award in world space, updates the
	/// quest counter, and restarts the product timer.
	/// </summary>
	public void GetProduct ()
	{
		if (this.isReadyProduct) {
			cResource[] award = this.Award;
			if (award [0].type == pResources.Eat) {
				SoundManager.StartSound (141, false, SoundManager.SoundType.GameEvent);
			}
			if (award == null) {
				Debug.LogError ("Error get product: " + base.gameObject.name);
			} else {
				// A Hut with the HutBonus skill gets an extra award of the same type as the first
				// entry, counting the skill value rounded; for example 2.6 adds 3.
				if (this.prefabName.Equals ("Hut")) {
					pSkills.dataSkill skill = Player.GetSkill (pSkills.pID.HutBonus);
					if (skill != null) {
						cResource hutBonus = new cResource (award [0].type, Mathf.RoundToInt (skill.value));
						int count = award.Length;
						Array.Resize<cResource> (ref award, count + 1);
						award [count] = hutBonus;
					}
				}
				myAwards.BonusWorld (award, TransformEx.GetOffsetPosY (this.currentTransform, 3f), 0f, 6f);
				mQuest.UpdateConditions ("GetAward" + this.prefabName, 1);
				this.GenerateProduct ();
			}
		}
	}

	public override bool OnClickUp (int id, bool autoClick = false, bool getProductOnly = false)
	{
		// Clicks are ignored while the game is paused.
		if (Time.timeScale == 0f) {
			return false;
		}
		// Passes the ready state to the base class before its click handling runs.
		this.isReadyProductParent = this.isReadyProduct;
		if (base.OnClickUp (id, autoClick, false)) {
			return false;
		}
		if (this.isReadyProduct) {
			if (!getProductOnly) {
				this.GetProduct ();
			} else {
				// When only collecting products, each building collects after its own random delay
				// of up to 0.8 seconds instead of all at once.
				base.StartCoroutine (this.GetProductRoutine ());
			}
			return true;
		}
		if (getProductOnly) {
			return true;
		}
		// Setting Selected may commit or delete the previously selected building before this one
		// takes over.
		Build.Selected = this;
		if (this.isAllowUpgrade && this.finishedBuilding) {
			myWin.Panel (_WindowPanel.Window.MenuBuild);
			myInput.idObjectDragged = string.Empty;
			return true;
		}
		return false;
	}

	private System.Collections.IEnumerator GetProductRoutine ()
	{
		yield return new WaitForSeconds (UnityEngine.Random.Range (0f, 0.8f));
		this.GetProduct ();
		yield break;
	}

	public override void OnHoverPointer (bool _isOver)
	{
		// No tooltip while under construction or while the placement grid is shown for dragging.
		if (!this.finishedBuilding || (this.isAllowDragged && this.placeSet.Show)) {
			return;
		}
		base.OnHoverPointer(_isOver);
		if (this.isWorkerProcess) {
			return;
		}
		if (_isOver) {
			string structureName = BrameroLocalizNames.GetStructureName (this.prefabName);
			// Tooltip shows the level one-based, so Level 0 shows as 1; the progress bar appears
			// only while a product timer exists and has not reached 1.
			string description = " " + BrameroLocalizNames.GetStructureDescription (this.prefabName, this.Level);
			bool useProgressBar = this.currentProcess != null && this.currentProcess.valueProgress < 1f && this.listProcesses.Self != null;
			mTooltipGameObject.Initiate(string.Concat(new object[]
			{
				structureName,
				" (" + LangXML.Label(150) + " ",
				this.Level + 1,
				")\n",
				description
			}), useProgressBar, (!useProgressBar) ? 0f : this.currentProcess.valueProgress, this.instanceId);
		}
		myWin.Panel (_WindowPanel.Window.TooltipWorldObject, _isOver);
	}

	public override void CanceledProcess ()
	{
		base.CanceledProcess ();
		// Cancelling an unfinished building removes it from the location.
		if (!this.finishedBuilding) {
			MainLocation.DeleteBuild (base.gameObject);
		}
	}

	public bool isGenerateAward {
		get {
			return this.listProcesses.Self != null;
		}
	}

	/// <summary>
	/// Level 0 takes the bonus of "GenerateProduct", level n the bonus of "Upgrade" + n; if that is
	/// null, one resource with count 10 is returned.
	/// </summary>
	public cResource[] Award {
		get {
			cResource[] array = null;
			if (this.Level < 1) {
				array = this.listProcesses.Get ("GenerateProduct").Bonus;
			} else {
				array = this.listProcesses.Get ("Upgrade" + this.Level).Bonus;
			}
			if (array == null) {
				array = new cResource[]
				{
					new cResource
					{
						count = 10
					}
				};
			}
			return array;
		}
	}

	protected override void PreStartSelfProcess ()
	{
		base.PreStartSelfProcess ();
		this.ShowIconAward = false;
		this.enabledFX = false;
	}

	/// <summary>
	/// Turns emission of every non-null particle system on or off; the loop walks the array from
	/// the end to the start.
	/// </summary>
	private bool enabledFX {
		set {
			int index = (this.useParticles != null) ? this.useParticles.Length : 0;
			UnityEngine.ParticleSystem particleSystem = null;
			while (index > 0) {
				particleSystem = this.useParticles [--index];
				if (particleSystem != null) {
					particleSystem.enableEmission = value;
				}
			}
		}
	}

	protected override void EndSelfProcess ()
	{
		base.EndSelfProcess ();
		this.ShowIconAward = true;
		this.enabledFX = true;
	}

	/// <summary>
	/// Restarts the product timer from zero by breaking any running self process first; does
	/// nothing for buildings without a self process.
	/// </summary>
	public void GenerateProduct ()
	{
		if (!this.isGenerateAward) {
			return;
		}
		this.currentProcess = this.listProcesses.Self;
		this.BreakSelfProcess ();
		this.StartSelfProcess ();
	}

	/// <summary>
	/// A product is ready exactly when the self process has ended.
	/// </summary>
	protected virtual bool isReadyProduct {
		get {
			return this.isEndSelfProcess;
		}
		set {
			this.isEndSelfProcess = value;
		}
	}

	public override void PreStartProcess ()
	{
		switch (this.currentProcess.id) {
		// An upgrade pauses product generation while the worker is busy.
		case "Upgrade2":
		case "Upgrade1":
			SoundManager.StartSound (29, false, SoundManager.SoundType.GameEvent);
			this.BreakSelfProcess ();
			break;
		case "Build":
			// If a construction texture is set it is used; otherwise the model is hidden and a
			// construction-site prefab is spawned as a child, which EndProcess destroys later.
			if (this.useTextures [0] != null) {
				this.cachedRenderer.material.mainTexture = this.useTextures [0];
			} else {
				UnityEngine.GameObject constructionSite = Resources.Load ("Prefabs/Parts/Construction_site", typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
				this.cachedRenderer.gameObject.SetActive (false);
				this.groundBuild = Creator.Instantiate<UnityEngine.GameObject> (constructionSite, this.cachedRenderer.transform.position);
				this.groundBuild.transform.parent = this.cachedTransform;
			}
			break;
		case "GenerateProduct":
			this.GenerateProduct ();
			break;
		}
		base.PreStartProcess ();
	}

	public override void StartProcess ()
	{
		// The construction effect is placed 4 units along -Z from the renderer and kept in
		// effectBuilding so EndProcess can destroy it.
		if (this.currentProcess.id == "Build") {
			if (this.groundBuild != null) {
				this.groundBuild.transform.FindChild ("Construction_site").GetComponent <UnityEngine.Animation>().Play ();
			}
			this.effectBuilding = Creator.Instantiate (Resources.Load ("Prefabs/Effects/FX_ConstructCH"), TransformEx.GetOffsetPosZ(this.cachedRenderer.transform, -4f), UnityEngine.Quaternion.Euler (270f, 0f, 0f));
		}
		base.StartProcess ();
	}

	public override void EndProcess (WorkerBehavior worker, bool isFishing = false, bool needAward = true)
	{
		switch (this.currentProcess.id) {
		case "Build":
			SoundManager.StartSound (22, false, SoundManager.SoundType.GameEvent);
			// Construction finished: restore the normal look, swap the running effect for a finish
			// effect destroyed after 3 seconds, then start producing.
			this.finishedBuilding = true;
			if (this.groundBuild != null) {
				UnityEngine.Object.Destroy (this.groundBuild);
				this.cachedRenderer.gameObject.SetActive (true);
			} else {
				this.cachedRenderer.material.mainTexture = this.useTextures [1];
			}
			UnityEngine.Object.Destroy (this.effectBuilding);
			UnityEngine.Object.Destroy (Creator.Instantiate (Resources.Load ("Prefabs/Effects/FX_ConstructFinish"), TransformEx.GetOffsetPosZ(this.cachedRenderer.transform, -4f), UnityEngine.Quaternion.Euler (270f, 0f, 0f)), 3f);
			// Buildings flagged isAddWorker spawn a Worker at the perimeter cell used as the
			// entrance.
			if (this.isAddWorker) {
				gDataLocations.AddUnit (_DataLocation.ListLocation.Main, "Worker", new int[]
				{
					this.placeSet.perimetr [this.placeSet.enterIndex]
				});
			}
			this.GenerateProduct ();
			break;
		case "Upgrade2":
		case "Upgrade1":
			SoundManager.StartSound (22, false, SoundManager.SoundType.GameEvent);
			// Raising the level also changes textures and renderers in Upgrade, and restarts
			// production with the new level's award.
			this.Upgrade (this.Level + 1);
			this.GenerateProduct ();
			mQuest.UpdateConditions ("Upgrade" + this.prefabName, 1);
			BrameroSpeak.ShowMessage (LangXML.Label(91));
			break;
		}
		base.EndProcess (worker, false, true);
	}

	public override void OnClickDown ()
	{
		// A press only starts a drag when drag mode is on and this building is the one marked for
		// dragging.
		if (myInput.isModeDragged && myInput.idObjectDragged.Equals (this.instanceId)) {
			myInput.isObjectDragged = true;
			worldCamera.StopDraggedMoved = true;
			Build.Selected = this;
			this.PanelAccept = false;
			this.DraggedStart ();
		}
	}

	/// <summary>
	/// Levels below 1 are ignored. Renderers are enabled per prefab by index; for example a Hut
	/// reaching Level 2 enables renderers 0 and 1.
	/// </summary>
	public override void Upgrade (int newLevel)
	{
		if (newLevel < 1) {
			return;
		}
		this.finishedBuilding = true;
		this.Level = newLevel;
		// With Level 1 this reads useTextures[2], since 0 and 1 hold the construction and finished
		// textures.
		if (this.useTextures [this.Level + 1] != null) {
			this.cachedRenderer.material.mainTexture = this.useTextures [this.Level + 1];
		}
		switch (this.prefabName) {
		case "Plot":
			this.useRenderers [6].enabled = true;
			this.useRenderers [this.Level + 5].enabled = true;
			break;
		case "Barrack":
			this.useRenderers [this.Level - 1].enabled = true;
			this.useRenderers [this.Level + 1].enabled = true;
			if (this.Level == 2) {
				this.cachedRenderer.transform.parent.GetComponent<UnityEngine.Animation> ().Play ();
			}
			this.useRenderers [2].enabled = true;
			this.useRenderers [this.Level + 5].enabled = true;
			break;
		case "Ore_mine":
		case "Hunters":
		case "Hut":
		case "Barrack2":
		case "Elders_tent":
			this.useRenderers [0].enabled = true;
			this.useRenderers [this.Level - 1].enabled = true;
			break;
		case "Gold_mine":
			// Gold_mine swaps the texture of renderer 0 using useTextures[Level + 3].
			this.useRenderers [0].material.mainTexture = this.useTextures [this.Level + 3];
			this.useRenderers [0].enabled = true;
			this.useRenderers [this.Level].enabled = true;
			if (this.Level == 1) {
				base.GetComponent <imagePlayAnimation> ().enabled = true;
			}
			this.useRenderers [1].enabled = true;
			break;
		}
	}

	/// <summary>
	/// Switching to a different building while the old one still shows its placement grid settles
	/// the old one first: it is placed, unless Cancel was pressed on an unfinished building, which
	/// is then deleted. The click-cancel flag is cleared afterwards.
	/// </summary>
	public static Build Selected {
		get {
			return Build.selected;
		}
		set {
			if (Build.selected != null && Build.selected != value && Build.selected.placeSet.Show) {
				if (!myInput.ClickBtnCancel) {
					// A false result means the building was moved to a free place, so a second
					// call commits it there.
					if (!Build.selected.SetBuild ()) {
						Build.selected.SetBuild ();
					}
				} else if (Build.selected.finishedBuilding) {
					if (!Build.selected.SetBuild ()) {
						Build.selected.SetBuild ();
					}
				} else {
					MainLocation.DeleteBuild (Build.selected.gameObject);
					UnityEngine.Object.Destroy (Build.selected.gameObject);
					myInput.isModeDragged = false;
				}
				myInput.ClickBtnCancel = false;
			}
			Build.selected = value;
		}
	}

	/// <summary>
	/// The old cells are freed only when the building still sits at its saved start index.
	/// </summary>
	public void DraggedStart ()
	{
		Build.Selected = this;
		if (this.placeSet.saveStartIndex == this.placeSet.startIndexCoverage) {
			this.FreePlace ();
		}
		// Clears markers left by another building before showing this one's grid.
		if (!Build.Selected.placeSet.Show) {
			acPlaceBuild.Clear ();
			this.placeSet.Show = true;
		}
		this.draggedDataBoxCollider.Apply (this.cachedCollider as UnityEngine.BoxCollider);
		acDataCoverage.ShowLockCells = true;
		this.UpdateDraggedData ();
		MainLocation.UpdateLayingRoads ();
	}

	/// <summary>
	/// Call at drag start: stores the building's screen depth and its offset from the cursor, which
	/// OnDragged relies on.
	/// </summary>
	public void UpdateDraggedData ()
	{
		Vector3 position = base.transform.position;
		this.screenPoint = Camera.main.WorldToScreenPoint (position);
		this.offsetDraggedPosition = position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, this.screenPoint.z));
	}

	/// <summary>
	/// Clamps the cursor to 10–90% of the screen width and 10–80% of its height, projects it at the
	/// stored depth, moves the point onto the coverage height plane by folding the height
	/// difference into z, then snaps the building so its first footprint cell sits exactly on a
	/// grid cell.
	/// </summary>
	public void OnDragged ()
	{
		Vector3 mousePosition = Input.mousePosition;
		float screenWidth = (float)Screen.width;
		if (mousePosition.x > screenWidth * 0.9f) {
			mousePosition.x = screenWidth * 0.9f;
		} else if (mousePosition.x < screenWidth * 0.1f) {
			mousePosition.x = screenWidth * 0.1f;
		}
		float screenHeight = (float)Screen.height;
		if (mousePosition.y < screenHeight * 0.1f) {
			mousePosition.y = screenHeight * 0.1f;
		} else if (mousePosition.y > screenHeight * 0.8f) {
			mousePosition.y = screenHeight * 0.8f;
		}
		Vector3 position = new Vector3 (mousePosition.x, mousePosition.y, this.screenPoint.z);
		Vector3 worldPosition = Camera.main.ScreenToWorldPoint (position) + this.offsetDraggedPosition;
		// Lowering y to the coverage height adds the same amount to z, following the camera's
		// slant.
		worldPosition.z += worldPosition.y - debugCoverage.HeightYCoverage;
		worldPosition.y = debugCoverage.HeightYCoverage;
		base.transform.position = worldPosition;
		this.placeSet.startIndexCoverage = debugCoverage.IndexCell (this.placeSet.cells [0].transform.position);
		Vector3 firstCellOffset = this.placeSet.cells [0].transform.position - worldPosition;
		firstCellOffset.y = 0f;
		base.transform.position = debugCoverage.positionCell (this.placeSet.startIndexCoverage) - firstCellOffset;
		// Recolours the footprint using the real coverage width as row stride.
		this.UpdateStatePlace (this.placeSet.startIndexCoverage, debugCoverage.Width);
	}

	/// <summary>
	/// Walks the footprint row by row from indexCoverage and counts cells that cannot be built on;
	/// a cell's material changes only when its state changes. Example: footprint width 2, count 4,
	/// widthCoverage 100, start 500 checks cells 500, 501, 600 and 601.
	/// </summary>
	public void UpdateStatePlace (int indexCoverage, int widthCoverage)
	{
		int cell = 0;
		int column = 0;
		acPlaceBuild.CountLockCells = 0;
		for (int i = 0; i < this.placeSet.count; i++) {
			cell = column + indexCoverage;
			if (!debugCoverage.isDraggedCell (cell)) {
				if (!acPlaceBuild.indexLock.Contains (i)) {
					acPlaceBuild.indexLock.Add (i);
					this.placeSet.cells [i].material = debugCoverage.GetMaterial ((int)acCell.Status.Lock);
					acPlaceBuild.indexUnLock.Remove (i);
				}
				acPlaceBuild.CountLockCells++;
			} else if (!acPlaceBuild.indexUnLock.Contains (i)) {
				acPlaceBuild.indexUnLock.Add (i);
				this.placeSet.cells [i].material = debugCoverage.GetMaterial ((int)acCell.Status.PlaceBuild);
				acPlaceBuild.indexLock.Remove (i);
			}
			if (column + 1 == this.placeSet.width) {
				indexCoverage += widthCoverage;
				column = 0;
			} else {
				column++;
			}
		}
	}

	/// <summary>
	/// Showing the panel enables its two colliders and renderers 4 and 5 and uses the drag collider
	/// size; hiding it also removes any ArrowWorld child and restores the starting collider.
	/// </summary>
	public bool PanelAccept {
		set {
			this.useColliders [0].enabled = value;
			this.useColliders [1].enabled = value;
			this.useRenderers [4].enabled = value;
			this.useRenderers [5].enabled = value;
			if (!value) {
				Transform parent = this.useColliders [0].transform.parent;
				if (parent.FindChild ("ArrowWorld") != null) {
					UnityEngine.Object.Destroy (parent.FindChild ("ArrowWorld").gameObject);
				}
				this.startingDataBoxCollider.Apply (this.cachedCollider as UnityEngine.BoxCollider);
			} else {
				this.draggedDataBoxCollider.Apply (this.cachedCollider as UnityEngine.BoxCollider);
			}
		}
	}

	/// <summary>
	/// Searches the screen area covered by the 25% and 75% screen points for a footprint-sized free
	/// spot, widening the search after each miss. On success the building moves there and the
	/// camera follows; otherwise a message is shown and false is returned.
	/// </summary>
	public bool SetBuildInFreePlace ()
	{
		int areaStart = debugCoverage.indexVisibleArea ((float)Screen.width * 0.25f, (float)Screen.height * 0.75f);
		int rightCorner = debugCoverage.indexVisibleArea ((float)Screen.width * 0.75f, (float)Screen.height * 0.75f);
		int bottomCorner = debugCoverage.indexVisibleArea ((float)Screen.width * 0.25f, (float)Screen.height * 0.25f);
		int width = debugCoverage.Width;
		int height = debugCoverage.Height;
		// The search rectangle takes its row from the upper-left point and its columns from the
		// left and right points; the width is endColumn - startColumn + 1.
		int startRow = Mathf.FloorToInt ((float)(areaStart / width));
		int endColumn = rightCorner % width;
		rightCorner = width * startRow + endColumn;
		int startColumn = areaStart % width;
		int endRow = Mathf.FloorToInt ((float)(bottomCorner / width));
		bottomCorner = width * endRow + startColumn;
		int areaWidth = rightCorner - areaStart + 1;
		int areaHeight = endRow - startRow + 1;
		int freeCell = -1;
		int growStep = 5;
		bool searching = true;
		int attempts = 0;
		bool[] limitReached = new bool[3];
		while (searching) {
			freeCell = debugCoverage.GetFreePlace (areaStart, areaWidth, areaHeight, this.placeSet.width, this.placeSet.height);
			// When the saved stage value equals 5, the result is replaced by a fixed cell index,
			// which ends the loop at once.
			if (BrameroPlayerPrefs.Instance.GetInt (Player.ProfileName + BrameroPlayerPrefs.SaveKey.LastEtap, 0, true) == 5) {
				freeCell = 5440;
			}
			// Stops when a cell is found or when start, width and height have all hit the grid
			// limits.
			if (freeCell > -1 || (limitReached [0] && limitReached [1] && limitReached [2])) {
				searching = false;
				break;
			}
			// Each miss moves the start 5 rows and 5 columns back; with width 100, start 2030
			// becomes 1525. If that lands on column 0, the start goes to column 0 five rows above
			// instead.
			areaStart -= (width + 1) * growStep;
			if (areaStart > 0) {
				startColumn = areaStart % width;
				startRow = Mathf.FloorToInt ((float)(areaStart / width));
				if (startColumn < 1) {
					areaStart = width * (startRow - growStep);
				}
			}
			if (areaStart < 0) {
				areaStart = 0;
				limitReached [0] = true;
			}
			// The area grows by 10 cells each way per miss, clamped to the grid size.
			areaWidth += growStep * 2;
			if (areaWidth > width) {
				areaWidth = width;
				limitReached [1] = true;
			}
			areaHeight += growStep * 2;
			if (areaHeight > height) {
				areaHeight = height;
				limitReached [2] = true;
			}
			attempts++;
		}
		if (freeCell > -1) {
			this.Set (freeCell);
			worldCamera.ToTargetMoved = this.currentTransform.position;
			return true;
		}
		BrameroSpeak.ShowMessage (LangXML.Label(92));
		return false;
	}

	/// <summary>
	/// Places a new building: first tries a free visible spot, then falls back to the cell under
	/// the screen centre.
	/// </summary>
	public void UpdateStart ()
	{
		if (this.SetBuildInFreePlace ()) {
			return;
		}
		Vector3 screenCenterWorld = Camera.main.ScreenToWorldPoint (new Vector3 ((float)Screen.width * 0.5f, (float)Screen.height * 0.5f, 0f));
		int cell = debugCoverage.IndexCell (screenCenterWorld.x, screenCenterWorld.z + screenCenterWorld.y - debugCoverage.HeightYCoverage);
		screenCenterWorld = debugCoverage.positionCell (cell);
		base.transform.position = screenCenterWorld;
		// Only a one-cell footprint takes the centre cell as its start index here.
		if (this.placeSet.count == 1) {
			this.placeSet.startIndexCoverage = cell;
		}
	}

	[Serializable]
	public class DataProgress
	{
		public cResource requiredSpeedUp;

		public float timeGetAward = 10f;

		public cResource[] getAwards = new cResource[3];

		public cResource costSell = new cResource (pResources.Money, 100);

	}

	[Serializable]
	public class DataBoxCollider
	{

		public UnityEngine.Vector3 size = UnityEngine.Vector3.zero;

		public UnityEngine.Vector3 center = UnityEngine.Vector3.zero;

		/// <summary>
		/// Copies the collider's current size and centre into this record; Apply writes them back.
		/// </summary>
		public void Save (UnityEngine.BoxCollider col)
		{
			this.size = col.size;
			this.center = col.center;
		}

		public void Apply (UnityEngine.BoxCollider col)
		{
			col.size = this.size;
			col.center = this.center;
		}
	}
}
