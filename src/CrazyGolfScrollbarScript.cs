/*
 * Sets the attached scrollbar to value 1 each time this object is enabled.
 */
using DentedPixel;
using UnityEngine;
using UnityEngine.UI;

public class CrazyGolfScrollbarScript : MonoBehaviour
{
	void OnEnable()
	{
		gameObject.GetComponent<Scrollbar>().value = 1;
	}
}
