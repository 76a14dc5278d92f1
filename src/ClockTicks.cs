/*
 * Turns this object 6 degrees clockwise once per second, stepping like a clock's second hand.
 */
using UnityEngine;

//Rotates Roulette in Chevalier
public class ClockTicks : MonoBehaviour
{
    float timeRemaining = 1;
    float secondsDuration = 1;
    int secondsAmount = 60;

    void Update()
    {
        timeRemaining -= Time.deltaTime;
        if (timeRemaining <= 0)
        {
            if(secondsAmount!=0)
                transform.Rotate(new Vector3(0, 0, -360f/secondsAmount));
            // Resets to the full interval, so any overshoot past zero is dropped.
            timeRemaining = secondsDuration;
        }
    }
}
