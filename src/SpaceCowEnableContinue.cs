/*
 * Passes a single call on to Check on the scene script reached through its static MyGamevars.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpaceCowEnableContinue : MonoBehaviour {
	
    public void EnableContinueButton()
    {
        SpaceCowGameSceneScript.MyGamevars.Check();
    }
}
