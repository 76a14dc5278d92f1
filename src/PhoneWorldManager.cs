using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the phone model in the hologram material for 2.7 seconds on first enable, then restores
/// its own materials and reveals techContainer.
/// </summary>
public class PhoneWorldManager : MonoBehaviour
{
    public static PhoneWorldManager MyVars;

    public Material myHolloGraphMaterial;
    public bool effeDone;
    public bool effeDoneMat;
    public List<Material[]> defaultMats = new List<Material[]>();

    public GameObject techContainer; //so i know when structure is spawned

    void Start()
    {
        // Start runs after the first OnEnable, so the hologram pass happens only on the first
        // activation. Later enables just replay the "State" animation.
        effeDone = true;
    }
    void Awake()
    {
        MyVars = this;
    }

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
            Invoke("ChangeToInit", 2.7f);
        }
    }

    public void ChangeToInit()
    {
        ShowRest();
    }

    /// <summary>
    /// Records each renderer's materials before replacing every slot. ShowRest relies on this list
    /// matching the child renderer order.
    /// </summary>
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
    /// Restores by index, so the renderer list must still match the one seen in ChangeMaterial.
    /// </summary>
    private void ShowRest()
    {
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
