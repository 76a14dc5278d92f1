/*
 * Each frame while the video panel is inactive, places it one unit along videoParent's forward
 * direction, turned only around the vertical axis and held at height 5. A mouse press while the
 * panel is inactive reparents it to this object and schedules CloseExitVideoPanel after 12
 * seconds. ResetPos puts the panel back under videoParent at local depth 8.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MobileVideoPanelController : MonoBehaviour
{
    public GameObject videoPlayerPanel, videoParent;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            print("MOUSE DOWNNNNNN");
            MouseDown();
        }

        if (!videoPlayerPanel.activeSelf)
        {

            videoPlayerPanel.transform.localPosition = videoParent.transform.localPosition + videoParent.transform.forward;
            // Only the parent's yaw is copied, so pitch and roll never tilt the panel.
            videoPlayerPanel.transform.rotation = Quaternion.Euler(0, videoParent.transform.rotation.eulerAngles.y, 0);
            videoPlayerPanel.transform.localPosition = new Vector3(videoPlayerPanel.transform.localPosition.x, 5f, videoPlayerPanel.transform.localPosition.z);


        }


    
    
    }


    void MouseDown()
    {
        if (!videoPlayerPanel.activeSelf)
        {
            videoPlayerPanel.transform.parent = this.gameObject.transform;
            Invoke("CloseExitVideoPanel", 12f);
        }
    }

    public void ResetPos()
    {
        videoPlayerPanel.transform.parent = videoParent.transform;
        videoPlayerPanel.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 8);
    }

    public void CloseExitVideoPanel()
    {
    }
}
