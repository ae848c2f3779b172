/*
 * Snaps this object's position onto target every frame, with no smoothing, leaving its rotation
 * untouched.
 */
using System;
using UnityEngine;
[Serializable]
public class objectFollow : MonoBehaviour
{
    public Transform target;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.position = target.transform.position;
    }

    public virtual void Main()
    {
    }
}
