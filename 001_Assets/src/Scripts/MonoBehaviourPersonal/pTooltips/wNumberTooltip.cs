/*
 * Shows a signed resource amount as 3D digit meshes beside the mouse. Seven slots are used, each a
 * mesh filter plus a renderer. Start stores this instance and its transform in statics, which Show
 * then relies on. Setting Show with a real resource type and at most five digits fills the slots
 * and moves the display to the cursor. Anything else parks it far off-screen. While shown, Update
 * moves it again whenever the mouse moves.
 */
using UnityEngine;

public class wNumberTooltip : MonoBehaviour
{
	private static wNumberTooltip use;

	public Camera cameraMain;

	private static bool isShow;

	[SerializeField]
	private MeshFilter[] filters;

	[SerializeField]
	private Renderer[] rends;

	private Material[] materialNums;

	private static Transform current;

	public float offsetY = -65f;

	public float offsetX = -25f;

	private Vector3 lastPosition = Vector3.zero;

	private static Vector3 currentMousePosition = Vector3.zero;

	public static cResource Show
	{
		set
		{
			// Both conditions are required: the type must not be None and the absolute count must
			// have at most five digits; 123456 is hidden.
			isShow = (value.type != EntitiesDataPlayer.pResources.None) && Mathf.Abs(value.count).ToString().Length <= 5;
			if (isShow)
			{
				use.Apply(value);
				currentMousePosition = Input.mousePosition;
				UpdatePosition();
			}
			else
			{
				// Hidden by moving 2000 local units left, not by disabling renderers.
				current.localPosition = new Vector3(-2000f, 0f, 0f);
			}
		}
	}

	private static void UpdatePosition()
	{
		Vector3 position = use.cameraMain.ScreenToWorldPoint(currentMousePosition);
		current.position = position;
		Vector3 localPosition = current.localPosition;
		localPosition.z = -200f;
		localPosition.y += use.offsetY;
		localPosition.x += use.offsetX;
		current.localPosition = localPosition;
	}

	/// <summary>
	/// Slot 6 is the resource icon. Digits are right-aligned to end at slot 5, and a sign mesh sits
	/// just before them. Example: -42 has length 2, so the sign goes in slot 3 using mesh 11 and
	/// the digits go in slots 4 and 5.
	/// </summary>
	private void Apply(cResource cost)
	{
		int count = cost.count;
		int signIndex = (count <= -1) ? 1 : 0;
		string digits = Mathf.Abs(count).ToString();
		int digitIndex = 0;
		int length = digits.Length;
		if (length > 5)
		{
			return;
		}
		// Clears all seven slots so a longer previous number leaves no digits behind.
		for (int i = 0; i < 7; i++)
		{
			this.rends[i].enabled = false;
		}
		int firstDigitSlot = 6 - length;
		this.filters[firstDigitSlot - 1].mesh = myAwards.GetMeshNumber(10 + signIndex);
		this.rends[firstDigitSlot - 1].enabled = true;
		// One entry per digit, plus the sign and the icon; -42 gives four entries.
		this.materialNums = new Material[length + 1 + 1];
		digitIndex = 0;
		while (digitIndex < 6)
		{
			if (digitIndex < length)
			{
				// Converts the character to its numeric digit, for example '7' to 7.
				int digit = digits[digitIndex] - '0';
				this.filters[digitIndex + firstDigitSlot].mesh = myAwards.GetMeshNumber(digit);
				this.rends[digitIndex + firstDigitSlot].enabled = true;
				this.materialNums[digitIndex] = this.rends[digitIndex + firstDigitSlot].material;
			}
			digitIndex++;
		}
		this.filters[6].mesh = myAwards.GetMeshResource((int)cost.type);
		this.rends[6].enabled = true;
		// The last entry is the icon and the one before it is the sign; for -42 these are indices
		// 3 and 2.
		this.materialNums[length + 2 - 1] = this.rends[6].material;
		this.materialNums[length + 2 - 2] = this.rends[firstDigitSlot - 1].material;
		if (count < 0)
		{
			// Stops before the last entry, so negative amounts turn the digits and sign red but
			// leave the icon colour unchanged.
			for (int j = 0; j < this.materialNums.Length - 1; j++)
			{
				this.materialNums[j].color = Color.red;
			}
		}
	}

	public void Start()
	{
		use = this;
		current = base.transform;
	}

	private void Update()
	{
		if (!isShow)
		{
			return;
		}
		currentMousePosition = Input.mousePosition;
		if (currentMousePosition != this.lastPosition)
		{
			this.lastPosition = currentMousePosition;
			UpdatePosition();
		}
	}
}
