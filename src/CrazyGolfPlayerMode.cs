/*
 * Keeps the chosen player mode in a static instance and in the game's save data, where the mode
 * manager reads it to pick a panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DentedPixel;

public class CrazyGolfPlayerMode : MonoBehaviour
{
    public static CrazyGolfPlayerMode PlayerMode_values;

    public int ModePlayerValue;

    public void OnEnablePlayerMode()
    {
        // A saved 1 selects mode 1; any other value, such as 0 or 2, falls back to mode 0.
        if (CrazyGolfGameSceneScript.MyGamevars.Save.playerSelected == 1)
        {
            ModeSelection(1);
        }
        else
        {
            ModeSelection(0);
        }
    }

    private void Awake()
	{
        PlayerMode_values = this;
	}


    public void ModeSelection(int k)
    {
        ModePlayerValue = k;

        CrazyGolfGameSceneScript.MyGamevars.Save.playerSelected = ModePlayerValue;
    }
}
