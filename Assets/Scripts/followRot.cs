using System;
using UnityEngine;

[Serializable]
public class followRot : MonoBehaviour
{
    // The target transform which should be followed.  
    public GameObject target;
    public GameObject piv;
    public float smooth;


    public virtual void  Start()
    {
    }

    // Late Update is called once per frame after all update functions have been called
    public virtual void  LateUpdate()
    {
        // Blend factor grows with frame time plus a fixed 0.0125, times smooth; at 60 fps and
        // smooth 10 that is about 0.29 per frame, and values of 1 or more snap straight to the
        // target.
        this.transform.rotation = Quaternion.Lerp(this.transform.rotation, target.transform.rotation, (Time.deltaTime + 0.0125f) * smooth);
        // Position is copied exactly each frame, so only rotation is smoothed.
        this.transform.position = piv.transform.position;

    }

    public virtual void  Main()
    {
    }

}
