/*
 * Forest that sends workers to individual trees. Each tree stays with one worker until that worker
 * finishes, then is hidden for a random cooldown before it can be used again. A counter limits how
 * many workers can be sent at once, and the award icon shows while more can be sent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Forest : worldObject
{

	[UnityEngine.SerializeField]
	private System.Collections.Generic.List<Forest.Tree> trees = new System.Collections.Generic.List<Forest.Tree>();
	public int countMaxWorkerUse = 1;
	public float timeCoolDown = 10f;
	private System.Collections.Generic.List<Forest.Tree> availableTrees = new System.Collections.Generic.List<Forest.Tree>();
	private System.Collections.Generic.List<Forest.Tree> usedTrees = new System.Collections.Generic.List<Forest.Tree>();
	private int counterUsing;

	private void Start ()
	{
		// Every tree starts available; the serialized list itself is never changed.
		this.availableTrees = new System.Collections.Generic.List<Forest.Tree> (this.trees);
		this.usedTrees = new System.Collections.Generic.List<Forest.Tree> ();
		this.counterUsing = 0;
	}

	/// <summary>
	/// Returns the perimeter cell at the chosen tree's worker point, or -1 when no tree is free,
	/// because Random.Range(0, 0) returns 0, which fails the bounds check.
	/// </summary>
	public override int ToProcess (WorkerBehavior _worker)
	{
		base.ToProcess (_worker);
		int index = UnityEngine.Random.Range (0, this.availableTrees.Count);
		if (index < this.availableTrees.Count) {
			int pointWorker = this.availableTrees [index].pointWorker;
			this.availableTrees [index].worker = _worker;
			this.usedTrees.Add (this.availableTrees [index]);
			this.availableTrees.RemoveAt (index);
			return this.placeSet.perimetr [pointWorker];
		}
		return -1;
	}

	public override void EndProcess (WorkerBehavior worker, bool isFishing = false, bool needAward = true)
	{
		// Finds the tree by its worker; a worker not found here is ignored and gets no award.
		Forest.Tree tree = this.usedTrees.Find ((Forest.Tree x) => x.worker == worker);
		if (tree != null) {
			tree.worker = null;
			this.counterUsing--;
			// The counter is clamped so it does not go below zero.
			if (this.counterUsing < 0) {
				this.counterUsing = 0;
			}
			base.StartCoroutine (this.ReUsableTree (tree));
			base.EndProcess (worker);
		}
	}

	private IEnumerator ReUsableTree (Forest.Tree tree)
	{
		tree.Active = false;
		// With timeCoolDown 10 the tree comes back after 5 to 10 seconds.
		yield return new WaitForSeconds (UnityEngine.Random.Range (this.timeCoolDown * 0.5f, this.timeCoolDown));
		tree.Active = true;
		this.usedTrees.Remove (tree);
		this.availableTrees.Add (tree);
		this.ShowIconAward = true;
		yield break;
	}

	public override bool OnClickUp (int id, bool autoClick = false, bool getProductOnly = false)
	{
		// Requires a free tree, fewer busy workers than countMaxWorkerUse, and enough resources
		// for the cost; the counter grows only when PreparingProcess succeeds. Always returns
		// false.
		if (this.availableTrees.Count < 1) {
            BrameroSpeak.ShowMessage(LangXML.Label(93));
			return false;
		}
		if (this.counterUsing >= this.countMaxWorkerUse) {
			return false;
		}
		if (!Player.isEnough (this.listProcesses.Get ().cost, true)) {
            BrameroSpeak.ShowMessage(LangXML.Label(95));
			return false;
		}
		if (this.PreparingProcess ()) {
			this.counterUsing++;
		}
		// At the limit the icon hides and the cursor resets until a tree comes back.
		if (this.counterUsing == this.countMaxWorkerUse) {
			this.ShowIconAward = false;
			mCursor.SetCursor = typeAction.Main;
		}
		return false;
	}

	public override void CanceledProcess ()
	{
		base.CanceledProcess ();
		this.ShowIconAward = true;
		this.counterUsing--;
	}

	public override void OnHoverPointer (bool _isOver)
	{
		if (!this.isUnLock || this.isWorkerProcess) {
			return;
		}
		base.OnHoverPointer(_isOver);
		if (_isOver) {
			mTooltipGetResource.Initiate(this.prefabName, -1, this.listProcesses.Get().Bonus, this.listProcesses.Get().Cost);
		}
		myWin.Panel (_WindowPanel.Window.TooltipGetResource, _isOver);
	}

	[Serializable]
	private class Tree
	{
		public int pointWorker;
		public UnityEngine.Renderer renderTree;

		/// <summary>
		/// Set at runtime while a worker uses the tree and cleared when it finishes.
		/// </summary>
		[System.NonSerialized]
		public WorkerBehavior worker;

		public bool Active {
			set {
				this.renderTree.enabled = value;
			}
		}
	}
}
