/*
 * Spawns bullet prefabs at bulletStart: ShootEmUp places one as a sibling of bulletStart, and
 * fireBullet places one with identity rotation and logs it.
 */
using UnityEngine;

public class PointAndShootUI : MonoBehaviour
{
    public GameObject crossHair;
    public GameObject GroundPos;
    public GameObject bulletStart;
    public float bulletSpeed = 50f;
    public GameObject bulletPrefab;

    private Vector3 target;

    // Use this for initialization
    void Start()
    {

    }

    public void ShootEmUp()
    {
        GameObject Enemy = GameObject.FindGameObjectWithTag("Virus");
        GameObject bullet = Instantiate(bulletPrefab);
        // The bullet shares bulletStart's parent and starts at its world position.
        bullet.transform.parent = bulletStart.transform.parent;
        bullet.transform.position = bulletStart.transform.position;
    }


    // Update is called once per frame
    void Update()
    {

    }

    private void fireBullet(Vector3 direction)
    {
        GameObject bullet = Instantiate(bulletPrefab);
        bullet.transform.position = bulletStart.transform.position;
        bullet.transform.rotation = Quaternion.Euler(0, 0, 0);
        print("bullet once");
    }
}
