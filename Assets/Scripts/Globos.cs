/*
 * Sells balloons as a shop item: Comprar deducts costo from DINERO and creates the GLOBOS key, and
 * FixedUpdate shows equip instead of comprar whenever that key exists, whatever its value.
 */
using UnityEngine;

[System.Serializable]
public class Globos : MonoBehaviour
{

	public int costo = 35000;

	public GameObject equip;

	public GameObject comprar;

	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		if (PlayerPrefs.HasKey("GLOBOS"))
		{
			equip.SetActive(true);
			comprar.SetActive(false);
		}
		else
		{
			equip.SetActive(false);
			comprar.SetActive(true);
		}
	}

	public virtual void Comprar()
	{
		int dinero = PlayerPrefs.GetInt("DINERO");
		if (dinero >= costo)
		{
			dinero -= costo;
			PlayerPrefs.SetInt("DINERO", dinero);
			PlayerPrefs.SetInt("GLOBOS", 1);
		}
	}

}
