/*
 * On each new touch, spawns a copy of cube_pf one unit above cameraPos and gives it a random
 * color.
 */
using UnityEngine;

public class CoronaRayCast : MonoBehaviour
{
    public AudioClip[] aClips;
	public AudioSource myAudioSource;
	string btnName;
    public GameObject cube_pf;
    public GameObject cameraPos;
	// Start is called before the first frame update
	void Start()
    {
		// Overwrites any inspector value with this object's own AudioSource.
		myAudioSource = GetComponent<AudioSource>();
	}

    // Update is called once per frame
    void Update()
    {
       
        if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            Vector3 spawnPos = cameraPos.transform.position;
            spawnPos.y += 1;
            GameObject thisInstance = Instantiate(cube_pf, spawnPos, Quaternion.identity);
            // Setting the color through .material gives each cube its own material, so earlier
            // cubes keep their colors.
            thisInstance.GetComponent<MeshRenderer>().material.color = Random.ColorHSV();
        }

    }
}
