/*
 * Runs a quantity-for-sale dialog whose state is kept in static fields and driven by Initiate and
 * the Click setter. StartUpdate must store the instance first, because both reach the slider and
 * labels through it. Code 0 closes the panel and uses SendMessage to pass the chosen count to the
 * receiver under the stored method name.
 */
using UnityEngine;



public class SellSlider :aGUIWindow
{


	private static SellSlider use;
	
	#region static
	
	public static int currentCount;
	private static int maxCount = 1;
	private static int price = 1;
	private static GameObject receiver;
	private static string functionName = "Sell";
	public UISprite[] spriteSlider;
	/// <summary>
	/// SliderClick ignores slider changes until this time. Values the code writes to the slider in
	/// the next 0.15 s (0.25 s after Initiate) are therefore not read back over the count.
	/// </summary>
	private static float timeLastChangeSlider = 0f;

	public static int Click { 
		set {
			switch (value) { 
			case 0:
				myWin.Panel(_WindowPanel.Window.Sell ,false);
				receiver.SendMessage (functionName, currentCount);
				break;
			case 1:
				use.Value = maxCount;
				timeLastChangeSlider = Time.realtimeSinceStartup + 0.15f;
				use.slider.value = 1;
				break;
			case 2:
				// Decreasing stops at 0; increasing stops at maxCount.
				if (currentCount < 1) {
					break;
				}
				use.Value--;
				timeLastChangeSlider = Time.realtimeSinceStartup + 0.15f;
				use.slider.value = 1.0f / maxCount * currentCount;
				break;
			case 3:
				if (currentCount < maxCount) {
					use.Value++;
					timeLastChangeSlider = Time.realtimeSinceStartup + 0.15f;
					use.slider.value = 1.0f / maxCount * currentCount;
				} 
				break;
			}
			
		}
	}

	#endregion
	private int Value {
		set { 
			currentCount = value;
			use.labels [0].text = LangXML.Label(124) + " "  + currentCount;
			use.labels [2].text = LangXML.Label(125) + " "  + (currentCount * price);
		}
		get {
			return currentCount;
		}
	}
	#region callbacks
	
	public void StartUpdate ( SellSlider _use) {
		use = _use; 
	}
	public static void Initiate (GameObject _receiver , int _maxCount , int _price , string _functionName) {
		timeLastChangeSlider = Time.realtimeSinceStartup + 0.25f;
		maxCount = _maxCount;
		price = _price;
		use.labels [1].text = LangXML.Label(126) + " " + maxCount;
		use.labels [3].text = LangXML.Label(127)+ " " + price;
		use.slider.value = 1;
		use.Value = _maxCount;
		functionName = _functionName;
		receiver = _receiver; 

		myWin.Panel(_WindowPanel.Window.Sell , true);
	}
	
	public UISlider slider;
	public UILabel[] labels = new UILabel[3];

	
	public void SliderClick () {
		if (Time.realtimeSinceStartup > timeLastChangeSlider) {
			float _value = slider.value;
			// The ends snap: below 0.01 gives 0 and above 0.99 gives maxCount. Otherwise the value
			// is floored, so 0.47 with maxCount 10 gives 4.
			this.Value  =_value < 0.01f ? 0 : _value > 0.99f ? maxCount : Mathf.FloorToInt(_value * maxCount) ;
		}
	}
	
#endregion
	
	
}
