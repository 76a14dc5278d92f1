using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Here effeDone is never set in Start. ChangeToInit, when called by other code, sets it after
/// restoring materials.
/// </summary>
public class WorldManager_Space : MonoBehaviour
{
    public static WorldManager_Space MyVars;
    public Material myHolloGraphMaterial;
    public bool effeDone;
    public List<Material[]> defaultMats = new List<Material[]>();

    public GameObject techContainer; //so i know when structure is spawned
    public bool SmokeSignals;

    // Use this for initialization
    void Start ()
    {
    }
    void Awake()
    {
        MyVars = this;
    }

    // Update is called once per frame
    void Update ()
    {
    }

    private void OnEnable()
    {
        // Until ChangeToInit has run, every enable reapplies the hologram material.
        if (!effeDone)
        {
            ChangeMaterial(myHolloGraphMaterial);
        }
        else
        {
            gameObject.GetComponent<Animator>().Play("State");
        }
    }


    public void ChangeToInit()
    {
        // Restores by index into the current child renderers. It then marks the effect done so
        // later enables only replay "State".
        if (!effeDone)
        {
            Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < defaultMats.Count; i++)
            {
                rs[i].materials = defaultMats[i];
            }
            SmokeSignals = true;
            effeDone = true;
        }
        StopAllCoroutines();
    }

    private void ChangeMaterial(Material newMat)
    {
        // Only the first swap saves: on a later enable the renderers already hold the hologram.
        bool save = defaultMats.Count == 0;
        Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rs)
        {
            if (save)
                defaultMats.Add(r.materials);
            Material[] current = new Material[r.materials.Length];
            for (int i = 0; i < r.materials.Length; i++)
            {
                current[i] = newMat;
            }
            r.materials = current;
        }
        print("change materil");
        // techContainer appears 1.15s after the material swap, independently of the restore.
        Invoke("ShowRest", 1.15f);
    }

    private void ShowRest()
    {
        techContainer.SetActive(true);
    }
}
