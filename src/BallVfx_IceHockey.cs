/*
 * Spawns a visual effect where this object collides, choosing the prefab by the tag of the object
 * it hit: Hit, SnowmanStick, Goal or Net. Collisions with objects carrying any other tag produce
 * no effect.
 */
using LanveRio.EduGames;
using UnityEngine;

public class BallVfx_IceHockey : MonoBehaviour
{
    private int HitCounter;
    public GameObject Hit_Prefab;
    public GameObject Goal_Prefab;
    public GameObject NetOut_Prefab;
    public GameObject Catch_Prefab;


    // Start is called before the first frame update
    void Start()
    {  
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Each branch takes the first contact point and rotates the prefab so its up axis points along
    /// that contact's normal. The effect therefore faces outward from the struck surface.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Hit")
        {
            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);

            GameObject Hit_Vfx = Instantiate(Hit_Prefab, contact.point, rot);
        }
        else if (collision.gameObject.tag == "SnowmanStick")
        {

            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);

            GameObject Hit_Vfx = Instantiate(Catch_Prefab, contact.point, rot);
        }
        else if (collision.gameObject.tag == "Goal")
        {
            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);

            GameObject Hit_Vfx = Instantiate(Goal_Prefab, contact.point, rot);

        }
        else if (collision.gameObject.tag == "Net")
        {
            ContactPoint contact = collision.contacts[0];
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);

            GameObject Hit_Vfx = Instantiate(NetOut_Prefab, contact.point, rot);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        HitCounter++;
    }
}
