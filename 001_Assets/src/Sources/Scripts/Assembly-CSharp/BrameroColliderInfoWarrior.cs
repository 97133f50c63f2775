using UnityEngine;

// Collider of the battle warrior info window (Window.BattleWarriorInfo).
// A window opened by hover (BrameroOnHover) closes when the mouse leaves; a window opened by a click
// is held: its collider is switched on so that it catches the mouse, and hover-out no longer closes it.
public class BrameroColliderInfoWarrior : MonoBehaviour
{
	[SerializeField]
	private Collider colliderInfo;

	public static BrameroColliderInfoWarrior Instance { get; private set; }

	// true while the info window was opened by a click and must stay open
	public static bool HoldWindow { get; private set; }

	private void Awake()
	{
		Instance = this;
		if (colliderInfo == null)
		{
			colliderInfo = GetComponent<Collider>();
		}
		UpdateCollider(false);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
			HoldWindow = false;
		}
	}

	// hold = true: the info window was opened by a click; false: it was closed
	public static void UpdateCollider(bool hold = true)
	{
		HoldWindow = hold;
		if ((bool)Instance && Instance.colliderInfo != null)
		{
			Instance.colliderInfo.enabled = hold;
		}
	}
}
