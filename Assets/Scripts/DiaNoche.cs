/*
 * Switches the scene between a day look and a night look based on the saved NOCHE value. Comprar,
 * Video and Cambiar write that value, and Update reads it back every frame. A value of 1 or more
 * means night: the night image and equip object, the night skybox, black fog, zero sun intensity
 * and white labels. A value of 0 or a missing key gives the day setup. Money is kept in DINERO,
 * which the other shop scripts also use.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DiaNoche : MonoBehaviour
{

	public Light sol;

	public int costo = 25000;

	public GameObject equip;

	public GameObject comprar;

	public Text estado;

	public int dia;

	public GameObject IMGD;

	public GameObject IMGN;

	public Material skyD;

	public Material skyN;

	public Color color1;

	public Color color2;

	public Color colorD;

	public Color colorN;

	public Color colorNV;

	public ParticleSystem part;

	public GameObject lint;

	public GameObject PUB;

	public Text l1;

	public Text l2;

	public Text l3;

	public Text l4;

	public Text l5;

	public Text l6;

	public Text l7;

	/// <summary>
	/// Applies the night-vision ambient colour once at start if night is already owned. Update
	/// never sets ambient light in its night branch, so this colour stays until LIGHT or INI
	/// changes it.
	/// </summary>
	public virtual void Start()
	{
		if (PlayerPrefs.HasKey("NOCHE"))
		{
			dia = PlayerPrefs.GetInt("NOCHE");
			estado.text = "Actual : Noche " + dia;
			if (dia >= 1)
			{
				RenderSettings.ambientLight = colorNV;
			}
		}
	}

	public virtual void Update()
	{
		if (PlayerPrefs.HasKey("NOCHE"))
		{
			dia = PlayerPrefs.GetInt("NOCHE");
			estado.text = "Actual : Noche " + dia;
			if (dia >= 1)
			{
				IMGN.SetActive(true);
				IMGD.SetActive(false);
				equip.SetActive(true);
				comprar.SetActive(false);
				sol.intensity = 0f;
				RenderSettings.fogColor = Color.black;
				RenderSettings.skybox = skyN;
				part.startColor = color2;
				lint.SetActive(true);
				l1.color = Color.white;
				l2.color = Color.white;
				l3.color = Color.white;
				l4.color = Color.white;
				l5.color = Color.white;
				l6.color = Color.white;
				l7.color = Color.white;
			}
			else
			{
				IMGD.SetActive(true);
				IMGN.SetActive(false);
				equip.SetActive(false);
				comprar.SetActive(true);
				sol.intensity = 0.5f;
				RenderSettings.fogColor = Color.white;
				// Day mode resets ambient light every frame, so a colour chosen through LIGHT or
				// INI only lasts while night is active.
				RenderSettings.ambientLight = colorD;
				RenderSettings.skybox = skyD;
				part.startColor = color1;
				lint.SetActive(false);
				l1.color = Color.black;
				l2.color = Color.black;
				l3.color = Color.black;
				l4.color = Color.black;
				l5.color = Color.black;
				l6.color = Color.black;
				l7.color = Color.black;
			}
		}
		else
		{
			equip.SetActive(false);
			comprar.SetActive(true);
			IMGD.SetActive(true);
			IMGN.SetActive(false);
			RenderSettings.fogColor = Color.white;
			RenderSettings.skybox = skyD;
			sol.intensity = 0.5f;
			RenderSettings.ambientLight = colorD;
			part.startColor = color1;
			lint.SetActive(false);
		}
	}

	public virtual void Comprar()
	{
		int dinero = PlayerPrefs.GetInt("DINERO");
		if (dinero >= costo)
		{
			dinero -= costo;
			PlayerPrefs.SetInt("DINERO", dinero);
			// Sets NOCHE to 7 only after charging costo, which is 25000 by default; with 20000
			// money nothing changes.
			PlayerPrefs.SetInt("NOCHE", 7);
		}
	}

	public virtual void Cambiar()
	{
		PlayerPrefs.SetInt("NOCHE", 0);
	}

	public virtual void LIGHT()
	{
		if (PlayerPrefs.HasKey("NOCHE"))
		{
			if (dia >= 1)
			{
				RenderSettings.ambientLight = colorNV;
			}
		}
	}

	public virtual void INI()
	{
		if (PlayerPrefs.HasKey("NOCHE"))
		{
			if (dia >= 1)
			{
				RenderSettings.ambientLight = colorN;
			}
		}
	}

	public virtual void Video()
	{
		PUB.BroadcastMessage("Activar");
		PlayerPrefs.SetInt("NOCHE", 1);
	}

	public virtual void AddMoney()
	{
		int dinero = PlayerPrefs.GetInt("DINERO");
		dinero += 50;
		PlayerPrefs.SetInt("DINERO", dinero);
	}

}
