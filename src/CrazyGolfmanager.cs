/*
 * Holds per-level golf data: goal holes, force tables and win/lose animation state names. Start
 * files the name lists into dictionaries keyed by level index 0 to 9, which
 * CrazyGolfRemoveMyAnimator reads. Start also caches the ball's NavMeshAgent. EnableNaviGation
 * then sends the ball toward the current level's hole. Both uses depend on Start having run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DentedPixel;

public class CrazyGolfmanager : MonoBehaviour
{
    public GameObject Golf_Ball;

    /// <summary>
    /// One hole per level, read with CrazyGolfGameSceneScript's level index, so there must be an
    /// entry at every index that is used.
    /// </summary>
    public Transform[] Goal_Hole;

    /// <summary>
    /// Ten values each; as public serialized fields, the values stored in the scene replace these
    /// initializers.
    /// </summary>
    public int[] MyForcesForward = { -180, 1, -202, 50, 50, 50, 50, 50, 50, 50 };

    public int[] MyForcesUp = { -50, 1, 20, 50, 50, 50, 50, 50, 50, 50 };

    public int[] MyForcesRight = { -180, 1, 2, 50, 50, 50, 50, 50, 50, 50 };

    /// <summary>
    /// Each level has five win and five lose state names; CrazyGolfRemoveMyAnimator plays element 0
    /// of a list.
    /// </summary>
    public string[] Ball_Shot_00_strings_Win = new string[]{ "Ball_Shot_W_00_0", "Ball_Shot_W_00_1", "Ball_Shot_W_00_2",
            "Ball_Shot_W_00_3", "Ball_Shot_W_00_4" };

    public string[] Ball_Shot_01_strings_Win = new string[]{ "Ball_Shot_W_01_0", "Ball_Shot_W_01_1", "Ball_Shot_W_01_2",
            "Ball_Shot_W_01_3", "Ball_Shot_W_01_4" };

    public string[] Ball_Shot_02_strings_Win = new string[]{ "Ball_Shot_W_02_0", "Ball_Shot_W_02_1", "Ball_Shot_W_02_2",
            "Ball_Shot_W_02_3", "Ball_Shot_W_02_4" };

    public string[] Ball_Shot_03_strings_Win = new string[]{ "Ball_Shot_W_03_0", "Ball_Shot_W_03_1", "Ball_Shot_W_03_2",
            "Ball_Shot_W_03_3", "Ball_Shot_W_03_4" };

    public string[] Ball_Shot_04_strings_Win = new string[]{ "Ball_Shot_W_04_0", "Ball_Shot_W_04_1", "Ball_Shot_W_04_2",
            "Ball_Shot_W_04_3", "Ball_Shot_W_04_4" };

    public string[] Ball_Shot_05_strings_Win = new string[]{ "Ball_Shot_W_05_0", "Ball_Shot_W_05_1", "Ball_Shot_W_05_2",
            "Ball_Shot_W_05_3", "Ball_Shot_W_05_4" };

    public string[] Ball_Shot_06_strings_Win = new string[]{ "Ball_Shot_W_06_0", "Ball_Shot_W_06_1", "Ball_Shot_W_06_2",
            "Ball_Shot_W_06_3", "Ball_Shot_W_06_4" };

    public string[] Ball_Shot_07_strings_Win = new string[]{ "Ball_Shot_W_07_0", "Ball_Shot_W_07_1", "Ball_Shot_W_07_2",
            "Ball_Shot_W_07_3", "Ball_Shot_W_07_4" };

    public string[] Ball_Shot_08_strings_Win = new string[]{ "Ball_Shot_W_08_0", "Ball_Shot_W_08_1", "Ball_Shot_W_08_2",
            "Ball_Shot_W_08_3", "Ball_Shot_W_08_4" };

    public string[] Ball_Shot_09_strings_Win = new string[]{ "Ball_Shot_W_09_0", "Ball_Shot_W_09_1", "Ball_Shot_W_09_2",
            "Ball_Shot_W_09_3", "Ball_Shot_W_09_4" };

    public string[] Ball_Shot_00_strings_Lose = new string[]{ "Ball_Shot_L_00_0", "Ball_Shot_L_00_1", "Ball_Shot_L_00_2",
            "Ball_Shot_L_00_3", "Ball_Shot_L_00_4" };

    public string[] Ball_Shot_01_strings_Lose = new string[]{ "Ball_Shot_L_01_0", "Ball_Shot_L_01_1", "Ball_Shot_L_01_2",
            "Ball_Shot_L_01_3", "Ball_Shot_L_01_4" };

    public string[] Ball_Shot_02_strings_Lose = new string[]{ "Ball_Shot_L_02_0", "Ball_Shot_L_02_1", "Ball_Shot_L_02_2",
            "Ball_Shot_L_02_3", "Ball_Shot_L_02_4" };

    public string[] Ball_Shot_03_strings_Lose = new string[]{ "Ball_Shot_L_03_0", "Ball_Shot_L_03_1", "Ball_Shot_L_03_2",
            "Ball_Shot_L_03_3", "Ball_Shot_L_03_4" };

    public string[] Ball_Shot_04_strings_Lose = new string[]{ "Ball_Shot_L_04_0", "Ball_Shot_L_04_1", "Ball_Shot_L_04_2",
            "Ball_Shot_L_04_3", "Ball_Shot_L_04_4" };

    public string[] Ball_Shot_05_strings_Lose = new string[]{ "Ball_Shot_L_05_0", "Ball_Shot_L_05_1", "Ball_Shot_L_05_2",
            "Ball_Shot_L_05_3", "Ball_Shot_L_05_4" };

    public string[] Ball_Shot_06_strings_Lose = new string[]{ "Ball_Shot_L_06_0", "Ball_Shot_L_06_1", "Ball_Shot_L_06_2",
            "Ball_Shot_L_06_3", "Ball_Shot_L_06_4" };

    public string[] Ball_Shot_07_strings_Lose = new string[]{ "Ball_Shot_L_07_0", "Ball_Shot_L_07_1", "Ball_Shot_L_07_2",
            "Ball_Shot_L_07_3", "Ball_Shot_L_07_4" };

    public string[] Ball_Shot_08_strings_Lose = new string[]{ "Ball_Shot_L_08_0", "Ball_Shot_L_08_1", "Ball_Shot_L_08_2",
            "Ball_Shot_L_08_3", "Ball_Shot_L_08_4" };

    public string[] Ball_Shot_09_strings_Lose = new string[]{ "Ball_Shot_L_09_0", "Ball_Shot_L_09_1", "Ball_Shot_L_09_2",
            "Ball_Shot_L_09_3", "Ball_Shot_L_09_4" };

    /// <summary>
    /// Keys 0 to 9 map to the matching win list, e.g. key 2 gives Ball_Shot_02_strings_Win.
    /// </summary>
    public Dictionary<int, string[]> DicWin = new Dictionary<int, string[]>();

    /// <summary>
    /// Same layout as DicWin, for the lose lists.
    /// </summary>
    public Dictionary<int, string[]> DicLose = new Dictionary<int, string[]>();

    private NavMeshAgent agent;

    // Start is called before the first frame update
    void Start()
    {
        // Dictionary.Add throws on a key already present, so these fills rely on Start running
        // once per instance.
        DicWin.Add(0, Ball_Shot_00_strings_Win);
        DicWin.Add(1, Ball_Shot_01_strings_Win);
        DicWin.Add(2, Ball_Shot_02_strings_Win);
        DicWin.Add(3, Ball_Shot_03_strings_Win);
        DicWin.Add(4, Ball_Shot_04_strings_Win);
        DicWin.Add(5, Ball_Shot_05_strings_Win);
        DicWin.Add(6, Ball_Shot_06_strings_Win);
        DicWin.Add(7, Ball_Shot_07_strings_Win);
        DicWin.Add(8, Ball_Shot_08_strings_Win);
        DicWin.Add(9, Ball_Shot_09_strings_Win);

        DicLose.Add(0, Ball_Shot_00_strings_Lose);
        DicLose.Add(1, Ball_Shot_01_strings_Lose);
        DicLose.Add(2, Ball_Shot_02_strings_Lose);
        DicLose.Add(3, Ball_Shot_03_strings_Lose);
        DicLose.Add(4, Ball_Shot_04_strings_Lose);
        DicLose.Add(5, Ball_Shot_05_strings_Lose);
        DicLose.Add(6, Ball_Shot_06_strings_Lose);
        DicLose.Add(7, Ball_Shot_07_strings_Lose);
        DicLose.Add(8, Ball_Shot_08_strings_Lose);
        DicLose.Add(9, Ball_Shot_09_strings_Lose);

        // The ball must carry a NavMeshAgent; without one, agent is null and EnableNaviGation
        // throws.
        agent = Golf_Ball.GetComponent<NavMeshAgent>(); 
    }


    public void EnableNaviGation()
    {
        // Setting the destination makes the agent plan a path and move the ball across the NavMesh
        // to the current level's hole.
        agent.destination = Goal_Hole[CrazyGolfGameSceneScript.MyGamevars.Indexing].position;
        print("EnableNaviGation");
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
