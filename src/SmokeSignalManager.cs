using UnityEngine;

/// <summary>
/// Holds no behaviour. Its methods are empty.
/// </summary>
public class SmokeSignalManager : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
    }
}
