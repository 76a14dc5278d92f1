/*
 * Makes a sprite fall at a random constant speed while spinning about z and swaying sideways on a
 * sine wave around its spawn x, then destroys it once it drops far enough. OnEnable rolls the
 * random values for each leaf and records the spawn point. Update applies rotation, fall and sway
 * each frame, then checks the despawn line.
 */
using UnityEngine;

public class Leaf : MonoBehaviour {
    float rotationSpeed;
    Vector3 rotation;
    Vector3 gravity;
    float gravityAmount;
    float windRandom;
    Vector3 scaleRandom;

    Vector3 initPosition;

    UnityEngine.UI.CanvasScaler animCanvasScaler;

    void OnEnable() {
        // The object three parents up must carry a CanvasScaler, because its reference height sets
        // the despawn line in Update.
        animCanvasScaler = transform.parent.parent.parent.GetComponent<UnityEngine.UI.CanvasScaler>();
        rotationSpeed = Random.Range(20f, 50f);
        rotation = new Vector3(0, 0, rotationSpeed);
        gravityAmount = Random.Range(-100f, -50f);
        gravity = new Vector3(0, gravityAmount, 0);
        windRandom = Random.Range(0, 10f);

        scaleRandom = Vector3.one * Random.Range(0.5f, 1f);
        transform.localScale = scaleRandom;

        initPosition = transform.position;
    }

    // Update is called once per frame
    void Update() {
        Rotate();
        Gravity();
        Wind();

        // With a reference height of 1080, the leaf is destroyed once its local y drops below
        // -1280.
        if (transform.localPosition.y < -(animCanvasScaler.referenceResolution.y + 200)) {
            Destroy(gameObject);
        }
    }

    //gravity
    void Gravity() {
        transform.position = transform.position + gravity * Time.deltaTime;
    }

    //rotation around z-axis so if I look at the 2D cutouts it will look like the leaf is rotating
    void Rotate() {
        transform.eulerAngles = transform.eulerAngles + rotation * Time.deltaTime;
    }

    //movemnt lef/right
    void Wind() {
        // The x is set outright rather than added to, so the leaf stays within 50 units of its
        // spawn x. windRandom shifts the phase so leaves spawned together do not sway in step.
        float x = initPosition.x + Mathf.Sin(Time.timeSinceLevelLoad * 2 + windRandom) * 50;
        float y = transform.position.y;
        float z = transform.position.z;
        transform.position = new Vector3(x, y, z);
    }
}
