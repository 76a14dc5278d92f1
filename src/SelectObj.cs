using UnityEngine;
using UnityEngine.UI;

public class SelectObj : MonoBehaviour
{
    Text label;
    GameObject bg_label;

    void Start()
    {

        // Both objects are found by scene name, so renaming "LabelName" or "Image" breaks the
        // lookup.
        label = GameObject.Find("LabelName").GetComponent<Text>();
        label.text = "";

        bg_label = GameObject.Find("Image");
        bg_label.SetActive(false);

    }

    void Update()
    {
        // Only holding or barely sliding the first touch (delta under 1.2 pixels) counts as a
        // selection, so a swipe does not relabel objects; with no touch there is nothing to read.
        if (Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Stationary || (Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(0).deltaPosition.magnitude < 1.2f)))
        {
            Camera cam = Camera.main;
            Ray ray = cam.ScreenPointToRay(Input.GetTouch(0).position);
            RaycastHit hit;

            // The label shows the hit object's name; a miss hides the background and clears the
            // text.
            if (Physics.Raycast(ray, out hit))
            {
                bg_label.SetActive(true);
                label.text = hit.transform.name.ToString();
            }
            else
            {
                bg_label.SetActive(false);
                label.text = "";
            }

        }
    }
}
