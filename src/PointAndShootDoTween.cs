/*
 * On each left-click, casts a ray from the main camera through the pointer. When it hits an object
 * named exactly "myVirus", it fires a bullet prefab from bulletStart to that object's position.
 * DOTween moves the bullet over 0.5 s, and Destroy removes it after the same 0.5 s, so it vanishes
 * on arrival.
 */
using UnityEngine;
using DG.Tweening;

public class PointAndShootDoTween : MonoBehaviour
{
    public GameObject bulletStart;
    public GameObject bulletStore;
    public float bulletSpeed = 0.5f;
    public GameObject bulletPrefab;

    private Vector3 target;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                string KillObject = hit.transform.name;

                // Matching is by GameObject name, not tag, so a hit on an object with any other
                // name is ignored.
                if (KillObject == "myVirus")
                {
                    target = hit.transform.position;
                float AngleRad = Mathf.Atan2(target.y - bulletStart.transform.position.y,target.x - bulletStart.transform.position.x);
                bulletStart.transform.rotation = Quaternion.Euler(0, 0, 0);
                    Vector3 direction = (target - bulletStart.transform.position);
                    float dis = direction.magnitude;

                    Vector3 objectDirection = direction / dis;
                    objectDirection.Normalize();

                    GameObject bullet = Instantiate(bulletPrefab);
                    bullet.transform.position = bulletStart.transform.position;
                    // target is a world position, so the bullet moves in world space though parented
                    // to the hit object.
                    bullet.transform.parent = hit.transform;
                    bullet.transform.DOLocalRotate(new Vector3(0,0,0), 0.8f, RotateMode.LocalAxisAdd);
                    bullet.transform.DOMove(target, 0.5f, false);

                    // The lifetime matches the DOMove duration; change both together, or the
                    // bullet stops short of the target or lingers at it.
                    Destroy(bullet, 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// Spawns a bullet at bulletStart with no parent, so DOLocalMove moves it toward target in
    /// world coordinates over 0.5 s.
    /// </summary>
    private void fireBullet(Vector3 direction, Vector3 target)
    {
        GameObject bullet = Instantiate(bulletPrefab);
        bullet.transform.position = bulletStart.transform.position;
        bullet.transform.rotation = Quaternion.Euler(0, 0, 0);
        print("bullet once");
        bullet.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.8f, RotateMode.LocalAxisAdd);
        bullet.transform.DOLocalMove(target, 0.5f, false);
    }
}
