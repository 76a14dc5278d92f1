/*
 * On each click or tap that hits an object named myVirus, plays aClips[0] and spawns a cube_pf
 * copy that starts at cameraPos and moves toward the hit object. Hits on objects with other names
 * do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class coronaImageInstantiate : MonoBehaviour
{
    public AudioClip[] aClips;
    public AudioSource myAudioSource;
    public string btnName;
    public GameObject cube_pf;
    public GameObject cameraPos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            // Casts from the main camera through the pointer; without a collider under it nothing
            // happens.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                btnName = hit.transform.name;

                switch (btnName)
                {
                    case "myVirus":
                        myAudioSource.clip = aClips[0];
                        myAudioSource.Play();

                        GameObject virus_sample = Instantiate(cube_pf, transform.position, Quaternion.identity);

                        virus_sample.transform.parent = cameraPos.transform;

                        // Parenting first and then zeroing the local position puts the copy
                        // exactly on cameraPos.
                        virus_sample.transform.localPosition = new Vector3(0, 0, 0);

                        // The target is the hit object's localPosition taken at click time,
                        // reached in 0.5 s.
                        virus_sample.transform.DOMove(hit.transform.localPosition, 0.5f);


                        break;

                }
            }
        }
    }
}
