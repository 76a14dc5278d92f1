using UnityEngine;

public class GiveAPath : MonoBehaviour
{
    public string myVideoPath;

    // Start is called before the first frame update
    void Start()
    {
        print("Path"+Application.persistentDataPath);
        // The path is built under persistentDataPath, so myVideoPath must be relative to that
        // folder.
        GetComponent<UMP.UniversalMediaPlayer>().Path = Application.persistentDataPath + "/" + myVideoPath;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
