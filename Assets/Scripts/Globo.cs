/*
 * Counts a collected balloon: on the first trigger contact with a collider tagged ColliderGlobo,
 * it adds one to the saved GLOBOSNUM total and plays AudioP through the attached AudioSource.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Globo : MonoBehaviour
{

	public bool puede = true;

	public AudioClip AudioP;

	public virtual void Start()
	{
	}

	public virtual void OnTriggerEnter(Collider col)
	{
		if (puede && col.gameObject.CompareTag("ColliderGlobo"))
		{
			// puede is cleared so that each balloon is counted once.
			puede = false;
			int globos = PlayerPrefs.GetInt("GLOBOSNUM");
			PlayerPrefs.SetInt("GLOBOSNUM", globos + 1);
			GetComponent<AudioSource>().clip = AudioP;
			GetComponent<AudioSource>().Play();
		}
	}

	public virtual void OnTriggerExit()
	{
	}

}
