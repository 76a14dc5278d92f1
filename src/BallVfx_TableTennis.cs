/*
 * Keeps a private tally that grows by one each time this object stops touching a collider.
 */
using LanveRio.EduGames;
using UnityEngine;

public class BallVfx_TableTennis : MonoBehaviour
{
    private int HitCounter;

    public GameObject GroundPrefab;
    public GameObject Ball_Hit_Vfx;
    public GameObject NetHit_Vfx;

    void OnCollisionExit(Collision collision)
    {
            HitCounter++;
    }
}
