using UnityEngine;
using UnityEngine.SceneManagement;
using UMP;


public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; the last instance to wake is the one kept.
    /// </summary>
    public static UIManager MyVar;
    public GameObject MyPauseUI, UMP_player, Camerapos, _root;
    public Vector3 SpawnPosition;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Awake()
    {
        MyVar = this;
    }

    public void BackToMainMenu()
    {
        // Loads the "main" scene by name, replacing the current one.
        SceneManager.LoadScene("main");
    }

    public void ResumeToMovie()
    {
    }


    public void LoadUI_()
    {
    }

    


    /// <summary>
    /// Only read by empty methods, so changing it has no effect.
    /// </summary>
    int DistanceToCamera = 8;
    void OnDetectionMoveAndRotate()
    {
    }
}
