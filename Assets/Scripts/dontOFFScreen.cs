using System;
using UnityEngine;

[Serializable]
public class dontOFFScreen : MonoBehaviour
{
    public virtual void  Start()
    {
        // Keeps the device display from dimming or sleeping while this object has started.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Update is called once per frame
    public virtual void  Update()
    {
    }

    public virtual void  Main()
    {
    }

}
