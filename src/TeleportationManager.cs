using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Has no behaviour; attaching it changes nothing.
/// </summary>
public class TeleportationManager : MonoBehaviour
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
