/*
 * Sets its UILabel's text at Start to localized label number NumLabel.
 */
using UnityEngine;

public class SetText : MonoBehaviour
{
	public int NumLabel;

	private void Start()
	{
		GetComponent<UILabel>().text = LangXML.Label(NumLabel);
	}
}
