/*
 * Shows one basket fish per point of the fish game's score, and passes two other calls on to that
 * game's Check.
 */
using UnityEngine;

public class ShowBasketFish : MonoBehaviour
{
    public static ShowBasketFish Instance;
    public GameObject[] MyBasketFishes;

    void Awake()
    { 
        Instance = this;
    }

    public void SetBasketFishes()
    {

        for (int j = 0; j < MyBasketFishes.Length; j++)
        {
            MyBasketFishes[j].SetActive(false);
        }

        // Turns on the first score entries, so a score of 3 shows indices 0 to 2. A score above
        // the array length throws an index error.
        for (int i = 0; i < FishGameSceneScript.MyGamevars.activityData.score; i++)
        {
            MyBasketFishes[i].SetActive(true);
        }
    }

    public void ShowAFish()
    {
        FishGameSceneScript.MyGamevars.Check();
    }
    public void EnableContinue()
    {
        FishGameSceneScript.MyGamevars.Check();
    }
}
