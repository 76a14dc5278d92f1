/*
 * Same hologram intro as the Egypt world, without restarting any navigation route. With effeDone
 * false at first enable, every child renderer wears myHolloGraphMaterial for 2.7 seconds.
 * ChangeToInit then puts the saved materials back once and shows techContainer. After Start sets
 * effeDone, re-enabling only plays the Animator's State animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class GreeceWorldManager : MonoBehaviour
{
    public static GreeceWorldManager MyVars;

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
    /// OnEnable precedes Start on first activation, which is why the material branch can run at
    /// all.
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
            // Invoke finds ChangeToInit by its name string.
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
            // Each renderer's materials are saved in child order; ShowRest restores by the same
            // index.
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
            // Restores by index over defaultMats, so the renderer count must not shrink in
            // between.
            for (int i = 0; i < defaultMats.Count; i++)
            {
                rends[i].materials = defaultMats[i];
            }

            effeDoneMat = true;
        }

        techContainer.SetActive(true);

    }

}
