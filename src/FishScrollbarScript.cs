/*
 * Resets this GameObject's Scrollbar to value 1 every time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishScrollbarScript : MonoBehaviour
{

    void OnEnable()
    {
        this.gameObject.GetComponent<Scrollbar>().value = 1;
    }
}
