/*
 * Plays the soccer shot that follows an answer using two Timeline directors, one for wins and one
 * for losses. Each outcome starts its director at a cut offset picked by the current animation
 * number and binds the selected player to the track whose stream name matches. It then waits out
 * the clip length, stops the director, brings in the continue button, calls Check and returns the
 * player to Idle. FadeOutPanels moves the player back to the shot spawn point, then unbinds and
 * stops both directors.
 */
using System.Collections;
using System.Collections.Generic;
using LanveRio.EduGames;
using UnityEngine;
using UnityEngine.Playables;

public class SoccerGamePlayManager : GamePlayManager
{

    [SerializeField]
    private PlayableDirector playableDirectorsWin;

    [SerializeField]
    private PlayableDirector playableDirectorsLose;


    /// <summary>
    /// Track names are looked up by animation number. Every entry is the same, so any number from 0
    /// to 4 matches the same stream name.
    /// </summary>
    private string[] WinArrayString = new string[]
                {"Shot_Win_", "Shot_Win_", "Shot_Win_", "Shot_Win_", "Shot_Win_" };

    private string[] LoseArrayString = new string[]
                {"Shot_Lose_", "Shot_Lose_", "Shot_Lose_", "Shot_Lose_", "Shot_Lose_" };

    [SerializeField]
    private GameObject SpawnPosition_Shoot;
    
    [SerializeField]
    private int[] MyWinCut;    
    
    [SerializeField]
    private int[] MyLoseCut;

    /// <summary>
    /// This method is a IEnumerator and WinCoroutine gets inherited and overrided and we can set whatever behavior we want to have. 
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator WinCoroutine()
    {
        // Starts the timeline at this offset in seconds, so a cut of 3 skips the first three
        // seconds.
        playableDirectorsWin.time = MyWinCut[CurrentPlayingAnimationNumber];

        foreach (var binding in playableDirectorsWin.playableAsset.outputs)
        {
            if (binding.streamName == WinArrayString[CurrentPlayingAnimationNumber])
            {
                playableDirectorsWin.SetGenericBinding(binding.sourceObject, mainManager.GamePlayPlayers[mainManager.Save.playerSelected]);
                // Binding and Play run for every output with a matching stream name.
                playableDirectorsWin.Play();
            }
        }
        yield return new WaitForSeconds(7f);
        // After 7 seconds the player is snapped to the spawn point, and then the rest of the clip
        // length is waited out. For example, a length of 10 gives 7 plus 3 seconds.
        SetPlayerRotationTowardsCollectable();
        yield return new WaitForSeconds(MyClipCorrect[CurrentPlayingAnimationNumber] - 7f);
        playableDirectorsWin.Stop();
        continueButton.GetComponent<Animator>().Play("ContinueCome");
        Check();
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Idle");
    }

    protected override IEnumerator LoseCoroutine()
    {
        playableDirectorsLose.time = MyLoseCut[CurrentPlayingAnimationNumber];

        foreach (var binding in playableDirectorsLose.playableAsset.outputs)
        {
            if (binding.streamName == LoseArrayString[CurrentPlayingAnimationNumber])
            {
                playableDirectorsLose.SetGenericBinding(binding.sourceObject, mainManager.GamePlayPlayers[mainManager.Save.playerSelected]);
                playableDirectorsLose.Play();
            }
        }
        yield return new WaitForSeconds(MyClipWrong[CurrentPlayingAnimationNumber]);
        playableDirectorsLose.Stop();
        continueButton.GetComponent<Animator>().Play("ContinueCome");
        Check();
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].GetComponent<Animator>().Play("Idle");
    }

    private void ClearTimeLineTracksWin()
    {
        foreach (var binding in playableDirectorsWin.playableAsset.outputs)
        {
            if(binding.streamName == WinArrayString[CurrentPlayingAnimationNumber])
            {
                playableDirectorsWin.SetGenericBinding(binding.sourceObject, null);
            }
        }
    }

    private void ClearTimeLineTracksLose()
    {
        foreach (var binding in playableDirectorsLose.playableAsset.outputs)
        {
            if (binding.streamName == LoseArrayString[CurrentPlayingAnimationNumber])
            {
                playableDirectorsLose.SetGenericBinding(binding.sourceObject, null);
            }
        }
    }
    
    protected override IEnumerator FadeOutPanels()
    {

        StartCoroutine(base.FadeOutPanels());
        Time.timeScale = 1;
        yield return new WaitForSeconds(1f);
        SetPlayerRotationTowardsCollectable();
        
        ClearTimeLineTracksLose();
        ClearTimeLineTracksWin();
        playableDirectorsWin.Stop();
        playableDirectorsLose.Stop();
    }

    /// <summary>
    /// Places the selected player exactly at the spawn marker, matching both its rotation and its
    /// position.
    /// </summary>
    private void SetPlayerRotationTowardsCollectable()
    {
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].transform.rotation = SpawnPosition_Shoot.transform.rotation;
        mainManager.GamePlayPlayers[mainManager.Save.playerSelected].transform.position = SpawnPosition_Shoot.transform.position;
    }
}
