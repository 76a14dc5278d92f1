/*
 * Plays a hologram reveal on the object's child renderers. On enable it either plays the Animator
 * state "State", or swaps every material to myHolloGraphMaterial and, 2.7 s later, restores the
 * originals and activates techContainer. Unity calls OnEnable before Start, so Start sets effeDone
 * only after the first enable. Unless effeDone is already true beforehand, the reveal therefore
 * runs on the first enable, and later enables play the state.
 */
using System.Collections.Generic;
using UnityEngine;

public class TelegraphWorldManager : MonoBehaviour
{
    public static TelegraphWorldManager MyVars;

    public Material myHolloGraphMaterial;
    public bool effeDone;
    public bool effeDoneMat;
    public List<Material[]> defaultMats = new List<Material[]>();


    public GameObject techContainer; //so i know when structure is spawned

    // Use this for initialization
    void Start()
    {
        effeDone = true;
    }
    void Awake()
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
            // Invoke finds ChangeToInit by name, so renaming it breaks the reveal without a
            // compile-time error.
            Invoke("ChangeToInit", 2.7f);
        }
    }

    public void ChangeToInit()
    {
        ShowRest();
    }

    private void ChangeMaterial(Material newMat)
    {
        Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rs)
        {
            // Each renderer's materials are stored. Restoration maps the list back to renderers
            // by their position.
            defaultMats.Add(r.materials);
            Material[] current = new Material[r.materials.Length];
            for (int i = 0; i < r.materials.Length; i++)
            {
                current[i] = newMat;
            }
            r.materials = current;
        }
    }

    private void ShowRest()
    {
        // effeDoneMat limits the restoration to a single run.
        if (!effeDoneMat)
        {
            Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < defaultMats.Count; i++)
            {
                rs[i].materials = defaultMats[i];
            }
            effeDoneMat = true;
        }
        techContainer.SetActive(true);
    }
}
