/*
 * After a two-second pause, loads the Menú scene in the background without activating it, scales
 * BarraCarga on x to show progress, and activates the scene 0.5 seconds after progress hits 0.9.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class cargarMenu : MonoBehaviour
{
    private AsyncOperation async;
    public Transform BarraCarga;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
        async = Application.LoadLevelAsync("Menú");
        async.allowSceneActivation = false;
        yield break;
    }

    public virtual void Update()
    {
        if (async == null)
            return;
        Debug.Log(async.progress);
        // Lerp maps progress 0 to 1 onto a width of 0 to 11, so 0.2 gives 2.2; held-back loading
        // stops at 0.9, so the bar reaches about 9.9.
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
