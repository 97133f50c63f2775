/*
 * Shows short text messages in a small ring of label slots, each slot paired by index across
 * arTrans, arLabels and arPodklLabel. Callers use the static ShowMessage, which wakes the object
 * and hands the text to SetMessage. SetMessage writes the text into the next slot, holds back
 * bursts in a queue and starts the Run coroutine, which nudges every visible slot upward. Each
 * frame Invis fades the slots out but keeps the newest one steady for 2.5 seconds. When every slot
 * is empty, Sleep either shows the next queued message or deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrameroSpeak : MonoBehaviour
{

	public Transform[] arTrans;
	public UILabel[] arLabels;
	public UISprite[] arPodklLabel;
	/// <summary>
	/// время последнего сообщения
	/// </summary>
	private float LastSendMessage;


	public static BrameroSpeak Instance;
	private int Index;
	private Transform trans;
	private int CountNotEmpty;
	/// <summary>
	/// Holds messages that arrive less than 0.15 seconds after the previous one; Sleep takes them
	/// out one at a time.
	/// </summary>
	private Queue delayedMessage = new Queue();

	private bool isRun;

	private GameObject thisGo;

	/// <summary>
	/// высота в юнити
	/// </summary>
	private float Height = 0.12f;
	/// <summary>
	/// count steeps.
	/// </summary>
	private int CountSteeps = 4;
	private Vector3 StartPos;
	private Color StartColorText;
	private Color StartColorPodkl;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	public void Start()
	{
		trans = transform;
		StartPos = trans.position;
		// All three arrays are walked with arTrans.Length as the bound, so arLabels and
		// arPodklLabel need at least as many entries.
		for (int i = 0; i < arTrans.Length; i++)
		{
			arLabels[i].text = string.Empty;
		}

		// Slot 0's colors become the reset colors that every slot gets when it receives a new
		// message.
		StartColorText = arLabels[0].color;
		StartColorPodkl = arPodklLabel[0].color;

		Sleep();
	}

	void Update()
	{
		Invis();
	}

	public static void ShowMessage(string _message)
	{
		// Instance is assigned in Awake, so a BrameroSpeak must already have woken in the scene
		// before this is called.
		if ((Instance.thisGo == null)) Instance.thisGo = Instance.gameObject;

		if (!Instance.thisGo.GetActive()) Instance.thisGo.SetActive(true);

		Instance.SetMessage(_message);
	}

	public int HasMessage(string message)
	{
		for (int i = 0; i < arLabels.Length; i++)
		{
			if (arLabels[i].text.Equals(message))
			{
				return i;
			}
		}
		return -1;
	}

	public void Clear()
	{
		delayedMessage = new Queue();

		if (isRun)
		{
			isRun = false;
			StopCoroutine(Run());
			Sleep();
		}
	}

	public void SetMessage(string _message)
	{

		// A message that is already waiting in the queue passes the throttle and is written at
		// once.
		if (LastSendMessage + 0.15f > Time.time && !delayedMessage.Contains(_message))
		{
			delayedMessage.Enqueue(_message);
			return;
		}
		LastSendMessage = Time.time;

		// Repeated text reuses the slot that already shows it, so duplicates do not fill several
		// slots.
		int i = HasMessage(_message);
		if (i > -1) Index = i;

		arLabels[Index].color = StartColorText;
		arPodklLabel[Index].color = StartColorPodkl;

		arLabels[Index].text = _message;
		arTrans[Index].localPosition = StartPos;

		IndexIteration();

		if ((!isRun))
		{
			StartCoroutine(Run());
		}
	}

	/// <summary>
	/// Threshold затухания
	/// </summary>
	private void Invis()
	{

		CountNotEmpty = 0;
		for (int i = 0; i < arTrans.Length; i++)
		{
			if (!string.IsNullOrEmpty(arLabels[i].text))
			{
				CountNotEmpty++;
			}
		}

		// затухание лэйблов
		if (CountNotEmpty > 0)
		{
			for (int i = 0; i < arTrans.Length; i++)
			{
				if (arLabels[i].text != string.Empty)
				{

					// если это последняя строка
					if (isLastIndex(i) && !(LastSendMessage + 2.5f < Time.time))
					{
						continue;
					}


					// угасание
					Color alfaLabel = arLabels[i].color;
					// At 0.3 alpha per second, a fully opaque slot clears in a little over three
					// seconds; only the backing sprite's alpha decides when the text is emptied.
					alfaLabel.a -=  0.3f * Time.deltaTime;
					arLabels[i].color = alfaLabel;

					alfaLabel = arPodklLabel[i].color;
					alfaLabel.a -= 0.3f * Time.deltaTime;
					arPodklLabel[i].color = alfaLabel;

					if (alfaLabel.a < 0)
					{
						arLabels[i].text = string.Empty;
					}
				}
			}
		}

		if (CountNotEmpty == 0)
		{
			Sleep();
		}
	}

	/// <summary>
	/// Возвращает true, если это последняя строка
	/// true if this is the last line
	/// </summary>
	/// <param name="_CurInd">_Cur ind.</param>
	private bool isLastIndex(int _CurInd)
	{
		// The newest slot is the one just before Index, wrapping around: with three slots and
		// Index 0, slot 2 is the newest.
		int i = Index;
		i--;
		if (i < 0) i = arTrans.Length - 1;
		if (i == _CurInd)
			return true;
		else
			return false;
	}

	/// <summary>
	/// спать
	/// </summary>
	private void Sleep()
	{
		if ((thisGo == null)) thisGo = gameObject;

		// check queue
		if (delayedMessage.Count > 0)
		{
			SetMessage((string)delayedMessage.Dequeue());
			return;
		}

		thisGo.SetActive(false);
	}

	public IEnumerator Run()
	{
		isRun = true;

		// Four steps 0.02 seconds apart move each visible slot up by Height/4 = 0.03 units and
		// lower its alpha by 0.025, for 0.12 units and 0.1 alpha in total.
		for (int i1 = 0; i1 < CountSteeps; i1++)
		{

			for (int i2 = 0; i2 < arTrans.Length; i2++)
			{
				if (arLabels[i2].text != string.Empty)
				{
					arTrans[i2].Translate(0, Height / CountSteeps, 0);
					Color col = arLabels[i2].color;
					col.a -= 0.1f / CountSteeps;
					arLabels[i2].color = col;

					col = arPodklLabel[i2].color;
					col.a -= 0.1f / CountSteeps;
					arPodklLabel[i2].color = col;
				}
			}
			yield return new WaitForSeconds(0.02f);
		}
		isRun = false;
	}

	private void IndexIteration()
	{
		Index++;
		if (Index == arTrans.Length)
		{
			Index = 0;
		}
	}
}
