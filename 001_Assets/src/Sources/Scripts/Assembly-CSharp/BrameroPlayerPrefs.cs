/*
 * Wraps Unity PlayerPrefs so that keys are prefixed by default with a per-profile number, which
 * keeps each profile's saved values apart. The number is read lazily from PlayerPrefs under the
 * profile name plus the UniqIdUser key. If no number is stored, one is drawn at random and saved.
 * It is cached in a static field shared by every instance. Callers reach the accessors through
 * Instance, set in Awake.
 */
using UnityEngine;

public class BrameroPlayerPrefs : MonoBehaviour
{
	public enum SaveKey
	{
		StartProfileName,
		Money,
		Wood,
		Crystals,
		Food,
		Skins,
		Stones,
		LastEtap,
		Exp,
		Level,
		QuestProgress,
		SlotArtefact,
		Skill,
		FirstLoadProfile,
		Sound,
		Music,
		Attack,
		Defense,
		WillPower,
		Luck,
		MinimumDamage,
		MaximumDamage,
		MinimumDamageAttack,
		Warrior,
		Cursor,
		FullScreen,
		Artefact,
		Research,
		FirstRun,
		SquadNumber,
		UniqIdUser,
		ShowFifishComics,
		FirstMapLoad,
		NumHelp,
		TooltipHelp
	}

	private static int uniqIdUser = -1;

	public static BrameroPlayerPrefs Instance { get; private set; }

	public int UniqIdUser
	{
		get
		{
			// -1 means not loaded. Example: a profile with no stored id might draw 4821, so a
			// later SetInt("Money", 5) writes key "4821Money".
			if (uniqIdUser == -1)
			{
				uniqIdUser = PlayerPrefs.GetInt(Player.ProfileName + SaveKey.UniqIdUser, -1);
				if (uniqIdUser == -1)
				{
					uniqIdUser = Random.Range(0, 10000);
					PlayerPrefs.SetInt(Player.ProfileName + SaveKey.UniqIdUser, uniqIdUser);
				}
			}
			return uniqIdUser;
		}
		set
		{
			uniqIdUser = value;
		}
	}

	private void Awake()
	{
		Instance = this;
	}

	public void SetInt(string keyVar, int valueVar, bool needUniqIdUser = true)
	{
		if (needUniqIdUser)
		{
			keyVar = UniqIdUser + keyVar;
		}
		PlayerPrefs.SetInt(keyVar, valueVar);
	}

	public int GetInt(string keyVar)
	{
		return GetInt(keyVar, 0);
	}

	public int GetInt(string keyVar, int defaultValue, bool needUniqIdUser = true)
	{
		if (needUniqIdUser)
		{
			keyVar = UniqIdUser + keyVar;
		}
		return PlayerPrefs.GetInt(keyVar, defaultValue);
	}

	public string GetString(string keyVar, string defaultValue, bool needUniqIdUser = true)
	{
		if (needUniqIdUser)
		{
			keyVar = UniqIdUser + keyVar;
		}
		return PlayerPrefs.GetString(keyVar, defaultValue);
	}

	public void SetString(string keyVar, string valueVar, bool needUniqIdUser = true)
	{
		if (needUniqIdUser)
		{
			keyVar = UniqIdUser + keyVar;
		}
		PlayerPrefs.SetString(keyVar, valueVar);
	}

	public static void DeleteAllProfileData(string profileName)
	{
		// Only the id entry is rewritten; the next UniqIdUser read sees -1 and draws a new prefix.
		uniqIdUser = -1;
		PlayerPrefs.SetInt(profileName + SaveKey.UniqIdUser, -1);
	}

	public float GetFloat(string keyVar, float defaultValue, bool needUniqIdUser = true)
	{
		if (needUniqIdUser)
		{
			keyVar = UniqIdUser + keyVar;
		}
		return PlayerPrefs.GetFloat(keyVar, defaultValue);
	}

	public void SetFloat(string keyVar, float valueVar, bool needUniqIdUser = true)
	{
		if (needUniqIdUser)
		{
			keyVar = UniqIdUser + keyVar;
		}
		PlayerPrefs.SetFloat(keyVar, valueVar);
	}
}
