/*
 * While enabled, disables the info button and shows teckContainer. It shows currentPlanet at once
 * if WorldManager_Space reports effeDone, and otherwise after one second. Disabling hides
 * teckContainer. The instance registers itself in the static MyVars.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnRestManager : MonoBehaviour
{
    public static SpawnRestManager MyVars;
    public GameObject teckContainer;
    public GameObject currentPlanet;

    void Awake()
    {
        MyVars = this;
    }

    void OnEnable()
    {
        InformationManager.MyVars.InfoOpen.GetComponent<Button>().interactable = false;
        teckContainer.SetActive(true);
        if(WorldManager_Space.MyVars.effeDone)
        {
            currentPlanet.SetActive(true);
        }
        else
        {
            Invoke("SomeF", 1f);
        }
    }

    void SomeF()
    {
        print("EFFE DONE"+WorldManager_Space.MyVars.effeDone.ToString());
        currentPlanet.SetActive(true);
    }
    void OnDisable()
    {
        teckContainer.SetActive(false);
    }

}
