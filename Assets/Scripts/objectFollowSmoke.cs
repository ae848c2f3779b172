/*
 * Copies target's position and rotation onto this object every frame, so it stays locked to target
 * with no lag.
 */
using System;
using UnityEngine;
[Serializable]
public class objectFollowSmoke : MonoBehaviour
{
    public Transform target;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.position = target.transform.position;
        transform.rotation = target.transform.rotation;
    }

    public virtual void Main()
    {
    }
}
