/*
 * Switches which tech plane is shown, using two parallel plane arrays. Loops are sized by
 * SectionManager's spawns3D, so both arrays need at least that many entries. With lastPlane at -1,
 * a call shows only plane 0 and sets lastPlane to 0. Otherwise the lastPlane entry of the Go set
 * is shown, and one second later PlanesToBoard shows plane currentPlane. PlanesHide hides both
 * sets.
 */
using UnityEngine;

public class TechPlanesManager : MonoBehaviour
{
    public static TechPlanesManager MyVars;
    public int currentPlane, lastPlane;
    public GameObject[] techPlanes;
    public GameObject planesContainer;

    public GameObject[] techPlanesGo;
    public GameObject planesContainerGo;

    public bool planesOnBoard;

    


    void Awake()
    {
        MyVars = this;    
    }



    public void ShowCurrentPlane(int k)
    {
        currentPlane = k;

        if (lastPlane == -1) //first enter in plan but select other plan
        {
            for (int e = 0; e < SectionManager.MyVars.spawns3D.Length; e++)
            {
                techPlanes[e].SetActive(false);
            }

            techPlanes[0].SetActive(true); //show container empty
            lastPlane = 0; //set empty is selected last when exit plan
            planesContainer.SetActive(true);

            print("first enter all");
        }
        else
        {
            for (int e = 0; e < SectionManager.MyVars.spawns3D.Length; e++)
            {
                techPlanes[e].SetActive(false); //hide all containers
                techPlanesGo[e].SetActive(false);
            }

            planesContainer.SetActive(false);
            techPlanesGo[lastPlane].SetActive(true); //show selected plan when click exit button 
            planesContainerGo.SetActive(true); //fixed pivot point

            print("hide all");
            // Example: ShowCurrentPlane(3) after the first call hides everything and shows
            // techPlanesGo[lastPlane], then one second later shows techPlanes[3] and its
            // container.
            Invoke("PlanesToBoard", 1f);
        }
        




    }

    public void PlanesToBoard()
    {
        
            for (int e = 0; e < SectionManager.MyVars.spawns3D.Length; e++)
            {
                techPlanes[e].SetActive(false);
            }

        
        techPlanes[currentPlane].SetActive(true);
            planesContainer.SetActive(true);
        
    }

    public void PlanesHide()
    {
        for (int e = 0; e < SectionManager.MyVars.spawns3D.Length; e++)
        {
            techPlanes[e].SetActive(false);
            techPlanesGo[e].SetActive(false);
        }

        planesContainer.SetActive(false);
        planesContainerGo.SetActive(false);
    }
}
