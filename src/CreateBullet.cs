using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so attaching this adds no behaviour.
/// </summary>
public class CreateBullet : MonoBehaviour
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
