/*
 * Dropdown that resets its caption to "..." on enable and skips the base Start.
 */
using UnityEngine;

public class DropDownFix : UnityEngine.UI.Dropdown
{
    protected override void OnEnable()
    {
        captionText.text = "...";
    }
    protected override void Start()
    {

    }
}
