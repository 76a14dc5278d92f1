using UnityEngine;

public class InfoHideManager : MonoBehaviour
{
    public GameObject InfoContainer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame. The container is hidden exactly while infOn is true, so any other
        // change to it is overwritten on the next frame.
        if(InformationManager.MyVars.infOn == true)
        {
            InfoContainer.SetActive(false);

        }
        else
        {
            InfoContainer.SetActive(true);

        }
    }
}
