/*
 * Runs a hologram intro when the object is enabled. If effeDone is false, every child renderer is
 * switched to myHolloGraphMaterial. Then 2.7 seconds later ChangeToInit restarts the NavManager
 * route, restores the saved materials and shows techContainer. Start sets effeDone to true, so
 * later enables only play the Animator's State animation. effeDoneMat makes the material restore
 * happen at most once.
 */
using System.Collections.Generic;
using UnityEngine;

public class EgyptWorldManager : MonoBehaviour
{
    public static EgyptWorldManager MyVars;

    public Material myHolloGraphMaterial;

    public bool effeDone;
    public List<Material[]> defaultMats = new List<Material[]>();

    public bool effeDoneMat;

    public GameObject techContainer;

    // Start is called before the first frame update
    void Start()
    {
       

         effeDone = true;

    }

    private void Awake()
    {
        MyVars = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// On the first activation OnEnable runs before Start, so it sees effeDone at its inspector
    /// value.
    /// </summary>
    private void OnEnable()
    {

        if (effeDone)
        {
             gameObject.GetComponent<Animator>().Play("State");

        }
        else
        {
            ChangeMaterial(myHolloGraphMaterial);
            // The string must match the method name for the delayed call to happen.
            Invoke("ChangeToInit", 2.7f);

        }
       

        


    }

    public void ChangeToInit()
    {
        // ResetLoop cancels NavManager's pending house steps, resets every flag, door and scroll,
        // and starts the route again.
        NavManager.MyVars.ResetLoop();

        ShowRest();

    }

    void ChangeMaterial(Material newMat)
    {
        Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rends)
        {
            // Saves each renderer's materials, in GetComponentsInChildren order; ShowRest relies
            // on that order.
            defaultMats.Add(r.materials);
            Material[] ms = new Material[r.materials.Length];

            for (int i = 0; i < r.materials.Length; i++)
            {
                ms[i] = newMat;
            }

            r.materials = ms;
        }
    }

    void ShowRest()
    {
        if (!effeDoneMat)
        {
            Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();
            // Loops over the saved arrays, so rends must have at least defaultMats.Count
            // renderers.
            for (int i = 0; i < defaultMats.Count; i++)
            {
                rends[i].materials = defaultMats[i];
            }

            effeDoneMat = true;
        }

        techContainer.SetActive(true);


    }

}
