using UnityEngine;
using Jacovone;

public class Control : MonoBehaviour
{
    public PathMagicAnimator pma;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The horizontal axis runs from -1 to 1, so the bias stays between -0.5 and 0.5.
        pma.VelocityBias = Input.GetAxis("Horizontal") / 2f;
    }
}
