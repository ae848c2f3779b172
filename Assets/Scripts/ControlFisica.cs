/*
 * Flies a character through a level by moving its transform directly, scores how close it passes
 * to geometry, and saves the results when it lands. Update reads device tilt into inclinacion,
 * valorRotar and SideSpeed and casts rays that build up ProximidadValor, while FixedUpdate uses
 * those values to move, pitch and roll the body and the camera and refreshes every HUD text.
 * Tricks run through GirarCombo, which calls ConteoCombo to open a four-second window; Update then
 * starts contar once per second until the window closes and pays out. A collision before the
 * parachute opens runs ReloadLevel, which waits for IniciarJuego to clear Golpeo. A collision
 * after opening runs GuardarDatos once, which adds the run to PlayerPrefs totals.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class ControlFisica : MonoBehaviour
{
	
	
	/// <summary>
	/// Units subtracted from y on each physics step. It eases toward FallSpeedCombo during a trick
	/// and back toward FallSpeed1 otherwise.
	/// </summary>
	public float FallSpeed;
	/// <summary>
	/// Copy of the inspector FallSpeed taken in Start, used as the resting target of that easing.
	/// </summary>
	public float FallSpeed1;
	public float FrontSpeed;
	public float FrontSpeed1;
	public float SideSpeed;
	public float inclinacion;
	/// <summary>
	/// Scales SideSpeed into the roll target of ChildRotate, so a SideSpeed of 1 with a value of 20
	/// aims the roll at 20 degrees.
	/// </summary>
	public int IncrementoRotarChild;
	public float FrontSpeedPChute;
	public float FallSpeedPChute;
	/// <summary>
	/// Set in Start to 2.5 times FallSpeed, so 0.2 becomes 0.5.
	/// </summary>
	public float FallSpeedCombo;
	
	public Transform raycastObject;
	public Transform raycastObject1;
	public Transform ChildRotate;
	public Animator ContollerAnim;
	
	
	public bool GiroDerecha;
	public bool GiroIzquierda;
	public bool BackFlip;
	public bool FrontFlip;
	public bool Fall;
	public bool Parachute;
	public float WaitTime;
	public bool Playing;
	public int IncrementoInclinacion;
	
	public Transform CameraControl;
	public GameObject ParacaidasGO;
	/// <summary>
	/// Once set, Update stops proximity scoring, GirarCombo ignores new tricks, FixedUpdate forces
	/// the parachute speeds, and a collision saves data instead of restarting.
	/// </summary>
	public bool Opened;
	public Transform pivotePersonaje;
	
	public string posicionInicial;
	public GameObject[] posicionLugares;
	public GameObject Player;
	public GameObject ContieneCamara;

	public int RayDistance;
	public GameObject Proximidad;
	public GameObject Distancia;
	public Transform PposIni;
	public Transform PposFinal;
	public Transform DposIni;
	public Transform DposFinal;
	public int velocidadContadores;
	public Text ValorProximidad;
	public Text ValorProximidad1;
	/// <summary>
	/// Starts at 1 and rises by 2 on each frame a proximity ray hits. It is banked into
	/// ProximidadTotal and Dinero when no ray hits or the parachute opens.
	/// </summary>
	int ProximidadValor;
	int ProximidadTotal;
	int PuntosCombos;
	public Text ValorDinero;
	public Text ValorDinero1;
	public int Dinero;
	public Text ValorScore;
	public Text ValorScore1;
	public Text ValorAltitud;
	public Text ValorAltitud1;
	public int Altitud;
	public Rigidbody ObjectoRigidbody;
	public Text ValorVelocidad;
	public Text ValorVelocidad1;
	public float fixedVelocity;
	/// <summary>
	/// Whole units per second, measured in FixedUpdate from the last step's displacement.
	/// </summary>
	public int velocity;
	public Vector3 previusPosition;
	public Transform CamPosFinal;
	/// <summary>
	/// While set, FixedUpdate stops moving the body. It is cleared only by IniciarJuego.
	/// </summary>
	public bool Golpeo;
	/// <summary>
	/// Set after the first landing collision so GuardarDatos runs only once.
	/// </summary>
	bool DatosGuardados;
	public GameObject SkipBoton;
	public GameObject SkipBoton1;
	
	public Rigidbody RigidBodyOfP;
	
	public Text MaxVelocityText;
	public Text TotalDistanceText;
	public Text TotalPointsText;
	public Text TotalCoinsText;
	
	public Transform posIniTransform;
	
	public int MaxVelocity1;
	
	/// <summary>
	/// Highest value MaxVelocity1 has reached while contarVelocidad is set. GuardarDatos shows it.
	/// </summary>
	public int MaxVelocity2;
	
	public GameObject PuntosFinales;
	
	public bool contarVelocidad;
	
	public GameObject Humo1;
	public GameObject Humo2;
	
	/// <summary>
	/// Smoke charges read from PlayerPrefs "HUMO". Smoke is shown only while it is at least 1.
	/// </summary>
	int valorHumo;
	
	public Color colorSmoke;
	
	public int TimeLost;
	
	public GameObject PUB;
	
	public GameObject botonContinuar;
	
	public int MultiplicadorProximidad = 1;
	
	public Text ProxM;
	public Text ProxM1;
	
	public GameObject TextAnim;
	/// <summary>
	/// Divisor that turns ProximidadValor into MultiplicadorProximidad.
	/// </summary>
	public int AumentoMult;
	
	public float RetrasoParachute;
	
	public GameObject CanvasProximidad;
	
	public AudioClip[] Audios;
	
	public AudioSource AudioViento;
	
	public float VolumenAu;
	
	public  GameObject CanvasIniciar;
	
	public GameObject canvas1;
	public GameObject Instrucciones;
	public GameObject BotonIniciar;
	
	public GameObject Globos;
	
	public GameObject CombosAnim;
	/// <summary>
	/// Seconds left in the combo window. ConteoCombo sets it to 4 and each contar run takes 1 off.
	/// </summary>
	public int tiempoCombos;
	public int NumCombos;
	/// <summary>
	/// Gate that keeps Update from starting a second contar while one is waiting its second.
	/// </summary>
	public bool contarCombos;
	public int PuntosTotalesCombos;
	public int puntosTempCombos;
	public Text CombosCount;
	public Text CombosCount1;
	/// <summary>
	/// Keeps the "Combosin" animation to one play per combo window.
	/// </summary>
	public bool Reroducido;
	
	public Transform BrazoIzquierdo;
	public Transform BrazoDerecho;
	public Transform PiernaIzquierdo;
	public Transform PiernaDerecho;
	public Transform TelaIzquierdo;
	public Transform TelaDerecho;
	public float valorRotar;
	public int OffsetPiernas = 5;
	public int OffsetCamera;

	//DISTANCE FROM GROUND
	public int distanceToGround;
	public Text distanciaText1;
	public Text distanciaText2;

	//MENSAJE GLOBOS
	public GameObject Mensaje;
	

	/// <summary>
	/// Because each Lerp target is the current angle offset by valorRotar, each frame turns the
	/// part by valorRotar × Time.deltaTime instead of settling at a fixed pose. For example, a
	/// valorRotar of 8 at a deltaTime of 0.02 turns it 0.16 degrees. Each left part turns opposite
	/// its right part, the legs add OffsetPiernas, and the cloth turns about y.
	/// </summary>
	public void LateUpdate()
	{
	//BRAZOS&PIERNAS
		BrazoIzquierdo.eulerAngles = new Vector3 (BrazoIzquierdo.eulerAngles.x, BrazoIzquierdo.eulerAngles.y, Mathf.Lerp(BrazoIzquierdo.eulerAngles.z, BrazoIzquierdo.eulerAngles.z - valorRotar, Time.deltaTime));
		BrazoDerecho.eulerAngles = new Vector3 (BrazoDerecho.eulerAngles.x, BrazoDerecho.eulerAngles.y, Mathf.Lerp(BrazoDerecho.eulerAngles.z, BrazoDerecho.eulerAngles.z + valorRotar, Time.deltaTime));
		
		PiernaIzquierdo.eulerAngles = new Vector3 (PiernaIzquierdo.eulerAngles.x, PiernaIzquierdo.eulerAngles.y, Mathf.Lerp(PiernaIzquierdo.eulerAngles.z, PiernaIzquierdo.eulerAngles.z - valorRotar - OffsetPiernas, Time.deltaTime));
		PiernaDerecho.eulerAngles = new Vector3 (PiernaDerecho.eulerAngles.x, PiernaDerecho.eulerAngles.y, Mathf.Lerp(PiernaDerecho.eulerAngles.z, PiernaDerecho.eulerAngles.z + valorRotar + OffsetPiernas, Time.deltaTime));
		
		TelaIzquierdo.eulerAngles = new Vector3 (TelaIzquierdo.eulerAngles.x, Mathf.Lerp(TelaIzquierdo.eulerAngles.y, TelaIzquierdo.eulerAngles.y - valorRotar, Time.deltaTime), TelaIzquierdo.eulerAngles.z);
		TelaDerecho.eulerAngles = new Vector3 (TelaDerecho.eulerAngles.x, Mathf.Lerp(TelaDerecho.eulerAngles.y, TelaDerecho.eulerAngles.y + valorRotar, Time.deltaTime), TelaDerecho.eulerAngles.z);
	}
	
	public void Start () 
	{
		FallSpeedCombo = FallSpeed * 2.5f;
		FallSpeed1 = FallSpeed;
		FrontSpeed1 = FrontSpeed;
		
	
		CanvasIniciar.SetActive (true);
	
		// Picks a clip index from 0 up to but not including Audios.Length.
		GetComponent<AudioSource> ().clip = Audios[Random.Range(0,Audios.Length)];
		GetComponent<AudioSource> ().Play ();
	
		ProximidadValor = 1;
		
		MultiplicadorProximidad = 1;
		
		// GetInt returns 0 for a missing key, so the object is hidden unless a nonzero value was
		// stored.
		if(PlayerPrefs.GetInt ("GLOBOS") == 0) Globos.SetActive (false);
		
		//Smoke Validar
		if(PlayerPrefs.HasKey("HUMO") == true)
		{
			valorHumo = PlayerPrefs.GetInt ("HUMO");
			
			if(valorHumo >= 1)
			{
				// Each channel is stored as a whole number from 0 to 100, and Color channels range
				// from 0 to 1.
				float rojo = (PlayerPrefs.GetInt ("ColorR")) / 100f;
 	 	 	 	float verde = PlayerPrefs.GetInt ("ColorG") / 100f;
  	 	 	   	float azul = PlayerPrefs.GetInt ("ColorB") / 100f;
				
				colorSmoke.r = rojo;
				colorSmoke.g = verde;
				colorSmoke.b = azul;
				colorSmoke.a = 1;
				
				Humo1.GetComponent<ParticleSystem>().startColor = colorSmoke;
				Humo2.GetComponent<ParticleSystem>().startColor = colorSmoke;
				
			}else
			{
				Humo1.SetActive (false);
				Humo2.SetActive (false);
			}
		}
		
		
		// Spawns at the place object whose name matches the stored string. If several match, the
		// last one wins, and if none match, the player stays where the scene put it.
		// posIniTransform keeps the spawn point for the final distance.
		posicionInicial = PlayerPrefs.GetString ("PlaceToFly");
		
		for (int i = 0; i < posicionLugares.Length; i++) 
		{
			
			if(posicionLugares[i].gameObject.name == posicionInicial)
			{
				   posIniTransform.position = posicionLugares[i].gameObject.transform.position;
				   Player.transform.position = posicionLugares[i].gameObject.transform.position;
				Player.transform.rotation = posicionLugares[i].gameObject.transform.rotation;
			}
			
		}
		
	}
	public void FixedUpdate () 
	{
		//-- Variables
		ValorAltitud.text = Altitud.ToString ();
		// Shows velocity less 20, the same offset used for the maximum velocity.
		ValorVelocidad.text = (velocity - 20).ToString ();

		distanciaText1.text = distanceToGround.ToString ();
		distanciaText2.text = distanceToGround.ToString ();
		
		ValorProximidad.text = ProximidadValor.ToString ();
		ValorDinero.text = Dinero.ToString ();
		ValorScore.text = ProximidadTotal.ToString ();
		
		// The second set of texts mirrors the first, so they must be written after it.
		ValorProximidad1.text = ValorProximidad.text;
		ValorDinero1.text = ValorDinero.text;
		ValorScore1.text = ValorScore.text;
		ValorAltitud1.text = ValorAltitud.text;
		ValorVelocidad1.text = ValorVelocidad.text;
		
		ProxM.text =	MultiplicadorProximidad.ToString ();
		ProxM1.text =	MultiplicadorProximidad.ToString ();
			
		// In FixedUpdate, Time.deltaTime is the fixed step. Moving 0.8 units in a 0.02 step reads
		// as 40.
		velocity = (int)(((transform.position - previusPosition).magnitude)/ Time.deltaTime);
		previusPosition = transform.position;
		
		if (Golpeo == false)
		{
			if(contarVelocidad == true)
			{
				MaxVelocity1 = velocity - 20;
				
				if(MaxVelocity1 > MaxVelocity2)
				{
					MaxVelocity2 = velocity - 20;
				}
				Debug.Log (velocity);
			}
			
			// Eases at a rate of twice the step time. A trick speeds the fall, and the fall slows
			// again after Playing clears.
			if(Playing==true)FallSpeed = Mathf.Lerp(FallSpeed,FallSpeedCombo,Time.deltaTime *2);else FallSpeed = Mathf.Lerp(FallSpeed,FallSpeed1,Time.deltaTime *2);
			// Position is changed directly rather than by forces. The drop is along world y, the
			// forward move is in local space, and SideSpeed turns the body that many degrees of
			// yaw each step.
			transform.position = new Vector3 (transform.position.x, transform.position.y - FallSpeed, transform.position.z);
			transform.Translate (Vector3.forward * FrontSpeed);
			
			transform.RotateAround (transform.position, Vector3.up, SideSpeed);
			
			ChildRotate.eulerAngles = new Vector3 (ChildRotate.eulerAngles.x, ChildRotate.eulerAngles.y, Mathf.LerpAngle (ChildRotate.eulerAngles.z, SideSpeed * IncrementoRotarChild, Time.deltaTime * 2));
			
			// A forward tilt (inclinacion of 0 or more) pitches quickly toward inclinacion plus
			// 15. A backward tilt eases slowly back to 15.
			if (inclinacion >= 0) 
			{
				transform.eulerAngles = new Vector3 (Mathf.LerpAngle (transform.eulerAngles.x, inclinacion + 15, Time.deltaTime * 2 ), transform.eulerAngles.y, transform.eulerAngles.z);
			} else 
			{
				transform.eulerAngles = new Vector3 (Mathf.LerpAngle (transform.eulerAngles.x, 15, Time.deltaTime * 0.5f), transform.eulerAngles.y, transform.eulerAngles.z);
			}
			
			ContieneCamara.transform.eulerAngles = new Vector3 (Mathf.LerpAngle (ContieneCamara.transform.eulerAngles.x, inclinacion - OffsetCamera, Time.deltaTime * 0.25f), 
			ContieneCamara.transform.eulerAngles.y, ContieneCamara.transform.eulerAngles.z);
			
			// Rolls the camera opposite to pivotePersonaje's roll, at a slow rate.
			CameraControl.transform.eulerAngles = new Vector3 (CameraControl.transform.eulerAngles.x, CameraControl.transform.eulerAngles.y, Mathf.LerpAngle (CameraControl.transform.eulerAngles.z, pivotePersonaje.transform.eulerAngles.z * -1, Time.deltaTime * 0.5f));
		}
		//Variables
		
		
		
		
		Altitud = (int)transform.position.y;
		//--PARACAIDAS DESPLEGADO
		if (Opened == true) 
		{
			// The speeds are overwritten after this step's easing has run, so the next step eases
			// from the parachute values and the motion stays close to them.
			CameraControl.transform.localPosition = Vector3.Lerp (CameraControl.transform.localPosition, CamPosFinal.transform.localPosition, Time.deltaTime * RetrasoParachute);

			FrontSpeed = FrontSpeedPChute;
			FallSpeed = FallSpeedPChute;
		}
	}
	
	public void Update()//Para Recibir Inputs
	{
		if(Opened == false)
		{
			// The later hits are given defaults because the || chain stops at the first ray that
			// hits, and rays that never run would otherwise be unassigned.
			RaycastHit hitD;
			RaycastHit hitI = new RaycastHit();
			RaycastHit hitD1 = new RaycastHit();
			RaycastHit hitD2 = new RaycastHit();
			RaycastHit hitD3 = new RaycastHit();
			//Proximidad
			if (Physics.Raycast(transform.position, -transform.up, out hitD, RayDistance) || 
			    Physics.Raycast(transform.position, -transform.right, out hitI, RayDistance) || 
			    Physics.Raycast(transform.position, transform.right, out hitD1, RayDistance) || 
			    Physics.Raycast(transform.position, raycastObject.transform.forward , out hitD2, RayDistance) ||
			    Physics.Raycast(transform.position, raycastObject.transform.up, out hitD3, RayDistance)) 
			{
				// Rays before the first hit missed and rays after it never ran, so all of them
				// hold a zero distance and the maximum is the distance of the first hit.
				distanceToGround = (int)Mathf.Max(hitD.distance, hitI.distance, hitD1.distance, hitD2.distance, hitD3.distance);
				// Target volume is 1 − d/100, so a hit 30 units away aims at 0.7. Nearer geometry
				// gives a louder target.
				AudioViento.volume = Mathf.Lerp(AudioViento.volume, (distanceToGround / 100f * -1 + 1), Time.deltaTime);
			}else AudioViento.volume = Mathf.Lerp(AudioViento.volume, VolumenAu, Time.deltaTime);
			
			Vector3 forwardRayD = -transform.up * RayDistance;
			Debug.DrawRay(transform.position, forwardRayD, Color.green);
				
			Vector3 forwardRayI = -transform.right * RayDistance;
			Debug.DrawRay(transform.position, forwardRayI, Color.green);
			
			
			Vector3 forwardRayD1 = transform.right * RayDistance;
			Debug.DrawRay(transform.position, forwardRayD1, Color.green);
			
			
			Vector3 forwardRay2 = raycastObject.transform.forward * RayDistance;
			Debug.DrawRay(transform.position, forwardRay2, Color.green);
			
			
			Vector3 forwardRay3 = raycastObject.transform.up * RayDistance;
			Debug.DrawRay(transform.position, forwardRay3, Color.green);
			
			Vector3 forwardRayFront = transform.forward * RayDistance;
			Debug.DrawRay(transform.position, forwardRayFront, Color.green);
			
			Vector3 forwardRayBack = -transform.forward * RayDistance;
			Debug.DrawRay(transform.position, forwardRayBack, Color.green);
			
			Vector3 forwardRay5 = raycastObject1.transform.forward * RayDistance;
			Debug.DrawRay(transform.position, forwardRay5, Color.green);
			
			Vector3 forwardRay6 = raycastObject1.transform.up * RayDistance;
			Debug.DrawRay(transform.position, forwardRay6, Color.green);

			 
			// Repeats the same five directions without hit data. This test decides whether the
			// frame scores.
			if (Physics.Raycast (transform.position, forwardRayD, RayDistance) || 
				Physics.Raycast (transform.position, forwardRayI, RayDistance) || 
				Physics.Raycast (transform.position, forwardRayD1, RayDistance) || 
				Physics.Raycast (transform.position, forwardRay2, RayDistance)||
				Physics.Raycast (transform.position, forwardRay3, RayDistance))
			{
				Proximidad.transform.position = Vector3.Lerp (Proximidad.transform.position,PposFinal.position , Time.deltaTime * velocidadContadores);
				Distancia.transform.position = Vector3.Lerp (Distancia.transform.position,DposFinal.position , Time.deltaTime * velocidadContadores);
				
				// The gain is per rendered frame, so a higher frame rate adds points faster.
				ProximidadValor+= 2;
				// Integer division. With AumentoMult = 100, a proximity value of 1 gives 101/100 =
				// 1, and 201 gives 301/100 = 3. AumentoMult must not be zero.
				// The multiplier from the last frame equals the new value / AumentoMult only on the
				// frame the multiplier goes up, so the animation plays then.
				if(MultiplicadorProximidad == (ProximidadValor / AumentoMult))
				{
					TextAnim.GetComponent<Animation>().Play ("valorMultiplicador");
				}
				// The multiplier rises by one every AumentoMult points. With AumentoMult = 100, a
				// ProximidadValor of 199 gives 2.
				MultiplicadorProximidad =	   (ProximidadValor + AumentoMult) / AumentoMult;
				
			}else
			{
				// Integer division drops the remainder, so banking 51 at multiplier 1 gives 5
				// coins. On later frames with no hit, ProximidadValor is already 1, so coins gain
				// nothing while ProximidadTotal still gains 1 each frame.
				Dinero += (ProximidadValor / 10) * MultiplicadorProximidad;
				ProximidadTotal += ProximidadValor;
				ProximidadValor = 1;
				Proximidad.transform.position = Vector3.Lerp (Proximidad.transform.position,PposIni.position , Time.deltaTime * velocidadContadores);
				Distancia.transform.position = Vector3.Lerp (Distancia.transform.position,DposIni.position , Time.deltaTime * velocidadContadores);
				MultiplicadorProximidad = 1;
				
			
			}
			
		}
		// Tilt is read every frame, even after the parachute opens. SideSpeed is twice the x
		// acceleration, so 0.5 turns the body 1 degree per step.
		inclinacion = -Input.acceleration.z * IncrementoInclinacion;
		
		valorRotar = -Input.acceleration.z *16;
		
		SideSpeed = Input.acceleration.x * 2;
		
		// contar clears contarCombos before its first wait, so only one countdown run is pending
		// at a time.
		if(tiempoCombos >= 1 && contarCombos == true)
		{
			StartCoroutine(contar());
		}
	}
	//--REALIZAR COMBOS EN EL AIRE--
	
	public IEnumerator GirarCombo(int numero)
	{
		// As an IEnumerator, this does nothing unless it is started with StartCoroutine. It
		// ignores calls during another trick or after the parachute opens.
		if(Playing == false && Opened==false)
		{
			Playing = true;
			if(numero == 0)
			{
				ConteoCombo ();
				ContollerAnim.SetBool("Back", true);
				yield return new WaitForSeconds(2f);
				ContollerAnim.SetBool("Back", false);
			}
			else if(numero == 1)
			{
				 ConteoCombo ();
				ContollerAnim.SetBool("Front", true);
				yield return new WaitForSeconds(1.66f);
				ContollerAnim.SetBool("Front", false);
			}
			else if(numero == 2)
			{
				ConteoCombo ();
				ContollerAnim.SetBool("Right", true);
				yield return new WaitForSeconds(1.7f);
				ContollerAnim.SetBool("Right", false);
			}
			else if(numero == 3)
			{
				 ConteoCombo ();
				ContollerAnim.SetBool("Left", true);
				yield return new WaitForSeconds(1.66f);
				ContollerAnim.SetBool("Left", false);
			}
			else if(numero == 4)
			{
				// Opens the parachute without banking proximity or using a smoke charge, activates
				// ParacaidasGO instead of enabling its Animator, and shows SkipBoton1, unlike
				// OpenParachute.
				ContollerAnim.SetBool("Parachute", true);
				Mensaje.BroadcastMessage ("EmpezarConteo");
				ParacaidasGO.SetActive (true);
				Opened = true;
				SkipBoton.SetActive (true);
				SkipBoton1.SetActive (true);
				ConteoCombo ();
			}
			// Numbers above 4 only set and clear Playing with no wait.
			Playing = false;
		}
	}
	
	public  void ConteoCombo()
	{
		// Each trick resets the window to four seconds, so chained tricks keep the countdown open.
		tiempoCombos = 4;
		NumCombos++;
		CombosCount.text = NumCombos.ToString ();
		CombosCount1.text = NumCombos.ToString ();
		
	}
	
	public IEnumerator contar()
	{
		// Smoke is hidden during each one-second tick and shown again at its end if charges
		// remain.
		Humo1.SetActive (false);
		Humo2.SetActive (false);
		contarCombos = false;
		if(Reroducido == false)
		{
			Reroducido = true;
			CombosAnim.GetComponent<Animation>().Play ("Combosin");
		}
		
		yield return new WaitForSeconds(1);
		tiempoCombos -=1;
		contarCombos = true;
		if(tiempoCombos == 0)
		{
			// Each trick is worth 30, so three tricks add 90 to both Dinero and
			// PuntosTotalesCombos.
			puntosTempCombos = (NumCombos * 25)+(NumCombos * 5);
			NumCombos =0;
			PuntosTotalesCombos += puntosTempCombos;
			Dinero += puntosTempCombos;
			puntosTempCombos = 0;
			CombosAnim.GetComponent<Animation>().Play ("Combosout");
			CombosCount.text = "0";
			CombosCount1.text = "0";
			Reroducido = false;
		}
		if(valorHumo >= 1)
		{
			Humo1.SetActive (true);
			Humo2.SetActive (true);
		}
	}
	
	void OnCollisionEnter(Collision col)
	{
		// After the landing data is saved, further contacts are ignored.
		if(DatosGuardados == false)
		{
			if(Opened == false)
			{
				// Golpeo stays set until the start button, so a second contact of the same crash
				// does not start another restart.
				if(Golpeo == false) StartCoroutine(ReloadLevel());
				Golpeo = true;
			
			} else 
			{
				Golpeo = true;
				StartCoroutine(GuardarDatos());
				DatosGuardados = true;
				
				PuntosFinales.GetComponent<Animation>().Play ("PuntosFinales");
			}
		}
	}
	
	public IEnumerator GuardarDatos()
	{
		//--------Score
		if(PlayerPrefs.HasKey("SCORE")== true)
		{
			int puntajeFinal = PlayerPrefs.GetInt("SCORE");
			puntajeFinal += ProximidadTotal + PuntosTotalesCombos;
			PlayerPrefs.SetInt("SCORE",puntajeFinal);
			
			TotalPointsText.text = puntajeFinal.ToString();
		}
		else
		{
			int puntajeFinal = ProximidadTotal + PuntosTotalesCombos;
			PlayerPrefs.SetInt("SCORE", puntajeFinal);
			
			TotalPointsText.text = puntajeFinal.ToString();
		}
		//-------Dinero
		if(PlayerPrefs.HasKey("DINERO")== true)
		{
			int DineroFinal = PlayerPrefs.GetInt("DINERO");
			DineroFinal += Dinero;
			PlayerPrefs.SetInt("DINERO",DineroFinal);
			
			// DINERO accumulates across runs, but the text shows only this run's coins.
			TotalCoinsText.text = Dinero.ToString();
		}
		else
		{
			int DineroFinal = Dinero;
			PlayerPrefs.SetInt("DINERO", DineroFinal);
			
			TotalCoinsText.text = Dinero.ToString();
		}
		//--Distance
		int totalD = (int)Vector3.Distance(posIniTransform.position,transform.position);
		
		TotalDistanceText.text = totalD.ToString();
		
		MaxVelocityText.text = MaxVelocity2.ToString ();
		PuntosFinales.SetActive (true);
		
		// Waits two seconds, broadcasts CallAdVideo to PUB, then waits three more before offering
		// the continue button.
		yield return new WaitForSeconds(2);
		PUB.BroadcastMessage ("CallAdVideo");
		yield return new WaitForSeconds(3);
		botonContinuar.SetActive (true);
		
	}
	
	public IEnumerator ReloadLevel()
	{
		yield return new WaitForSeconds(1);
		
		posicionInicial = PlayerPrefs.GetString ("PlaceToFly");
		// The body is made kinematic while it is moved. Its velocity is zeroed and it is made
		// non-kinematic again only if a place name matches.
		RigidBodyOfP.isKinematic = true;
		
		// TimeLost lives only on this component, so the third crash in a scene sends the player to
		// "MenuCarga".
		TimeLost +=1;
		if(TimeLost >= 3)
		{
			
			PUB.BroadcastMessage ("CallAdVideo");
			Application.LoadLevel("MenuCarga");
		}
		
		for (int i = 0; i < posicionLugares.Length; i++) 
		{
			
			if(posicionLugares[i].gameObject.name == posicionInicial)
				{
					Player.transform.position = posicionLugares[i].gameObject.transform.position;
					Player.transform.rotation = posicionLugares[i].gameObject.transform.rotation;
					
					RigidBodyOfP.velocity = Vector3.zero;
					RigidBodyOfP.isKinematic = false;
				}
		}
		// Shows the start screen. Movement resumes only when IniciarJuego clears Golpeo.
		CanvasIniciar.SetActive (true);
		canvas1.SetActive (false);
		
		Instrucciones.SetActive (true);
		BotonIniciar.SetActive (true);
	}
	
	public void Continuar()
	{
		Application.LoadLevel("MenuCarga");
	}
	
	//--ABRIR PARACAIDAS--
	public void OpenParachute()
	{
		
		// Banks the current proximity the same way as Update's no-hit branch, since Update stops
		// scoring once Opened is set.
		Dinero += (ProximidadValor / 10) * MultiplicadorProximidad;
				ProximidadTotal += ProximidadValor;
				ProximidadValor = 1;
				Proximidad.transform.position = Vector3.Lerp (Proximidad.transform.position,PposIni.position , Time.deltaTime * velocidadContadores);
				Distancia.transform.position = Vector3.Lerp (Distancia.transform.position,DposIni.position , Time.deltaTime * velocidadContadores);
				MultiplicadorProximidad = 1;
		
		// Each parachute opening uses up one smoke charge while one is left. Once it reaches 0,
		// later flights start with the smoke hidden.
		if(valorHumo >= 1) valorHumo--;
		PlayerPrefs.SetInt ("HUMO", valorHumo);
		// GetInt gives 0 for a missing key, so the first flight stores 1.
		int vuelos = PlayerPrefs.GetInt ("vuelos");
		vuelos++;
		PlayerPrefs.SetInt ("vuelos", vuelos);
		
		ContollerAnim.SetBool("Parachute", true);
		
		Mensaje.BroadcastMessage ("EmpezarConteo");
		(ParacaidasGO.GetComponent("Animator")as Animator).enabled = true;
		Opened = true;
		SkipBoton.SetActive (true);
		SkipBoton1.SetActive (false);
		// Opening counts as one combo and restarts the four-second window.
		ConteoCombo ();
		CanvasProximidad.SetActive (false);
		Humo1.SetActive (false);
		Humo2.SetActive (false);
	}
	
	public void IniciarJuego()
	{
		Golpeo = false;
		canvas1.SetActive (true);
		CanvasIniciar.SetActive (false);
		
		// Starts tracking peak speed for the final results.
		contarVelocidad = true;
		Instrucciones.SetActive (false);
		BotonIniciar.SetActive (false);
		
		if(valorHumo >= 1)
		{
			Humo1.SetActive (true);
			Humo2.SetActive (true);
		}
	}
}
