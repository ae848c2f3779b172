/*
 * Each frame, after Update, moves this rig onto the target's position and rotation, then sets the
 * camara transform's local z to distance and local y to altura, and aims it at the target.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CameraControl : MonoBehaviour
{
    public float distance;
    public float altura;
    public Transform camara;
    public Camera cam;
    public Transform target;
    public int smooth;
    public float SmoothRotate;

    public virtual void Start()
    {

    }

    public virtual void LateUpdate()
    {
        transform.LookAt(target);
        transform.position = target.transform.position;
        transform.rotation = target.transform.rotation;
        // localPosition returns a Vector3 copy, so each component edit must be assigned back; x
        // keeps its previous value.
        Vector3 localPosition1 = camara.localPosition;
        localPosition1.z = this.distance;
        camara.localPosition = localPosition1;
        Vector3 localPosition2 = camara.localPosition;
        localPosition2.y = this.altura;
        camara.localPosition = localPosition2;
        camara.LookAt(target);
    }

    public virtual void Main()
    {

    }
}
