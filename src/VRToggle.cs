/*
 * Switches XR to the cardboard device; the private ToggleVR switches between cardboard and None.
 * LoadDevice waits one frame after the load request before enabling XR, since the device is loaded
 * at the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR;

public class VRToggle : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeToVr()
    {
        StartCoroutine(LoadDevice("cardboard"));
    }
    void ToggleVR()
    {
        if (XRSettings.loadedDeviceName == "cardboard")
        {
            StartCoroutine(LoadDevice("None"));
        }
        else
        {
            StartCoroutine(LoadDevice("cardboard"));
        }
    }

    IEnumerator LoadDevice(string newDevice)
    {
        XRSettings.LoadDeviceByName(newDevice);
        yield return null;
        XRSettings.enabled = true;
    }



}
