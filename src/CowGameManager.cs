/*
 * Drives the ship and cow animations along a ten-leg journey. MyCounterStep is the shared index
 * into both Cow_Players and the travel clips, and other scripts reach it through the static MyVars
 * set in Awake. A win plays the cow boarding the ship, a loss plays a delayed wild run, and
 * continuing plays the next travel clip and then advances the step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CowGameManager : MonoBehaviour
{

    public static CowGameManager MyVars;
    public int MyCounterStep;
    public GameObject[] Cow_Players;
    public GameObject SpaceShip;
    public GameObject MyTravelBG;

    public GameObject tree1;
    public GameObject tree2;
    public GameObject tree3;
    public GameObject tree4;

    /// <summary>
    /// Entry i is the background clip for leaving stop i; the last entry wraps from stop 10 back to
    /// 1.
    /// </summary>
    private String[] MySteps = { "1_2_travel", "2_3_travel", "3_4_travel", "4_5_travel", "5_6_travel", "6_7_travel", "7_8_travel", "8_9_travel", "9_10_travel", "10_1_travel" };

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        MyVars = this;
    }

    public void ShipContainerGo()
    {



    }

    public void ActSpaceShipWin()
    {
        SpaceShip.GetComponent<Animator>().Play("ShipAdaptCow");
        Cow_Players[MyCounterStep].GetComponent<Animator>().Play("CowGoToShiP");
    }

    public void ActSpacShipLos()
    {
        SpaceShip.GetComponent<Animator>().Play("ShipAdaptCow");
        StartCoroutine(CowGoCrazy());
    }

    IEnumerator CowGoCrazy()
    {

        // Delays the cow by 0.3 seconds so the ship's clip starts first.
        yield return new WaitForSeconds(0.3F);
        Cow_Players[MyCounterStep].GetComponent<Animator>().Play("CowGoGrazy");

    }

    public void MyContinueSpaceShip()
    {
        SpaceShip.GetComponent<Animator>().Play("ShipTravelling_");
        MyTravelBG.GetComponent<Animator>().Play(MySteps[MyCounterStep]);
        // Incremented after indexing, so step 0 plays "1_2_travel" and leaves 1; after the tenth
        // call it holds 10, past both arrays, until ShipPositionManager resets it.
        MyCounterStep++;
    }

    public void MyResetPosAfterContinue()
    {
        SpaceShip.GetComponent<Animator>().Play("ShipTravelling_GoToCow");
    }
}
