/*
 * Drives the menu camera and the settings. Buttons pick a target transform, and FixedUpdate eases
 * this object toward it. config saves the slider values, and GraphicsSelected picks a quality
 * level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MENU : MonoBehaviour
{

	public Transform posMAPA;

	public Transform posIni;

	public Transform POS;

	public Slider valuetree3d;

	public Slider valuetree2d;

	public Slider valuecam;

	public Text AB3D;

	public Text AB2D;

	public Text vision;

	public virtual void Start()
	{
		POS = posIni;
	}

	public virtual void FixedUpdate()
	{
		// Each step covers the fraction Time.deltaTime of the remaining gap, so 0.02 moves 2%
		// closer. The motion slows as it nears POS instead of arriving at a fixed time.
		transform.rotation = Quaternion.Lerp(transform.rotation, POS.transform.rotation, Time.deltaTime);
		transform.position = Vector3.Lerp(transform.position, POS.transform.position, Time.deltaTime);
	}

	public virtual void MAPA()
	{
		POS = posMAPA;
	}

	public virtual void INI()
	{
		POS = posIni;
	}

	public virtual void config()
	{
		PlayerPrefs.SetFloat("treeDistance", valuetree2d.value);
		PlayerPrefs.SetFloat("treeBDistance", valuetree3d.value);
		PlayerPrefs.SetFloat("farClipPlane", valuecam.value);
	}

	public virtual void EXIT()
	{
		Application.Quit();
	}

	public virtual void GraphicsSelected(int valor)
	{
		// Only 0 to 4 change the quality level; any other value is ignored.
		if (valor == 0)
		{
			QualitySettings.SetQualityLevel(0, true);
		}
		else if (valor == 1)
		{
			QualitySettings.SetQualityLevel(1, true);
		}
		else if (valor == 2)
		{
			QualitySettings.SetQualityLevel(2, true);
		}
		else if (valor == 3)
		{
			QualitySettings.SetQualityLevel(3, true);
		}
		else if (valor == 4)
		{
			QualitySettings.SetQualityLevel(4, true);
		}
	}

}
