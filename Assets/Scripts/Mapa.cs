/*
 * Runs the destination map. The player steps through Puntos with Derecha and Izquierda, sees each
 * point's radar position and price, buys it with Comprar and starts a flight with Volar. Ownership
 * is saved per point under its GameObject name, as 1 for owned or 0 for not owned. FixedUpdate
 * recomputes availability, price and counters every step, and Comprar uses the costo that
 * FixedUpdate last set.
 */
using System;
using UnityScript.Lang;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Mapa : MonoBehaviour
{

	public GameObject[] Puntos;

	public GameObject puntoRadar;

	public int punto = 0;

	public GameObject PivotPos;

	public int disponible = 0;

	public GameObject disp;

	public GameObject comprar;

	public Text Precio;

	public int costo = 0;

	public Text globos;

	public Text trajes;

	public Text vuelos;

	public Text[] msn;

	public GameObject luces;

	public GameObject luces1;

	public Text TextScore;

	public Text TextDinero;

	public Text TextDinero1;

	public Text Lugares;

	public virtual void Start()
	{
		Lugares.text = (punto + 1).ToString();
		luces.SetActive(true);
		luces1.SetActive(true);
		// The second point is always marked owned here, so Puntos needs at least two entries.
		PlayerPrefs.SetInt(Puntos[1].gameObject.name, 1);
		int score = 0;
		if (PlayerPrefs.HasKey("SCORE"))
		{
			score = PlayerPrefs.GetInt("SCORE");
			TextScore.text = score.ToString();
		}
		else
		{
			PlayerPrefs.SetInt("SCORE", 0);
		}
		int dinero = 0;
		if (PlayerPrefs.HasKey("DINERO"))
		{
			dinero = PlayerPrefs.GetInt("DINERO");
			TextDinero.text = dinero.ToString();
			TextDinero1.text = dinero.ToString();
		}
		else
		{
			PlayerPrefs.SetInt("DINERO", 0);
		}
	}

	public virtual void FixedUpdate()
	{
		// GetInt returns 0 for a missing key, so a point never visited counts as not owned.
		disponible = PlayerPrefs.GetInt(Puntos[punto].gameObject.name);
		if (PlayerPrefs.HasKey("GLOBOSNUM"))
		{
			globos.text = "Globos : " + PlayerPrefs.GetInt("GLOBOSNUM");
		}
		if (PlayerPrefs.HasKey("trajes"))
		{
			trajes.text = "Trajes : " + PlayerPrefs.GetInt("trajes");
		}
		if (PlayerPrefs.HasKey("vuelos"))
		{
			vuelos.text = "Vuelos : " + PlayerPrefs.GetInt("vuelos");
		}
		// World x and z are scaled onto a 100-unit radar centred on 0: x = 10000 gives
		// 10000/20000*100-50 = 0, and x = 0 gives -50.
		float radarX = Puntos[punto].transform.position.x / 20000 * 100 - 50;
		Vector3 temp = puntoRadar.transform.localPosition;
		temp.x = radarX;
		puntoRadar.transform.localPosition = temp;
		float radarY = Puntos[punto].transform.position.z / 20000 * 100 - 50;
		Vector3 temp2 = puntoRadar.transform.localPosition;
		temp2.y = radarY;
		puntoRadar.transform.localPosition = temp2;
		if (disponible == 1)
		{
			disp.SetActive(true);
			comprar.SetActive(false);
		}
		else if (disponible == 0)
		{
			disp.SetActive(false);
			comprar.SetActive(true);
			// The price is read from the point's y position, so moving a point vertically changes
			// its cost.
			Precio.text = "$ " + UnityBuiltins.parseInt(Puntos[punto].transform.position.y);
			costo = UnityBuiltins.parseInt(Puntos[punto].transform.position.y);
		}
	}

	public virtual void Derecha()
	{
		// The index wraps from the last point back to 0; Izquierda wraps the other way.
		if (punto >= Puntos.Length - 1)
		{
			punto = 0;
		}
		else
		{
			punto++;
		}
		if (PlayerPrefs.HasKey(Puntos[punto].gameObject.name))
		{
			disponible = PlayerPrefs.GetInt(Puntos[punto].gameObject.name);
		}
		else
		{
			// Creates the key at 0 so the point is listed as not owned.
			PlayerPrefs.SetInt(Puntos[punto].gameObject.name, 0);
		}
		Lugares.text = (punto + 1).ToString();
	}

	public virtual void Izquierda()
	{
		if (punto <= 0)
		{
			punto = Puntos.Length - 1;
		}
		else
		{
			punto--;
		}
		if (PlayerPrefs.HasKey(Puntos[punto].gameObject.name))
		{
			disponible = PlayerPrefs.GetInt(Puntos[punto].gameObject.name);
		}
		else
		{
			PlayerPrefs.SetInt(Puntos[punto].gameObject.name, 0);
		}
		Lugares.text = (punto + 1).ToString();
	}

	public virtual void Comprar()
	{
		int dinero = PlayerPrefs.GetInt("DINERO");
		if (dinero >= costo)
		{
			dinero -= costo;
			PlayerPrefs.SetInt("DINERO", dinero);
			PlayerPrefs.SetInt(Puntos[punto].gameObject.name, 1);
			disponible = PlayerPrefs.GetInt(Puntos[punto].gameObject.name);
		}
	}

	public virtual void Volar()
	{
		// The chosen point's name and index are saved before the CargaMenu scene loads; MAPA later
		// restores punto from PUNTO.
		PlayerPrefs.SetString("PlaceToFly", Puntos[punto].gameObject.name);
		PlayerPrefs.SetInt("PUNTO", punto);
		Application.LoadLevel("CargaMenu");
	}

	public virtual void MAPA()
	{
		punto = PlayerPrefs.GetInt("PUNTO");
	}

	public virtual void UpdateDinero()
	{
		// Refreshes both money labels, or creates DINERO at 0 without changing the labels.
		if (PlayerPrefs.HasKey("DINERO"))
		{
			int dinero = PlayerPrefs.GetInt("DINERO");
			TextDinero.text = dinero.ToString();
			TextDinero1.text = dinero.ToString();
		}
		else
		{
			PlayerPrefs.SetInt("DINERO", 0);
		}
	}

}
