/*
 * A clickable map location that reveals its fog area when unlocked. A click on an unlocked
 * location either asks the player to confirm entering an Additional location or prepares a battle
 * against a random enemy squad. The last clicked location is kept in the static current, which
 * PlayFX uses to place its effect.
 */
using UnityEngine;

public class globalMapObject : worldObject
{
	[SerializeField]
	FogOfWarRevealer revealerFog;

	/// <summary>
	/// Set on every accepted click and read by the static PlayFX, so the effect appears at the most
	/// recently clicked location.
	/// </summary>
	public static globalMapObject current;
	public GameObject prefabFX;
	GameObject instanceFX;

	public _DataLocation.TypeLocation typeLocationLoad;
	public _DataLocation.ListLocation locationLoad;

    public int idXMLDescription = -1;

	public override void UnLocked()
	{
		revealerFog.InitialReveal();
	}

	/// <summary>
	/// Destroys any earlier effect at once and spawns the new one after delayTime through Invoke.
	/// It does nothing while no location has been clicked or that location has no prefab.
	/// </summary>
	public static void PlayFX(float delayTime)
	{
		if (current != null)
			if (current.prefabFX != null)
			{
				if (current.instanceFX != null)
					GameObject.Destroy(current.instanceFX);

				current.Invoke("_PlayFX", delayTime);
			}
	}

	void _PlayFX()
	{
		instanceFX = GameObject.Instantiate(prefabFX, currentTransform.position, Quaternion.identity) as GameObject;
		instanceFX.transform.parent = currentTransform;
		instanceFX.transform.localPosition = new Vector3(0, 7.07f, -5.9f);
	}

	public override bool OnClickUp(int id, bool autoClick = false, bool getProductOnly = false)
	{
		if (!isUnLock) return false;

		current = this;
		if (typeLocationLoad == _DataLocation.TypeLocation.Additional) { myWin.QuestionOpen(LangXML.Label(idXMLDescription, "Description"), "enterLocation"); return false; }

		globalMapFlag flag = GetComponent<globalMapFlag>();
		if (flag == null)
			flag = gameObject.AddComponent<globalMapFlag>();

		// Reuses or adds a flag component, gives it a random enemy squad and hands it to
		// worldBattle before opening the attack window.
		globalMapFlag.Instance = flag;
		globalMapFlag.Instance.Squad = mArmy.Instance.RandomSquadOfEnemies;
		worldBattle.CurrentMapFlag = globalMapFlag.Instance;

		myWin.Panel(_WindowPanel.Window.AttackEnemy, true);
		return false;
	}

	public override void OnHoverPointer(bool _isOver)
	{
		if(cachedRenderer != null)
			cachedRenderer.material.SetFloat ("_Shine", _isOver ? 2 : 1);

		if (_isOver)
		{
			// The object named mapObject3 shows label 488 in place of its XML description.
			if (name != "mapObject3")
			{
				myWin.GetLabel(5).text = isUnLock ? LangXML.Label(idXMLDescription, "Description") : LangXML.Label(-1, "Локация не доступна");
           	    myWin.Panel(_WindowPanel.Window.TooltipMapScroll, true);
			}
			else
			{
				myWin.GetLabel(5).text = isUnLock ? LangXML.Label(488) : LangXML.Label(-1, "Локация не доступна");
				myWin.Panel(_WindowPanel.Window.TooltipMapScroll, true);
			}
		}
		else
			myWin.Panel(_WindowPanel.Window.TooltipMapScroll, false);
	}
}
