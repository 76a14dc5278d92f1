using UnityEngine;
using UMP;

/// <summary>
/// Holds no behaviour; only its presence on a GameObject has any effect.
/// </summary>
public class ProjectorMusuemManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
