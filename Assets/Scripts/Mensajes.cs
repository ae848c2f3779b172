/*
 * Shows one randomly picked message in MensajeText in the saved language. Start sets Mostrar when
 * IDIOMA is unset (treated as 0), 0 or 1. The next Update picks a message and clears the flag, so
 * setting Mostrar again shows another.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Mensajes : MonoBehaviour
{
    public String[] MensajesIngles;
    public String[] MensajesSpanish;
    public int Idioma;
    public int Mensaje;
    public Text MensajeText;
    public bool Mostrar;

    public virtual void  Start()
    {
        if (PlayerPrefs.HasKey("IDIOMA"))
        {
            Idioma = PlayerPrefs.GetInt("IDIOMA");
            if (Idioma == 0)
                Mostrar = true;
            else if (Idioma == 1)
                Mostrar = true;
        }
        else
        {
            Idioma = 0;
            Mostrar = true;
        }
    }

    public virtual void  Update()
    {
        if (Mostrar)
        {
            Mostrar = false;
            // The integer Range excludes its upper bound, so Mensaje is a valid index;
            // MensajesIngles must be at least as long.
            Mensaje = UnityEngine.Random.Range(0, MensajesSpanish.Length);
            for (int i = 0; i < MensajesSpanish.Length; i++)
                if (i == Mensaje && Idioma == 1)
                    MensajeText.text = MensajesIngles[i];
                else
                    if (i == Mensaje && Idioma == 0)
                        MensajeText.text = MensajesSpanish[i];
        }

    }

    public virtual void  Main()
    {
    }

}
