/*
 * Plays the tennis game's sound effects through one shared AudioSource. Each public method puts
 * its own clip on that source and starts it, so any call cuts off whatever clip was still playing.
 * Other scripts reach the component through the static MyVars field, which Update refreshes every
 * frame.
 */
using UnityEngine;
using LanveRio.EduGames;
using UnityEngine.SceneManagement;

public class AudioManagerTennis : MonoBehaviour
{
    /// <summary>
    /// Static handle that other scripts use to call the play methods. It stays null until this
    /// component's first Update has run, and if several instances exist it points to whichever one
    /// updated last.
    /// </summary>
    public static AudioManagerTennis MyVars;
    
    /// <summary>
    /// Every method plays through this single source, so only one of these clips can sound at a
    /// time.
    /// </summary>
    public AudioSource Audio_Enviroment; 

   
    
    /// <summary>
    /// The clips are assigned in the inspector, and each one is played only by the method named
    /// after it.
    /// </summary>
    public AudioClip Arm_Serve_Win;
    public AudioClip Arm_Serve_Lose;
    public AudioClip Arm_Serve_Win4;
    public AudioClip Player_Hit;
    public AudioClip Robot_Hit;
    public AudioClip Table_Hit;
    public AudioClip Robot_Idl;
    public AudioClip Net;
    public AudioClip Bounce_Lose3;
    public AudioClip Bounce_Lose4;
    public AudioClip Bounce_Win5;
    public AudioClip Lossing2;
    public AudioClip SlowMo_Hit;
    public AudioClip SlowMo;
    public AudioClip Celebration_SFX;
    public AudioClip Lose_SFX;

    void Update()
    {
        MyVars = this;
    }
    
    /// <summary>
    /// The clip is swapped before playing because calling Play alone would restart whichever clip
    /// was assigned last.
    /// </summary>
    public void Arm_Serve_Win_Play()
    {
        Audio_Enviroment.clip = Arm_Serve_Win;
        Audio_Enviroment.Play();
    }

    public void Arm_Serve_Lose_Play()
    {
        Audio_Enviroment.clip = Arm_Serve_Lose;
        Audio_Enviroment.Play();
    }

    public void Arm_Serve_Win4_Play()
    {
        Audio_Enviroment.clip = Arm_Serve_Win4;
        Audio_Enviroment.Play();
    }

    public void Player_Hit_Play()
    {
        Audio_Enviroment.clip = Player_Hit;
        Audio_Enviroment.Play();
    }
    public void Robot_Hit_Play()
    {
        Audio_Enviroment.clip = Robot_Hit;
        Audio_Enviroment.Play();
    }
    public void Table_Hit_Play()
    {
        Audio_Enviroment.clip = Table_Hit;
        Audio_Enviroment.Play();
    }
    public void Robot_Idl_Play()
    {
        Audio_Enviroment.clip = Robot_Idl;
        Audio_Enviroment.Play();
    }
    public void Net_Play()
    {
        Audio_Enviroment.clip = Net;
        Audio_Enviroment.Play();
    }

    public void Bounce_Lose3_Play()
    {
        Audio_Enviroment.clip = Bounce_Lose3;
        Audio_Enviroment.Play();
    }
    public void Bounce_Lose4_Play()
    {
        Audio_Enviroment.clip = Bounce_Lose4;
        Audio_Enviroment.Play();
    }
    public void Bounce_Win5_Play()
    {
        Audio_Enviroment.clip = Bounce_Win5;
        Audio_Enviroment.Play();
    }
    public void Lossing2_Play()
    {
        Audio_Enviroment.clip = Lossing2;
        Audio_Enviroment.Play();
    }

    public void SlowMo_Hit_Play()
    {
        Audio_Enviroment.clip = SlowMo_Hit;
        Audio_Enviroment.Play();
    }

    public void SlowMo_Play()
    {
        Audio_Enviroment.clip = SlowMo;
        Audio_Enviroment.Play();
    }

    public void Celebration_SFX_Play()
    {
        Audio_Enviroment.clip = Celebration_SFX;
        Audio_Enviroment.Play();
    }

    public void Lose_SFX_Play()
    {
        Audio_Enviroment.clip = Lose_SFX;
        Audio_Enviroment.Play();
    }

}
