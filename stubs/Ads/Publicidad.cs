// A stand-in for the ad service that sits on the game's PUB objects: no ad network can be reached,
// so each request prints a line saying an ad was shown.
using UnityEngine;

public class Publicidad : MonoBehaviour
{
	public void CallAdVideo()
	{
		Engine.Out.WriteLine("ad: video shown");
	}

	public void Activar()
	{
		Engine.Out.WriteLine("ad: rewarded video shown");
	}
}
