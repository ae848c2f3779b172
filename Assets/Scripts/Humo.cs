/*
 * Sells a limited number of uses of a coloured smoke effect and lets the player tint it with a
 * slider. HUMO holds the remaining uses: Start creates it at 0, and Comprar sets it to 3.
 * FixedUpdate shows the buy or equipped state from HUMO and recolours the particles each step.
 * UpdateColor saves the current colour for other code to read.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Humo : MonoBehaviour
{

	public ParticleSystem part1;

	public Color col;

	public int costo = 2300;

	public GameObject equipado;

	public GameObject comprar;

	public Slider slid;

	public int estado;

	public Text USOS;

	public GameObject pub;

	public virtual void Start()
	{
		if (PlayerPrefs.HasKey("HUMO"))
		{
			return;
		}
		PlayerPrefs.SetInt("HUMO", 0);
	}

	public virtual void FixedUpdate()
	{
		USOS.text = "Usos restantes : " + PlayerPrefs.GetInt("HUMO");
		estado = PlayerPrefs.GetInt("HUMO");
		if (estado == 0)
		{
			slid.gameObject.SetActive(false);
			comprar.SetActive(true);
			equipado.SetActive(false);
			part1.gameObject.SetActive(false);
		}
		else
		{
			comprar.SetActive(false);
			equipado.SetActive(true);
			part1.gameObject.SetActive(true);
		}
		// The slider is split into bands of 100, each blending two colours: 250 gives Lerp(blue,
		// yellow, 0.5). Color.Lerp clamps t, so 600 and above stay yellow.
		if (slid.value >= 100f && slid.value < 200f)
		{
			col = Color.Lerp(Color.green, Color.blue, (slid.value - 100f) / 100f);
		}
		else if (slid.value >= 200f && slid.value < 300f)
		{
			col = Color.Lerp(Color.blue, Color.yellow, (slid.value - 200f) / 100f);
		}
		else if (slid.value >= 300f && slid.value < 400f)
		{
			col = Color.Lerp(Color.yellow, Color.green, (slid.value - 300f) / 100f);
		}
		else if (slid.value >= 400f && slid.value < 500f)
		{
			col = Color.Lerp(Color.green, Color.red, (slid.value - 400f) / 100f);
		}
		else if (slid.value >= 500f)
		{
			col = Color.Lerp(Color.red, Color.yellow, (slid.value - 500f) / 100f);
		}
		else
		{
			col = Color.Lerp(Color.red, Color.green, slid.value / 100f);
		}
		part1.GetComponent<ParticleSystem>().startColor = col;
	}

	public virtual void Comprar()
	{
		int dinero = PlayerPrefs.GetInt("DINERO");
		if (dinero >= costo)
		{
			dinero -= costo;
			PlayerPrefs.SetInt("DINERO", dinero);
			PlayerPrefs.SetInt("HUMO", 3);
			slid.gameObject.SetActive(true);
		}
	}

	public virtual void UpdateColor()
	{
		// Channels are stored as ints from 0 to 100, so r = 0.456 becomes 45.
		PlayerPrefs.SetInt("ColorR", (int)(col.r * 100f));
		PlayerPrefs.SetInt("ColorG", (int)(col.g * 100f));
		PlayerPrefs.SetInt("ColorB", (int)(col.b * 100f));
	}

}
