using UnityEngine;

/// <summary>
/// Makes the Image ignore clicks on pixels whose alpha is below the threshold.
/// </summary>
public class AlphaThrBtn : MonoBehaviour
{
    public float AlphaThreshold = 0.1f;
    // Use this for initialization
    void Start () {
        GetComponent<UnityEngine.UI.Image>().alphaHitTestMinimumThreshold = AlphaThreshold;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
