using UnityEngine;
using UnityEngine.UI;

public class SpaceCowScrollbarScript : MonoBehaviour {
    void OnEnable() {
        // 1 is the top position for a vertical scrollbar scrolled from bottom to top.
        gameObject.GetComponent<Scrollbar>().value = 1f; // Reset the scrollbar to upper position when final panel is enabled;
    }
}
