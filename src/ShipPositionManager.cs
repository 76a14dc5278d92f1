/*
 * Sends the ship to its end-of-travel position, and separately returns the background to waiting
 * and restarts the journey at step 0.
 */
using UnityEngine;

public class ShipPositionManager : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}



	
	// Update is called once per frame
	void Update () {
		
	}


    public void GotoIdlePosSpaceShip()
    {
        CowGameManager.MyVars.SpaceShip.GetComponent<Animator>().SetTrigger("GoTravelEnd");
    }

    public void ResetBGToFirstFrame()
    {
        gameObject.GetComponent<Animator>().Play("Waiting");
        CowGameManager.MyVars.MyCounterStep = 0;
        // Index 9 is the tenth cow, so Cow_Players needs at least ten entries.
        CowGameManager.MyVars.Cow_Players[9].GetComponent<Animator>().Play("CowIdle");
    }

}
