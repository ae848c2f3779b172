/*
 * Builds the game's scenes in code. Register maps scene names to builders, which Engine.Load runs
 * after clearing the previous scene's objects. A builder makes objects with Make and Add, sets the
 * script fields a scene file would hold, then calls Fill, which gives each reference still null a
 * blank object. Fill skips anything already set, so explicit values must come before it, and label
 * fields read after it, such as those passed to Common, exist only once it has run. The menu and
 * the flight both get their ad, DiaNoche and screen objects through Common.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The four scenes, put together in code with the objects and editor values a Unity scene would hold.
/// Art is left out: models, sky and sounds are blank objects named after what they stand for.
/// </summary>
public static class Scenes
{
	/// <summary>The places to fly from: x and z on the map, y the altitude and the price.</summary>
	static readonly (string name, Vector3 position)[] Places =
	{
		("Cumbre", new Vector3(4000, 600, 15000)),
		("Valle", new Vector3(10000, 300, 5000)),
		("Costa", new Vector3(16000, 450, 9000)),
	};

	/// <summary>
	/// An unknown name makes Engine log an error and keep the current scene; the two loading scenes
	/// differ only in their loader script.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["Menú"] = Menu;
		Engine.Scenes["CargaMenu"] = () => Loading(Add<cargarJuego>("cargarJuego"));
		Engine.Scenes["MenuCarga"] = () => Loading(Add<cargarMenu>("cargarMenu"));
		Engine.Scenes["Mapa"] = Flight;
	}

	static void Menu()
	{
		MENU menu = Add<MENU>("MENU", new Vector3(0, 100, -300));
		menu.gameObject.AddComponent<Camera>();
		menu.posIni = Make("posIni", new Vector3(0, 100, -300)).transform;
		// posMAPA sits 3000 above the middle of the map, and the x rotation of 90 turns its
		// forward straight down.
		menu.posMAPA = Make("posMAPA", new Vector3(10000, 3000, 10000)).transform;
		menu.posMAPA.eulerAngles = new Vector3(90, 0, 0);
		Fill(menu);

		Mapa mapa = Add<Mapa>("Mapa");
		mapa.Puntos = Places.Select(p => Make(p.name, p.position)).ToArray();
		mapa.disp = Button("Volar");
		mapa.comprar = Button("ComprarLugar");
		mapa.Precio = Label("Precio", "", mapa.comprar.transform);
		Fill(mapa);

		// These labels were created by Fill(mapa) just above and would be null before it; Common
		// hands them out in order, so TextScore becomes l1 and Lugares l7.
		DiaNoche noche = Common(Pub(), mapa.TextScore, mapa.TextDinero, mapa.TextDinero1, mapa.globos, mapa.trajes, mapa.vuelos, mapa.Lugares);
		noche.equip = Button("EquipNoche");
		noche.comprar = Button("ComprarNoche");
		Fill(noche);
		Globos globos = Add<Globos>("Globos");
		globos.equip = Button("EquipGlobos");
		globos.comprar = Button("ComprarGlobos");
		Humo humo = Add<Humo>("Humo");
		humo.equipado = Button("EquipHumo");
		humo.comprar = Button("ComprarHumo");
		humo.pub = noche.PUB;
		Fill(humo);

		Idiomas idiomas = Add<Idiomas>("Idiomas");
		// Objetos, latino and Ingles are parallel: index 0 is the Volar button with "Volar" and
		// "Fly". A button is a Text object, so GetComponent finds its label.
		idiomas.Objetos = new[] { mapa.disp, mapa.comprar, noche.comprar, globos.comprar, humo.comprar, noche.equip, globos.equip, humo.equipado }
			.Select(o => o.GetComponent<Text>()).ToArray();
		idiomas.latino = new[] { "Volar", "Comprar", "Noche 25000", "Globos 35000", "Humo 2300", "Equipado", "Equipado", "Equipado" };
		idiomas.Ingles = new[] { "Fly", "Buy", "Night 25000", "Balloons 35000", "Smoke 2300", "Equipped", "Equipped", "Equipped" };
		Add<open>("open");
	}

	static void Loading(MonoBehaviour loader)
	{
		// The loader's unset references are filled first; the tip lists below pair Spanish and
		// English by index.
		Fill(loader);
		Mensajes mensajes = Add<Mensajes>("Mensajes");
		mensajes.MensajesSpanish = new[] { "Vuela cerca del terreno para ganar más puntos.", "Desliza un dedo para hacer acrobacias.", "Abre el paracaídas antes de tocar el suelo." };
		mensajes.MensajesIngles = new[] { "Fly close to the terrain to earn more points.", "Swipe one finger to do tricks.", "Open the parachute before you touch the ground." };
		Fill(mensajes);
	}

	static void Flight()
	{
		// The Rigidbody makes the player a body for Engine's contact test: its position is checked
		// against solid boxes and its child boxes against triggers.
		GameObject player = Make("Player", new Vector3(0, 1000, 0));
		ControlFisica cf = player.AddComponent<ControlFisica>();
		cf.Player = player;
		cf.RigidBodyOfP = cf.ObjectoRigidbody = player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		cf.Audios = new[] { "Musica1", "Musica2", "Musica3" }.Select(n => new AudioClip { name = n }).ToArray();
		// Each name must match a public field of ControlFisica, which gets a child of the player
		// with that name.
		foreach (string part in new[] { "ChildRotate", "pivotePersonaje", "raycastObject", "raycastObject1", "BrazoIzquierdo", "BrazoDerecho", "PiernaIzquierdo", "PiernaDerecho", "TelaIzquierdo", "TelaDerecho" })
			typeof(ControlFisica).GetField(part).SetValue(cf, Make(part, parent: player.transform).transform);
		// The player's own box: Engine leaves boxes under the player out of the solid test and
		// uses this one against the Globo triggers, which then get OnTriggerEnter.
		Box(Make("ColliderGlobo", parent: player.transform), new Vector3(2, 2, 2)).gameObject.tag = "ColliderGlobo";
		(cf.ParacaidasGO = Make("ParacaidasGO", parent: player.transform)).AddComponent<Animator>().enabled = false;

		cf.posicionLugares = Places.Select(p => Make(p.name, p.position)).ToArray();
		cf.posIniTransform = Make("posIniTransform").transform;
		// Centre y -50 and height 100 put the top at 0, and 40000 around 10000 spans -10000 to
		// 30000, so the player gets OnCollisionEnter where its position reaches the top anywhere
		// under the places or its start.
		Box(Make("Suelo", new Vector3(10000, -50, 10000)), new Vector3(40000, 100, 40000));
		cf.Globos = Make("Globos");
		foreach ((string name, Vector3 p) in Places)
		{
			// For Cumbre at (4000, 600, 15000) the box spans y 0 to 600, x 4020 to 4030 and z
			// 15200 to 15350, just beyond its Globo at z 15100.
			Box(Make("Cresta", new Vector3(p.x + 25, p.y / 2, p.z + 275)), new Vector3(10, p.y, 150));
			// Each Globo hangs under cf.Globos, 60 below and 100 along z from its place, with a 20
			// unit trigger box.
			Globo globo = Add<Globo>("Globo", new Vector3(p.x, p.y - 60, p.z + 100), cf.Globos.transform);
			Box(globo.gameObject, new Vector3(20, 20, 20)).isTrigger = true;
			globo.gameObject.AddComponent<AudioSource>();
			globo.AudioP = new AudioClip { name = "Pop" };
		}

		cf.CanvasIniciar = Make("CanvasIniciar");
		cf.Instrucciones = Label("Instrucciones", "Inclina para volar, desliza para hacer acrobacias", cf.CanvasIniciar.transform).gameObject;
		cf.BotonIniciar = Button("BotonIniciar", "Iniciar", true, cf.CanvasIniciar.transform);
		cf.canvas1 = Make("canvas1");
		// canvas1 starts inactive, so the texts Fill puts under it at the end stay out of show
		// until it is activated.
		cf.canvas1.SetActive(false);
		cf.SkipBoton = Button("SkipBoton", "Saltar", false);
		cf.SkipBoton1 = Button("SkipBoton1", "Saltar", false);
		cf.botonContinuar = Button("botonContinuar", "Continuar", false);
		cf.PuntosFinales = Make("PuntosFinales");
		cf.PuntosFinales.SetActive(false);
		cf.MaxVelocityText = Label("MaxVelocityText", "", cf.PuntosFinales.transform);
		cf.TotalDistanceText = Label("TotalDistanceText", "", cf.PuntosFinales.transform);
		cf.TotalPointsText = Label("TotalPointsText", "", cf.PuntosFinales.transform);
		cf.TotalCoinsText = Label("TotalCoinsText", "", cf.PuntosFinales.transform);
		foreach (GameObject o in new[] { cf.PuntosFinales, cf.TextAnim = Make("TextAnim"), cf.CombosAnim = Make("CombosAnim") })
			o.AddComponent<Animation>();
		cf.Humo1 = Smoke("Humo1", cf.TelaIzquierdo);
		cf.Humo2 = Smoke("Humo2", cf.TelaDerecho);

		CameraControl rig = Add<CameraControl>("CameraControl");
		rig.camara = Make("camara", parent: rig.transform).transform;
		rig.cam = rig.camara.gameObject.AddComponent<Camera>();
		rig.target = player.transform;
		rig.distance = -8;
		rig.altura = 2;
		cf.CameraControl = rig.transform;
		Add<FollowChar>("FollowChar").Target = player.transform;
		followRot rot = Add<followRot>("followRot");
		rot.target = rot.piv = player;
		rot.smooth = 10;
		Add<objectFollow>("objectFollow").target = player.transform;

		TouchControl touch = (cf.Mensaje = Make("Mensaje")).AddComponent<TouchControl>();
		touch.ControladorCombos = player;
		touch.tiempo = 5;
		Fill(touch);

		cf.FallSpeed = 0.3f;
		cf.FrontSpeed = 1;
		cf.FallSpeedPChute = 0.2f;
		cf.FrontSpeedPChute = 0.2f;
		cf.IncrementoRotarChild = 10;
		cf.IncrementoInclinacion = 30;
		cf.RayDistance = 30;
		cf.velocidadContadores = 5;
		cf.AumentoMult = 100;
		cf.RetrasoParachute = 1;
		cf.VolumenAu = 0.2f;
		cf.OffsetCamera = 10;
		// The flight's ad object is held by ControlFisica and handed to Common below, so both
		// scripts share it.
		cf.PUB = Pub();
		cf.contarCombos = true;
		cf.Golpeo = true;
		// Must run before the next line, which reads label fields this call creates.
		Fill(cf, cf.canvas1.transform);
		Fill(Common(cf.PUB, cf.ValorAltitud, cf.ValorVelocidad, cf.distanciaText1, cf.ValorDinero, cf.ValorScore, cf.ValorProximidad, cf.CombosCount));
	}

	/// <summary>What the menu and the flight share: the ad object, night and day, and the screen kept on.</summary>
	static DiaNoche Common(GameObject pub, params Text[] labels)
	{
		// Labels go to l1, l2 and on by position, so the caller's order decides which field gets
		// which.
		DiaNoche noche = Add<DiaNoche>("DiaNoche");
		noche.PUB = pub;
		for (int i = 0; i < labels.Length; i++)
			typeof(DiaNoche).GetField("l" + (i + 1)).SetValue(noche, labels[i]);
		noche.color1 = Color.white;
		noche.color2 = new Color(0.2f, 0.2f, 0.3f);
		noche.colorD = new Color(0.8f, 0.8f, 0.8f);
		noche.colorN = new Color(0.1f, 0.1f, 0.2f);
		noche.colorNV = new Color(0.3f, 0.3f, 0.4f);
		Add<dontOFFScreen>("dontOFFScreen");
		return noche;
	}

	static GameObject Pub()
	{
		GameObject pub = Make("PUB");
		pub.AddComponent<Publicidad>();
		return pub;
	}

	/// <summary>
	/// The parent is set before localPosition, so position is relative to it; with no parent it is
	/// the world position.
	/// </summary>
	static GameObject Make(string name, Vector3 position = default, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = position;
		return o;
	}

	static T Add<T>(string name, Vector3 position = default, Transform parent = null) where T : Component, new() =>
		Make(name, position, parent).AddComponent<T>();

	static Text Label(string name, string text, Transform parent = null)
	{
		Text label = Add<Text>(name, parent: parent);
		label.text = text;
		return label;
	}

	static GameObject Button(string name, string text = "", bool active = true, Transform parent = null)
	{
		GameObject button = Label(name, text, parent).gameObject;
		button.SetActive(active);
		return button;
	}

	static BoxCollider Box(GameObject o, Vector3 size)
	{
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = size;
		return box;
	}

	static GameObject Smoke(string name, Transform target)
	{
		GameObject smoke = Make(name);
		smoke.AddComponent<ParticleSystem>();
		smoke.AddComponent<objectFollowSmoke>().target = target;
		smoke.SetActive(false);
		return smoke;
	}

	/// <summary>Gives each reference left unset a blank object named after its field; texts go under the given parent.</summary>
	static void Fill(MonoBehaviour script, Transform texts = null)
	{
		// GetFields gives public fields only; value types are never null and fields set earlier
		// are kept, and types other than Material, GameObject and components stay null. For
		// Fill(cf, canvas1) a Text field ValorAltitud gets an object of that name under canvas1
		// with a Text.
		foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
			if (f.FieldType == typeof(Material))
				f.SetValue(script, new Material { name = f.Name });
			else if (f.FieldType == typeof(GameObject))
				f.SetValue(script, Make(f.Name));
			else if (typeof(Component).IsAssignableFrom(f.FieldType))
			{
				GameObject o = Make(f.Name, parent: f.FieldType == typeof(Text) ? texts : null);
				// A Transform field takes the new object's own transform; any other component type
				// is added to it.
				f.SetValue(script, f.FieldType == typeof(Transform) ? o.transform : o.AddComponent(f.FieldType));
			}
	}
}
