/*
 * Fades a chosen set of icon sprites in and out in a loop until asked to hide. Init enables only
 * the sprites at the given indexes and resets them to the colour taken from the first sprite on
 * first use. It then restarts PinPongColor, which moves alpha by Step every 0.02 seconds and
 * reverses at 0 and 1. HideMelee switches to fading out. Once alpha reaches 0, Hide disables all
 * sprites and runs the stored callback once.
 */
using System;
using System.Collections;
using UnityEngine;

public class BrameroShowTotemIco : MonoBehaviour
{
	private Action _callback;

	private bool NeedHide;

	[HideInInspector]
	public UISprite[] _arSprites;

	private UISprite[] _curSprites;

	private bool AddColor;

	private bool initialized;

	public float Step = 0.05f;

	private Color StartColor = Color.white;

	private Color NextColor = Color.white;

	public static BrameroShowTotemIco Instance { get; private set; }

	public void HideMelee(Action callback = null)
	{
		_callback = callback;
		NeedHide = true;
		AddColor = false;
	}

	public void Hide()
	{
		StopCoroutine("PinPongColor");
		for (int i = 0; i < _arSprites.Length; i++)
		{
			_arSprites[i].enabled = false;
		}
		if (_callback != null)
		{
			_callback();
			_callback = null;
		}
	}

	private IEnumerator PinPongColor()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.02f);
			if (!AddColor)
			{
				NextColor.a -= Step;
			}
			else
			{
				NextColor.a += Step;
			}
			for (int i = 0; i < _curSprites.Length; i++)
			{
				_curSprites[i].color = NextColor;
			}
			// Starting from alpha 1 with Step 0.05, alpha reaches 0 after about 20 ticks, roughly
			// 0.4 s. The <= and >= bounds catch values that step past either end.
			if (NextColor.a <= 0f || NextColor.a >= 1f)
			{
				if (NeedHide && NextColor.a <= 0f)
				{
					Hide();
					break;
				}
				AddColor = !AddColor;
			}
		}
	}

	public void Init(int[] indexes)
	{
		if (indexes == null || indexes.Length == 0)
		{
			return;
		}
		StartInit();
		NeedHide = false;
		_curSprites = new UISprite[indexes.Length];
		for (int i = 0; i < _arSprites.Length; i++)
		{
			_arSprites[i].enabled = false;
		}
		NextColor = StartColor;
		for (int j = 0; j < _curSprites.Length; j++)
		{
			_curSprites[j] = _arSprites[indexes[j]];
			_curSprites[j].enabled = true;
			_curSprites[j].color = StartColor;
		}
		AddColor = false;
		StopCoroutine("PinPongColor");
		StartCoroutine("PinPongColor");
	}

	private void OnDisable()
	{
		Hide();
	}

	private void StartInit()
	{
		if (!initialized)
		{
			initialized = true;
			StartColor = _arSprites[0].color;
		}
	}
}
