using UnityEngine;

public class PreSession : MonoBehaviour
{
    public Animator techAnimator;
    public int Index;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Plays the astronaut animation and forwards the chosen index to SectionManager.PrepareSpawn.
    /// </summary>
    public void PreSessionCall(int k)
    {
        techAnimator.Play("Tech_Astronaut_Round");
        Index = k;
        SectionManager.MyVars.PrepareSpawn(Index);

    }

    void PrepareCalled()
    {

    }
}
