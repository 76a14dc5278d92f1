using UnityEngine;

/// <summary>
/// Singleton set in Awake. Invasion and ClearInvasion have empty bodies, so calling them has no
/// effect.
/// </summary>
public class CoronaInstantiate : MonoBehaviour
{
    public static CoronaInstantiate MyVars;

    public GameObject coronaVirus;
    // Start is called before the first frame update
    void Start()
    {
        
    }


    private void Awake()
    {
        MyVars = this;
    }

    public void Invasion()
    {

    }

    public void ClearInvasion()
    {

    }
}
