/*
 * Shows only the panel whose index equals the mode chosen in CrazyGolfPlayerMode and hides the
 * rest.
 */
using UnityEngine;
using UnityEngine.UI;
using DentedPixel;

public class CrazyGolfModeManagerScript : MonoBehaviour
{
    //Singleton Design Pattern
    public static CrazyGolfModeManagerScript Instance;
	public GameObject[] Panels;

    public void OnEnableModeManager()
	{
		for (int i = 0; i < Panels.Length; i++)
		{
			// E.g. mode 1 shows Panels[1] and hides every other panel.
			if (i != CrazyGolfPlayerMode.PlayerMode_values.ModePlayerValue)
			{
				Panels[i].SetActive(false);
			}
			else
			{
				Panels[i].SetActive(true);
			}
		}

    }

    private void Awake()
	{
        // The last instance to wake becomes the shared Instance.
        Instance = this;
	}
}
