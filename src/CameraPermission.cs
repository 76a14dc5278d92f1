using UnityEngine;
using UnityEngine.Android;

public class CameraPermission : MonoBehaviour
{



    // Start is called before the first frame update
    void Start()
    {
            // Requests camera access only when it is not granted yet, once per Start, without
            // awaiting the answer.
            if (!Permission.HasUserAuthorizedPermission("android.permission.CAMERA"))
            {
                Permission.RequestUserPermission("android.permission.CAMERA");

            }
      
      
    }
   
}
