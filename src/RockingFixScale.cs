/*
 * Keeps its own scale at one and flips its first child horizontally whenever the parent's x scale
 * is not exactly 1.
 */
using UnityEngine;

public class RockingFixScale : MonoBehaviour {
    // Update is called once per frame
    void Update() {
        if (transform.parent.localScale.x != 1f) {
            transform.localScale = Vector3.one;
            transform.GetChild(0).localScale = new Vector3(-1, 1, 1);
        }
        else {
            transform.localScale = Vector3.one;
            transform.GetChild(0).localScale = Vector3.one;
        }
    }
}
