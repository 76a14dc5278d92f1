using UnityEngine;

/// <summary>
/// Keeps this shadow under the crate horizontally while keeping its own height and depth.
/// </summary>
public class CraneShadow : MonoBehaviour 
{
    [SerializeField]
    private Transform cratePos;

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(cratePos.position.x, transform.position.y, transform.position.z);
    }
}
