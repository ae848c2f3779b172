/*
 * Eases this object toward Target every frame, and also toward its rotation when rot is set.
 */
using System;
using UnityEngine;
[Serializable]
public class FollowChar : MonoBehaviour
{
    public Transform Target;
    public bool rot;
    public float delay;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // At 60 fps, delay 1 gives t ≈ 0.033, closing about 3% of the gap per frame; delay 3 or
        // more makes t zero or negative, which Lerp clamps to no movement.
        transform.position = Vector3.Lerp(transform.position, Target.position, Time.deltaTime * (3 - delay));
        if (rot)
            transform.rotation = Quaternion.Lerp(transform.rotation, Target.rotation, Time.deltaTime * (3 - delay));
    }

    public virtual void Main()
    {
    }
}
