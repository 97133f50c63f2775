/*
 * Central audio player kept across scene loads and reached through static methods on a private
 * Instance. One-shot game sounds use a pool of AudioSources that grows when all are busy. A single
 * looping source plays held event sounds. A music source gets a fresh random track within 3
 * seconds of stopping. Volumes are static; Start restores them from unprefixed PlayerPrefs, and
 * each assignment applies and saves them. StartSound with a delay calls itself again through
 * RunTask.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public enum SoundType
	{
		GameEventHold,
		GameEvent,
		Music
	}

	public class TaskEntity
	{
		public SoundType Sound { get; set; }

		public bool Loop { get; set; }

		public int NumClip { get; set; }

		public float Delay { get; set; }
	}

	public AudioClip[] arClips;

	public AudioClip[] arMusicClips;

	private static float music;

	private static float sound;

	private List<AudioSource> _lstSources = new List<AudioSource>();

	/// <summary>
	/// Index of the last music clip, so the shuffle can avoid repeating it when two or more clips
	/// exist; -1 before any.
	/// </summary>
	private static int LastNumMusicClips = -1;

	/// <summary>
	/// While true, new GameEvent sounds are dropped; held event sounds and music still play.
	/// </summary>
	public static bool SkipNewSound { get; set; }

	private AudioSource MusicSource { get; set; }

	private AudioSource GameEventHoldSource { get; set; }

	private static SoundManager Instance { get; set; }

	private void Awake()
	{
		Object.DontDestroyOnLoad(base.gameObject);
		Instance = this;
		MusicSource = base.gameObject.AddComponent<AudioSource>();
		StartCoroutine(MusicChange());
		GameEventHoldSource = base.gameObject.AddComponent<AudioSource>();
		GameEventHoldSource.loop = true;
	}

	private IEnumerator MusicChange()
	{
		while (true)
		{
			yield return new WaitForSeconds(3f);
			if ((bool)MusicSource && !MusicSource.isPlaying)
			{
				StartSound(-1, false, SoundType.Music);
			}
		}
	}

	private void Start()
	{
		// Passing false skips the id prefix, so these volumes are shared by all profiles.
		Sound = BrameroPlayerPrefs.Instance.GetFloat(BrameroPlayerPrefs.SaveKey.Sound.ToString(), 0.5f, false);
		Music = BrameroPlayerPrefs.Instance.GetFloat(BrameroPlayerPrefs.SaveKey.Music.ToString(), 0.35f, false);
	}

	public static float Music
	{
		get
		{
			return music;
		}
		set
		{
			music = value;
			SetVolume(value, SoundType.Music);
			BrameroPlayerPrefs.Instance.SetFloat(BrameroPlayerPrefs.SaveKey.Music.ToString(), music, false);
		}
	}

	public static float Sound
	{
		get
		{
			return sound;
		}
		set
		{
			sound = value;
			SetVolume(value, SoundType.GameEvent);
			BrameroPlayerPrefs.Instance.SetFloat(BrameroPlayerPrefs.SaveKey.Sound.ToString(), sound, false);
		}
	}

	public static void StartSound(int numClip, bool loop = false, SoundType curSound = SoundType.GameEvent, float delay = 0f)
	{
		if (NagScreen.NagScreenActive)
		{
			return;
		}
		// A missing event clip is logged only for calls with no delay; the next check drops it in
		// either case.
		if (curSound == SoundType.GameEvent && Instance.arClips[numClip] == null && delay == 0f)
		{
			Debug.LogError("Нету numClip " + numClip);
		}
		if ((SkipNewSound && curSound == SoundType.GameEvent) || ((curSound == SoundType.GameEvent || curSound == SoundType.GameEventHold) && Instance.arClips[numClip] == null))
		{
			return;
		}
		if ((bool)BrameroDebug.Instance && BrameroDebug.Instance.ShowClipName && curSound != SoundType.Music && delay == 0f)
		{
			Debug.Log("Включаю клип  " + Instance.arClips[numClip].name + " номер клипа " + numClip + " type " + curSound);
		}
		if (delay == 0f)
		{
			if (!Instance)
			{
				return;
			}
			AudioSource audioSource = null;
			if (curSound == SoundType.Music)
			{
				audioSource = Instance.MusicSource;
				audioSource.volume = Music;
				if (numClip == -1)
				{
					// A numClip of -1 draws random indexes until one names a non-null clip that
					// differs from the last one when two or more exist. Example: with clips [A,
					// null, B] after A, only B can come out.
					int count = System.Array.FindAll(Instance.arMusicClips, clip => clip != null).Length;
					if (count == 0)
					{
						// Returning here keeps the draw loop below from running with nothing to
						// pick.
						return;
					}
					numClip = LastNumMusicClips;
					while ((numClip == LastNumMusicClips && count > 1) || numClip < 0 || Instance.arMusicClips[numClip] == null)
					{
						numClip = Random.Range(0, Instance.arMusicClips.Length);
					}
				}
				LastNumMusicClips = numClip;
				if ((bool)BrameroDebug.Instance && BrameroDebug.Instance.ShowClipName)
				{
					Debug.Log("Включаю клип  " + Instance.arMusicClips[numClip].name + " номер клипа " + numClip + " type " + curSound);
				}
				audioSource.clip = Instance.arMusicClips[numClip];
			}
			else if (curSound == SoundType.GameEventHold)
			{
				audioSource = Instance.GameEventHoldSource;
				audioSource.volume = Sound;
				audioSource.clip = Instance.arClips[numClip];
			}
			else
			{
				audioSource = Instance.GetFreeSource();
				audioSource.volume = Sound;
				audioSource.clip = Instance.arClips[numClip];
			}
			// Loop applies to the chosen source, so a looping GameEvent keeps its pooled source
			// busy until it is stopped.
			audioSource.loop = loop;
			audioSource.Play();
		}
		else
		{
			// RunTask waits, then calls again with no delay, so the second call plays at once.
			TaskEntity taskInfo = new TaskEntity
			{
				Sound = curSound,
				NumClip = numClip,
				Loop = loop,
				Delay = delay
			};
			Instance.StartCoroutine(Instance.RunTask(taskInfo));
		}
	}

	public IEnumerator RunTask(TaskEntity taskInfo)
	{
		yield return new WaitForSeconds(taskInfo.Delay);
		StartSound(taskInfo.NumClip, taskInfo.Loop, taskInfo.Sound);
	}

	public static void StopSound(int numSound)
	{
		if (!Instance || Instance.arClips[numSound] == null)
		{
			return;
		}
		if ((bool)BrameroDebug.Instance && BrameroDebug.Instance.ShowClipName)
		{
			Debug.LogWarning("Stop клип  " + Instance.arClips[numSound].name);
		}
		// Matches by clip name. A match on the music source stops only that source; otherwise the
		// first playing pooled source with the name is stopped.
		if ((bool)Instance.MusicSource && Instance.MusicSource.isPlaying && Instance.MusicSource.clip.name == Instance.arClips[numSound].name)
		{
			Instance.MusicSource.Stop();
			return;
		}
		for (int i = 0; i < Instance._lstSources.Count; i++)
		{
			if ((bool)Instance._lstSources[i] && Instance._lstSources[i].isPlaying && Instance._lstSources[i].clip.name == Instance.arClips[numSound].name)
			{
				Instance._lstSources[i].Stop();
				break;
			}
		}
	}

	/// <summary>
	/// Stops the held-event source and every pooled source; music keeps playing.
	/// </summary>
	public static void StopAllSounds()
	{
		if ((bool)Instance && Instance._lstSources != null)
		{
			Instance.GameEventHoldSource.Stop();
			for (int i = 0; i < Instance._lstSources.Count; i++)
			{
				if (Instance._lstSources[i].isPlaying)
				{
					Instance._lstSources[i].Stop();
				}
			}
		}
	}

	private static void SetVolume(float volume, SoundType curSound)
	{
		switch (curSound)
		{
		case SoundType.Music:
			Instance.MusicSource.volume = volume;
			break;
		// Sound volume covers both the pool and the held-event source.
		case SoundType.GameEvent:
			for (int i = 0; i < Instance._lstSources.Count; i++)
			{
				Instance._lstSources[i].volume = volume;
			}
			Instance.GameEventHoldSource.volume = volume;
			break;
		}
	}

	/// <summary>
	/// Sources are only ever added, so the pool grows to the largest number of sounds that have
	/// played at once.
	/// </summary>
	private AudioSource GetFreeSource()
	{
		AudioSource audioSource = null;
		for (int i = 0; i < _lstSources.Count; i++)
		{
			if (!_lstSources[i].isPlaying)
			{
				audioSource = _lstSources[i];
				break;
			}
		}
		if (audioSource == null)
		{
			audioSource = base.gameObject.AddComponent<AudioSource>();
			audioSource.loop = false;
			audioSource.volume = Sound;
			_lstSources.Add(audioSource);
		}
		return audioSource;
	}
}
