/*
 * Keeps the base tracking behavior and only logs a message when the target is found or lost.
 */
using UnityEngine;

public class OnTrackFGame : DefaultTrackableEventHandler
{
    // Update is called once per frame
    void Update()
    {

    }

    protected override void OnTrackingFound()
    {
        base.OnTrackingFound();
        print("start instantiate");
       
       
    }

    protected override void OnTrackingLost()
    {
        base.OnTrackingLost();
        print("clears");
      
    }

   
}
