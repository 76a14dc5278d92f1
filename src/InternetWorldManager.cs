/*
 * While effeDone is false, each enable swaps every child renderer's materials for the hologram
 * material, then 2.7 seconds later puts the saved materials back and shows the tech container;
 * otherwise an enable only plays the Animator's "State". MyVars holds the last awakened instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class InternetWorldManager : MonoBehaviour
{
    public static InternetWorldManager MyVars;

    public Material myHolloGraphMaterial;

    public bool effeDone;
    public List<Material[]> defaultMats = new List<Material[]>();

    public bool effeDoneMat;

    public GameObject techContainer;

    // Start is called before the first frame update
    void Start()
    {

        // OnEnable runs before Start, so the first enable sees the Inspector value and later
        // enables replay "State".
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


    private void OnEnable()
    {
        if (effeDone)
        {
            gameObject.GetComponent<Animator>().Play("State");

        }
        else
        {
            ChangeMaterial(myHolloGraphMaterial);
            // The string must match the method's name.
            Invoke("ChangeToInit", 2.7f);

        }

    }

    public void ChangeToInit()
    {
       
        ShowRest();

    }

    void ChangeMaterial(Material newMat)
    {
        Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rends)
        {
            // Saved in GetComponentsInChildren order; ShowRest restores by the same index.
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
            for (int i = 0; i < defaultMats.Count; i++)
            {
                // Index pairing holds only while the same renderers stay in the same order.
                rends[i].materials = defaultMats[i];
            }

        }

        techContainer.SetActive(true);

    }

}
