/*
 * Runs the same hologram reveal as the other world managers, plus a smoke loop. Invoke calls
 * ChangeToInit by name 2.7 s after the first enable swaps in myHolloGraphMaterial; it starts
 * LoopSmoke and restores the original materials. Start sets effeDone only after that first
 * OnEnable, so later enables just play the Animator state "State".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldManager : MonoBehaviour
{
    public static WorldManager MyVars;

    public Material myHolloGraphMaterial;
    public bool effeDone;
    public bool effeDoneMat;
    public List<Material[]> defaultMats = new List<Material[]>();

    public Animator Tech_China;
    public Animator Tech_Cloth;

    public GameObject techContainer; //so i know when structure is spawned

    public bool SmokeSignals;

    // Use this for initialization
    void Start ()
    {
        effeDone = true;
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
        if (effeDone)
        {
            gameObject.GetComponent<Animator>().Play("State");
        }
        else
        {
            ChangeMaterial(myHolloGraphMaterial);
            Invoke("ChangeToInit", 2.7f);
        }
    }

    private void ChangeMaterial(Material newMat)
    {
        Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rs)
        {
            defaultMats.Add(r.materials);
            Material[] current = new Material[r.materials.Length];
            for (int i = 0; i < r.materials.Length; i++)
            {
                current[i] = newMat;
            }
            r.materials = current;
        }
    }


    /// <summary>
    /// Fires the Smoke trigger on both animators, then waits 4 s; clearing SmokeSignals ends the
    /// loop at its next check, up to 4 s later.
    /// </summary>
    IEnumerator LoopSmoke()
    {
        while (SmokeSignals)
        {
            Tech_China.SetTrigger("Smoke");
            Tech_Cloth.SetTrigger("Smoke");
            print("EVERY 4 SECONDS SMOKE");
            yield return new WaitForSeconds(4f);
        }
    }

    public void ChangeToInit()
    {
        // Stopping coroutines first keeps repeated calls from running two smoke loops at once.
        StopAllCoroutines();
        SmokeSignals = true;
        StartCoroutine("LoopSmoke");
        ShowRest();
        print("effe done");
    }

    private void ShowRest()
    {
        if (!effeDoneMat)
        {
            Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < defaultMats.Count; i++)
            {
                // Restores by position, so the child renderer order must be unchanged since
                // ChangeMaterial.
                rs[i].materials = defaultMats[i];
            }
            effeDoneMat = true;
        }
        techContainer.SetActive(true);
    }
}
