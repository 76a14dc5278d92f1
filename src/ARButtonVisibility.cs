/*
 * Keeps this object active only on mobile platforms, checked once at Awake.
 */
using UnityEngine;

public class ARButtonVisibility : MonoBehaviour
{   
    void Awake() {
        if (Application.isMobilePlatform) gameObject.SetActive(true);
        else gameObject.SetActive(false);
    }
}
