using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Jacovone;
public class DoTweenCustom : MonoBehaviour
{
    public static DoTweenCustom MyVars;

    public GameObject MyTravelPlane;

    /// <summary>
    /// Six unless changed in the Inspector.
    /// </summary>
    public int TotalLevels = 6;
    public GameObject[] MyLevelPoints;
    public Tween MyPathTween;

    public GameObject LookAtTarget;
    // Start is called before the first frame update
    void Start()
    {
        // Started by name, so the string must match the method name exactly.
        StartCoroutine("ZeppelinDO");
    }

    IEnumerator ZeppelinDO()
    {
        // Waits 0.1 seconds and then ends; no tween is built here.
        yield return new WaitForSeconds(0.1f);
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void Awake()
    {
        MyVars = this;
    }
}
