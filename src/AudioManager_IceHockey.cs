/*
 * Plays the ice hockey game's sound effects and reloads its scene. Each play method puts one
 * inspector-assigned clip on the shared AudioSource and starts it, replacing any clip still
 * playing. Other scripts reach the component through the static MyVars field, which Update
 * refreshes every frame. ReStart reloads the game scene asynchronously inside a coroutine.
 */
using UnityEngine;
using LanveRio.EduGames;
using UnityEngine.SceneManagement;
using System.Collections;

public class AudioManager_IceHockey : MonoBehaviour
{
    /// <summary>
    /// This is null until this component's first Update runs, and later reads get the most recently
    /// updated instance.
    /// </summary>
    public static AudioManager_IceHockey MyVars;

    public AudioSource Audio_Enviroment;



    public AudioClip Celebration;
    public AudioClip LoseSound;
    public AudioClip Win_0;
    public AudioClip Win_1;
    public AudioClip Win_2;
    public AudioClip Win_3;
    public AudioClip Win_4;
    public AudioClip Lose_0;
    public AudioClip Lose_1;
    public AudioClip Lose_2;
    public AudioClip Lose_3;
    public AudioClip Lose_4;
    public AudioClip ScoreSound;

    void Update()
    {
        MyVars = this;
    }


    /// <summary>
    /// Each Win_n and Lose_n method plays only the clip field with the same name and number.
    /// </summary>
    public void Win_0_Play()
    {
        Audio_Enviroment.clip = Win_0;
        Audio_Enviroment.Play();
    }

    public void Win_1_Play()
    {
        Audio_Enviroment.clip = Win_1;
        Audio_Enviroment.Play();
    }

    public void Win_2_Play()
    {
        Audio_Enviroment.clip = Win_2;
        Audio_Enviroment.Play();
    }

    public void Win_3_Play()
    {
        Audio_Enviroment.clip = Win_3;
        Audio_Enviroment.Play();
    }

    public void Win_4_Play()
    {
        Audio_Enviroment.clip = Win_4;
        Audio_Enviroment.Play();
    }

    public void Lose_0_Play()
    {
        Audio_Enviroment.clip = Lose_0;
        Audio_Enviroment.Play();
    }
    public void Lose_1_Play()
    {
        Audio_Enviroment.clip = Lose_1;
        Audio_Enviroment.Play();
    }
    public void Lose_2_Play()
    {
        Audio_Enviroment.clip = Lose_2;
        Audio_Enviroment.Play();
    }
    public void Lose_3_Play()
    {
        Audio_Enviroment.clip = Lose_3;
        Audio_Enviroment.Play();
    }
    public void Lose_4_Play()
    {
        Audio_Enviroment.clip = Lose_4;
        Audio_Enviroment.Play();
    }
    public void Celebration_Play()
    {
        Audio_Enviroment.clip = Celebration;
        Audio_Enviroment.Play();
    }

    public void LoseSound_Play()
    {
        Audio_Enviroment.clip = LoseSound;
        Audio_Enviroment.Play();
    }

    public void ReStart()
    {               
            // The coroutine is looked up by its name as a string, so renaming GoToStart without
            // updating this string stops ReStart from loading the scene.
            StartCoroutine("GoToStart");
    }

    //this method sets our scenes
    //Please make sure that your scenes are added in build settings
    IEnumerator GoToStart()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync("Game_IceHockey");
        // Yielding the AsyncOperation suspends the coroutine until the scene has finished loading.
        yield return operation;
        Debug.Log("Loading complete");
    }
}
