/*
 * Fishing spot whose worker process can start only after its self timer has ended. When a worker
 * finishes, the timer restarts at once, so the spot cools down between catches. The award icon
 * shows whenever the spot is ready.
 */
using UnityEngine;

public class Fishing : worldObject
{

	public static readonly string[] activateFishing = new string[]
	{
		"Fishing1",
		"Fishing2",
		"Fishing3"
	};
	private float balanceTime;

	public override bool isAllowAction {
		get {
			return base.isAllowAction && this.isEndSelfProcess;
		}
	}

	public override bool OnClickUp (int id, bool autoClick = false, bool getProductOnly = false)
	{
		// Starts the worker process only when base click handling did not take the click and the
		// self timer has ended; always returns false.
		if (!(base.OnClickUp (id, autoClick, false) || !this.isEndSelfProcess)) {
			this.PreparingProcess ();
		}
		return false;
	}

	public override void UnLocked ()
	{
		this.ShowIconAward = true;
	}

	public override void CanceledProcess ()
	{
		base.CanceledProcess ();
		this.ShowIconAward = true;
	}

	public override void EndProcess (WorkerBehavior worker, bool isFishing = false, bool needAward = true)
	{
		// The cooldown restarts before the base class grants the award, which is called with
		// isFishing set to true.
		this.ReUsable ();
		base.EndProcess (worker, true, true);
	}

	public override void OnHoverPointer (bool _isOver)
	{
		// No tooltip while locked, while a worker is fishing, or while ready.
		if (!this.isUnLock || this.isWorkerProcess || this.isEndSelfProcess) {
			return;
		}
		if (!this.isSelfProcess) {
			base.OnHoverPointer(_isOver);
			if (_isOver) {
				cResource[] bonus = this.listProcesses.Get ().Bonus;
				// Adds the rod artefact's food value, rounded, to the first bonus entry before it
				// is shown.
				bonus [0].count += Mathf.RoundToInt (Player.GetValueUsedArtefacts (pArtefacts.pIdArtefact.FishermanRod, pArtefacts.pInfluenceArtefact.FishingAddFood));
				mTooltipGetResource.Initiate (this.prefabName, -1, bonus, null);
				myWin.Panel (_WindowPanel.Window.TooltipGetResource);
			} else {
				myWin.Panel (_WindowPanel.Window.TooltipGetResource, false);
			}
		} else {
			// During cooldown the tooltip shows only a progress bar.
			if (_isOver) {
				mTooltipGameObject.Initiate(string.Empty, true, this.currentProcess.valueProgress, this.instanceId);
			}
			myWin.Panel (_WindowPanel.Window.TooltipWorldObject, _isOver);
		}
	}

	protected override void PreStartSelfProcess ()
	{
		base.PreStartSelfProcess ();
		this.ShowIconAward = false;
	}

	protected override void EndSelfProcess ()
	{
		base.EndSelfProcess ();
		this.ShowIconAward = true;
	}

	private void ReUsable ()
	{
		this.currentProcess = this.listProcesses.Self;
		this.StartSelfProcess ();
	}
}
