using UnityEngine;

public class ModeManagerScript : MonoBehaviour
{
    public GameObject[] Players;
    // Start is called before the first frame update
    void Start()
    {
        // PlayerMode must run its Awake and OnEnable before this Start; the value picks which
        // player object to show.
        Players[PlayerMode.PlayerMode_values.ModePlayerValue].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
