/*
 * Opens a fixed web page through Application.OpenURL when Url is called.
 */
using System;
using UnityEngine;

[Serializable]
public class open : MonoBehaviour
{
    public virtual void  Url()
    {
        Application.OpenURL("https://www.facebook.com/MiroliaGames");
    }

    public virtual void  Main()
    {
    }

}
