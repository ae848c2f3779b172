/*
 * Fills each UI Text in Objetos with the entry at the same index in latino or Ingles, chosen by
 * the saved IDIOMA preference (0 latino, 1 Ingles, Ingles when unset). It then deactivates its own
 * GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Idiomas : MonoBehaviour
{
    public Text[] Objetos;
    public String[] latino;
    public String[] Ingles;
    private int Idioma;
    public bool cargar;

    public virtual void  Start()
    {
        if (PlayerPrefs.HasKey("IDIOMA"))
        {
            Idioma = PlayerPrefs.GetInt("IDIOMA");
            // Any other stored value applies no text and leaves the object active.
            if (Idioma == 0)
                IdiomaLatino();
            else if (Idioma == 1)
                IdiomaIngles();
        }
        else
            IdiomaIngles();

    }

    public virtual void  IdiomaLatino()
    {
        for (int i = 0; i < Objetos.Length; i++)
        {
            // latino and Ingles must be at least as long as Objetos.
            Objetos[i].text = latino[i];
            PlayerPrefs.SetInt("IDIOMA", 0);
        }
        gameObject.SetActive(false);
    }

    public virtual void  IdiomaIngles()
    {
        for (int i = 0; i < Objetos.Length; i++)
        {
            Objetos[i].text = Ingles[i];
            PlayerPrefs.SetInt("IDIOMA", 1);
        }
        gameObject.SetActive(false);
    }

    public virtual void  Main()
    {
    }

}
