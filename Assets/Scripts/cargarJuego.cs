/*
 * Waits two seconds, starts loading the Mapa scene in the background with activation held back,
 * stretches BarraCarga along x as loading proceeds, then lets the scene switch half a second after
 * progress reaches 0.9.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class cargarJuego : MonoBehaviour
{
    private AsyncOperation async;
    public Transform BarraCarga;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
        async = Application.LoadLevelAsync("Mapa");
        async.allowSceneActivation = false;
        yield break;
    }

    public virtual void Update()
    {
        if (async == null)
            return;
        Debug.Log(async.progress);
        // Progress 0.45 gives an x scale of 4.95; the bar tops out near 9.9 because a load with
        // activation held back stops reporting at 0.9.
        var Carga = Mathf.Lerp(0, 11, async.progress);
        var scal = BarraCarga.transform.localScale;
        scal.x = Carga;
        BarraCarga.transform.localScale = scal;
        if (async.progress >= 0.9f)
            StartCoroutine(Iniciar());
    }

    public virtual IEnumerator Iniciar()
    {
        yield return new WaitForSeconds(0.5f);
        async.allowSceneActivation = true;
        yield break;
    }

    public virtual void Main()
    {
    }
}
