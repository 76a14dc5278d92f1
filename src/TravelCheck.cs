using UnityEngine;

/// <summary>
/// Holds no behaviour. CutDone is never read.
/// </summary>
public class TravelCheck : MonoBehaviour
{
    bool CutDone;
    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
    }
}
