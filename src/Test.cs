using lib;
using UnityEngine;

public class Test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        DLC ndlc = new DLC();
        // Loads the saved state of "Lesson1.zip" and logs whether it counts as downloaded.
        SaveLoadManager.Instance.Load<DLC>("Lesson1.zip", ndlc);
        Debug.Log(ndlc.isDownloaded);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
