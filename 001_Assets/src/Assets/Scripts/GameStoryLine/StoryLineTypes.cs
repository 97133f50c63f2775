/*
 * Declares three enums; each numbers its members from 0 in declaration order.
 */
namespace GameStoryLine {
	public enum typeEvent {
		Quest,
		Training,
		Story,
		UnLock,
		AppearSquad,
		AddSomething
	}

	/// <summary>
	/// None is 0, so it is the value of an unset field.
	/// </summary>
	public enum typeRunning {
		None,
		FinishedIndexEvent,
		FinishedAllPreviousEtaps,
		FinishedAnyEventPreviousEtap
	}

	public enum typeState {
		NotStarting,
		Starting,
		Finished
	}
}
