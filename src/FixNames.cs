/*
 * Removes every " (1)" from the names of direct children on Awake, in edit mode as well as in
 * play.
 */
using UnityEngine.UI;
using UnityEngine;

[ExecuteInEditMode]
public class FixNames : MonoBehaviour
{
    void Awake()
    {
        foreach(Transform c in transform)
        {
            c.name = c.name.Replace(" (1)", "");
        }
    }
}
