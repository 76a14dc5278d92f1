/*
 * On dropdown change, copies the " ... "-separated parts of its caption into the question text's
 * children, one part per child in order.
 */
using System;
using DentedPixel;
using UnityEngine;
using UnityEngine.UI;

public class CrazyGolfQuestionContainer : MonoBehaviour
{
	public Text number;
	public Text questionText;
	public RawImage correctSign;
	public RawImage wrongSign;
	public Dropdown dropdown;

    public void OnDropDownValueChange()
	{
		for (int i = 0; i < questionText.transform.childCount; i++)
		{
			// Throws if the caption has fewer parts than questionText has children.
			questionText.transform.GetChild(i).GetComponent<Text>().text =
				dropdown.GetComponentInChildren<Text>().text.Split(new string[]{" ... "}, StringSplitOptions.None)[i];
		}
	}
}
