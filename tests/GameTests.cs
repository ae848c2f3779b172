/*
 * Plays the game as a player would: each test seeds saved settings, types command lines such as
 * click, slide, wait, tilt, swipe and show into Run or Fly, and checks saved values, shown texts
 * and objects. Saved settings carry from one Run to the next within a test, while each Fly starts
 * a new flight from Valle, so its waits count from that start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each thing the game offers, played as a player plays it.</summary>
public class GameTests : Play
{
	/// <summary>
	/// With no language saved, texts are English; IdiomaLatino turns them Spanish at once, saves
	/// IDIOMA as 0 and hides the panel, and the next start keeps Spanish.
	/// </summary>
	[Fact]
	public void LanguageIsAppliedSavedAndKeptForTheNextStart()
	{
		Run("wait 0.1");
		Assert.Equal("Buy", Shown("ComprarLugar"));
		string shown = Run("wait 0.1", "click Idiomas IdiomaLatino", "show");
		Assert.Contains("ComprarLugar: Comprar", shown);
		Assert.Equal(0, Saved("IDIOMA"));
		Assert.False(Object("Idiomas").activeSelf);
		Run("wait 0.1");
		Assert.Equal("Comprar", Shown("ComprarLugar"));
	}

	[Fact]
	public void LoadingShowsATipInTheSavedLanguage()
	{
		// IDIOMA 1 draws the tip from the English list and 0 from the Spanish one; only membership
		// is checked, since the test does not fix which tip is drawn.
		Save("IDIOMA", 1);
		Run("click Mapa Volar", "wait 0.1");
		Assert.Contains(Shown("MensajeText"), Get<Mensajes>("Mensajes").MensajesIngles);
		Save("IDIOMA", 0);
		Run("click Mapa Volar", "wait 0.1");
		Assert.Contains(Shown("MensajeText"), Get<Mensajes>("Mensajes").MensajesSpanish);
	}

	[Fact]
	public void LoadingScreensWaitTwoSecondsFillTheBarThenOpenTheScene()
	{
		// Blank lines are dropped, so each line is a scene change or a where: Menú, then CargaMenu
		// from Volar, an x scale of 1 after two seconds, 1 to 8.99 a tenth later, 9.9 after 0.3 s,
		// then Mapa, MenuCarga from Continuar, 9.9 again after 2.3 s, and Menú.
		string[] lines = Run("click Mapa Volar", "wait 2", "where BarraCarga", "wait 0.1", "where BarraCarga", "wait 0.2", "where BarraCarga",
			"wait 0.5", "click Player Continuar", "wait 2.3", "where BarraCarga", "wait 0.5").Split('\n').Where(l => l != "").ToArray();
		Assert.Equal(new[] { "scene: Menú", "scene: CargaMenu" }, lines.Take(2));
		Assert.Contains("scale (1.00, 1.00, 1.00)", lines[2]);
		Assert.Matches(@"scale \([1-8]\.\d\d, ", lines[3]);
		Assert.Contains("scale (9.90, ", lines[4]);
		Assert.Equal(new[] { "scene: Mapa", "scene: MenuCarga" }, lines.Skip(5).Take(2));
		Assert.Contains("scale (9.90, ", lines[7]);
		Assert.Equal("scene: Menú", lines[8]);
	}

	[Fact]
	public void MenuCameraGlidesAndSettingsAreSaved()
	{
		// After 4 s the MENU camera is within 300 units of posMAPA at an x angle of 85 to 90, and
		// INI brings it back near posIni.
		Run("wait 0.1", "click MENU MAPA", "wait 4");
		Assert.True(Vector3.Distance(Object("MENU").transform.position, Object("posMAPA").transform.position) < 300);
		Assert.InRange(Object("MENU").transform.eulerAngles.x, 85, 90);
		Run("wait 0.1", "click MENU MAPA", "wait 4", "click MENU INI", "wait 5");
		Assert.True(Vector3.Distance(Object("MENU").transform.position, Object("posIni").transform.position) < 300);
		// Choosing quality 9 after 3 still shows 3, the three slider values reach the printed
		// settings, and EXIT ends the output with quit.
		string o = Run("slide valuetree3d 3", "slide valuetree2d 2", "slide valuecam 900", "click MENU config",
			"click MENU GraphicsSelected 3", "click MENU GraphicsSelected 9", "show", "prefs", "click MENU EXIT", "show");
		Assert.Contains("quality: 3 ", o);
		Assert.Contains("treeBDistance = 3\ntreeDistance = 2\n", o);
		Assert.Contains("farClipPlane = 900", o);
		Assert.EndsWith("quit\n", o);
	}

	[Fact]
	public void MapShowsTotalsBrowsesWithWrapBuysAndReturnsToThePlaceFlown()
	{
		Save("SCORE", 120);
		Save("DINERO", 700);
		Save("GLOBOSNUM", 2);
		Save("vuelos", 3);
		Run("wait 0.1", "click Mapa Izquierda", "wait 0.1");
		// Left from the first place wraps to the third, priced 450, and the totals are the seeded
		// values.
		Assert.Equal(new[] { "120", "700", "Globos : 2", "Vuelos : 3", "3", "$ 450" }, new[] { "TextScore", "TextDinero", "globos", "vuelos", "Lugares", "Precio" }.Select(Shown));
		Assert.Equal("(30.00, -5.00, 0.00)", Object("puntoRadar").transform.localPosition.ToString());
		// Buying takes 450 from 700, leaving 250, and puts Volar in place of the buy button; Volar
		// then stores Costa and loads CargaMenu.
		string o = Run("wait 0.1", "click Mapa Izquierda", "wait 0.1", "click Mapa Comprar", "wait 0.1", "show", "click Mapa Volar", "wait 0.1");
		Assert.Equal(250, Saved("DINERO"));
		Assert.Contains("Volar: Fly", o);
		Assert.DoesNotContain("ComprarLugar", o);
		Assert.Equal("Costa", PlayerPrefs.GetString("PlaceToFly"));
		Assert.Contains("scene: CargaMenu", o);
		// Back on the map at the place flown, the third, Derecha wraps to the first.
		Run("wait 0.1", "click Mapa MAPA", "wait 0.1");
		Assert.Equal("(30.00, -5.00, 0.00)", Object("puntoRadar").transform.localPosition.ToString());
		Run("wait 0.1", "click Mapa MAPA", "click Mapa Derecha");
		Assert.Equal("1", Shown("Lugares"));
	}

	[Fact]
	public void NightIsBoughtOrWatchedAndShowsInTheMenuAndInFlight()
	{
		Save("DINERO", 25000);
		// The exact 25000 buys night, saved as 7 and leaving 0; LIGHT then applies the night sky,
		// black fog, an unlit sun and white menu text.
		Run("click DiaNoche Comprar", "wait 0.1", "click DiaNoche LIGHT");
		Assert.Equal((0, 7, "skyN", Color.black, 0f), (Saved("DINERO"), Saved("NOCHE"), RenderSettings.skybox.name, RenderSettings.fogColor, Get<Light>("sol").intensity));
		Assert.Equal(new Color(0.3f, 0.3f, 0.4f), RenderSettings.ambientLight);
		Assert.Equal((true, false, true), (Object("EquipNoche").activeSelf, Object("ComprarNoche").activeSelf, Object("lint").activeSelf));
		Assert.Equal(Color.white, Get<Text>("TextScore").color);
		Run("wait 0.1", "click DiaNoche INI");
		Assert.Equal(new Color(0.1f, 0.1f, 0.2f), RenderSettings.ambientLight);
		Run("click DiaNoche Cambiar", "wait 0.1");
		Assert.Equal(("skyD", 0.5f, new Color(0.8f, 0.8f, 0.8f), Color.black), (RenderSettings.skybox.name, Get<Light>("sol").intensity, RenderSettings.ambientLight, Get<Text>("TextScore").color));
		// The rewarded video and AddMoney give 50 coins and set NOCHE to 1, and the next flight is
		// still set at night.
		Assert.Contains("ad: rewarded video shown", Run("click DiaNoche Video", "click DiaNoche AddMoney"));
		Assert.Equal((1, 50), (Saved("NOCHE"), Saved("DINERO")));
		Run("click Mapa Volar", "wait 3");
		Assert.Equal(("skyN", Color.white, new Color(0.2f, 0.2f, 0.3f)), (RenderSettings.skybox.name, Get<Text>("ValorAltitud").color, Get<ParticleSystem>("part").startColor));
	}

	[Fact]
	public void BalloonsAreBoughtAndOnlyThenAppearInFlight()
	{
		Save("DINERO", 35000);
		Run("click Mapa Volar", "wait 3");
		Assert.False(Object("Globos").activeSelf);
		Run("click Globos Comprar", "wait 0.1");
		Assert.Equal((0, 1, true, false), (Saved("DINERO"), Saved("GLOBOS"), Object("EquipGlobos").activeSelf, Object("ComprarGlobos").activeSelf));
		Run("click Mapa Volar", "wait 3");
		Assert.True(Object("Globos").activeSelf);
	}

	[Fact]
	public void SmokeIsBoughtColouredShownInFlightAndUsedByTheChute()
	{
		Save("DINERO", 2300);
		Run("wait 0.1", "click Humo Comprar", "slide slid 250", "wait 0.1", "click Humo UpdateColor");
		// Slider 250 gives the colour (0.5, 0.46, 0.5), saved as hundredths 50, 46, 50; buying
		// took all 2300 and saved 3 uses.
		Assert.Equal((0, 3, 50, 46, 50), (Saved("DINERO"), Saved("HUMO"), Saved("ColorR"), Saved("ColorG"), Saved("ColorB")));
		Assert.True(Object("slid").activeSelf);
		// In flight Humo1 sits at TelaIzquierdo and Humo2 carries the chosen colour; opening the
		// chute spends one use, 3 to 2, and hides Humo1.
		Fly("wait 0.5");
		Assert.True(Object("Humo1").activeSelf);
		Assert.Equal(Object("TelaIzquierdo").transform.position, Object("Humo1").transform.position);
		Assert.Equal("RGBA(0.500, 0.460, 0.500, 1.000)", Get<ParticleSystem>("Humo2").startColor.ToString());
		Fly("wait 0.5", "click Player OpenParachute");
		Assert.Equal(2, Saved("HUMO"));
		Assert.False(Object("Humo1").activeSelf);
	}

	[Fact]
	public void FlightStartsAtThePlaceChosenWithMusicAndBeginsWithTheStartButton()
	{
		// Izquierda picks the third place, which starts the flyer at (16000, 450, 9000); half a
		// second after IniciarJuego it has moved on in z, with one of its clips playing.
		string o = Run("click Mapa Izquierda", "click Mapa Volar", "wait 3", "where Player", "show", "click Player IniciarJuego", "wait 0.5", "show");
		Assert.Contains("Player position (16000.00, 450.00, 9000.00)", o);
		Assert.Single(o.Split('\n'), "BotonIniciar: Iniciar");
		Assert.True(Object("Player").transform.position.z > 9000);
		Assert.True(Object("canvas1").activeSelf);
		AudioSource music = Get<AudioSource>("Player");
		Assert.True(music.isPlaying);
		Assert.Contains(music.clip, Get<ControlFisica>("Player").Audios);
	}

	[Fact]
	public void TiltSteersTheFlyerAndTheCameraAndFollowersTrackIt()
	{
		// From the Valle start, 300 high, one second of tilt lowers, advances and turns the flyer.
		Fly("tilt 0.3 0 -0.5", "wait 1");
		Transform player = Object("Player").transform;
		Assert.True(player.position.y < 290 && player.position.z > 5020);
		Assert.InRange(player.eulerAngles.x, 20, 30);
		Assert.InRange(player.eulerAngles.y, 25, 35);
		Assert.InRange(Object("ChildRotate").transform.eulerAngles.z, 3, 7);
		// Euler angles run from 0 to 360, so 340 to 355 is a turn of 5 to 20 degrees the negative
		// way.
		Assert.InRange(Object("BrazoIzquierdo").transform.eulerAngles.z, 340, 355);
		Assert.InRange(int.Parse(Shown("ValorAltitud")), (int)player.position.y, (int)player.position.y + 1);
		Assert.InRange(int.Parse(Shown("ValorVelocidad")), 20, 60);
		foreach (string follower in new[] { "CameraControl", "followRot", "objectFollow" })
			Assert.Equal(player.position, Object(follower).transform.position);
		Assert.InRange(Vector3.Distance(Object("FollowChar").transform.position, player.position), 1, 500);
		Assert.InRange(Vector3.Distance(Object("camara").transform.position, player.position), 8, 8.5f);
		Fly("wait 10.3");
		Assert.InRange(int.Parse(Shown("distanciaText1")), 1, 30);
	}

	[Fact]
	public void FlyingByTheRidgeRaisesProximityAndMultiplierThenPays()
	{
		// As each Fly is a new flight, 3.5 s in is before the ridge, with quiet wind; 5.2 s in is
		// beside it, with distance 20, proximity over 100 and loud wind; 8 s in, proximity is back
		// to 1 and coins and score are paid.
		Fly("wait 3.5");
		Assert.True(Get<AudioSource>("AudioViento").volume < 0.3f);
		Fly("wait 5.2");
		Assert.Equal("20", Shown("distanciaText1"));
		Assert.True(int.Parse(Shown("ValorProximidad")) > 100);
		Assert.True(int.Parse(Shown("ProxM")) >= 2);
		Assert.True(Get<Animation>("TextAnim").IsPlaying("valorMultiplicador"));
		Assert.True(Get<AudioSource>("AudioViento").volume > 0.5f);
		Fly("wait 8");
		Assert.Equal("1", Shown("ValorProximidad"));
		Assert.True(int.Parse(Shown("ValorDinero")) > 0);
		Assert.True(int.Parse(Shown("ValorScore")) > 100);
		// Pitched down 15 degrees, the flyer finds the ground along its own down ray.
		Fly();
		// Frames are stepped one by one so the check falls on the first frame at or below 27.5
		// high, not at a fixed time.
		while (Object("Player").transform.position.y > 27.5f)
			Engine.Frame();
		Assert.NotEqual("1", Shown("ValorProximidad"));
	}

	[Fact]
	public void SwipesPlayTheirTricksAndCountCombos()
	{
		foreach ((string swipe, string trick) in new[] { ("swipe 0 50", "Front"), ("swipe 0 -50", "Back"), ("swipe 50 0", "Right"), ("swipe -50 0", "Left") })
		{
			Run("click Mapa Volar", "wait 3", swipe);
			Assert.True(Get<Animator>("ContollerAnim").GetBool(trick));
			Assert.Equal("1", Shown("CombosCount"));
		}
		// A swipe that slows before the finger lifts counts as a whole.
		Run("click Mapa Volar", "wait 3");
		foreach ((TouchPhase phase, float dy) in new[] { (TouchPhase.Began, 0f), (TouchPhase.Moved, 40f), (TouchPhase.Moved, 2f), (TouchPhase.Ended, 0f) })
		{
			// The touch list is replaced before each frame, so frames see Began, moves up of 40
			// and then 2, and Ended: 42 in all, though the last move is small.
			Input.touches = new[] { new Touch { phase = phase, deltaPosition = new Vector2(0, dy) } };
			Engine.Frame();
		}
		Assert.True(Get<Animator>("ContollerAnim").GetBool("Front"));
	}

	[Fact]
	public void ChuteOpensCountsTheFlightAndRunsTheCountdownOrASecondFingerOpensIt()
	{
		// The countdown reads 4 at 1.1 s after the chute opens and 0 at 5.1 s; the flight is
		// counted, and LoadMenu goes through MenuCarga to Menú.
		string o = Fly("wait 2", "click Player OpenParachute", "wait 1.1", "show", "wait 4", "show", "click Mensaje LoadMenu", "wait 3");
		Assert.Equal(new[] { "4", "0" }, Values(o, "texto1"));
		Assert.Equal(new[] { "Saltar", "Saltar" }, Values(o, "SkipBoton"));
		Assert.Equal(1, Saved("vuelos"));
		Assert.EndsWith("scene: MenuCarga\nscene: Menú\n", o);
		Fly("wait 2", "swipe 0 0 0 60");
		Assert.True(Get<ControlFisica>("Player").Opened);
		Assert.True(Object("SkipBoton1").activeSelf);
	}

	[Fact]
	public void LandingSavesScoreAndCoinsShowsResultsAndAnAdThenContinues()
	{
		Save("SCORE", 100);
		Save("DINERO", 1000);
		string o = Fly("swipe 0 50", "wait 8", "click Player OpenParachute", "wait 5", "show", "wait 5", "show", "click Player Continuar", "wait 3");
		int points = int.Parse(Values(o, "ValorScore")[0]), coins = int.Parse(Values(o, "TotalCoinsText")[0]);
		// Saved score is the old 100 plus the flight points plus 30, so 200 points save 330, and
		// TotalPointsText matches it; coins grow by exactly TotalCoinsText.
		Assert.Equal(100 + points + 30, Saved("SCORE"));
		Assert.Equal(Saved("SCORE").ToString(), Values(o, "TotalPointsText")[0]);
		Assert.Equal(1000 + coins, Saved("DINERO"));
		Assert.True(coins > 30);
		Assert.InRange(int.Parse(Values(o, "MaxVelocityText")[0]), 20, 80);
		Assert.InRange(int.Parse(Values(o, "TotalDistanceText")[0]), 300, 700);
		Assert.Equal(new[] { "Continuar" }, Values(o, "botonContinuar"));
		Assert.True(o.IndexOf("ad: video shown") > o.IndexOf("TotalPointsText"));
		Assert.EndsWith("scene: MenuCarga\nscene: Menú\n", o);
		Assert.Equal(Saved("SCORE").ToString(), Shown("TextScore"));
	}

	[Fact]
	public void CrashRestartsTheFlightTwiceThenGoesToTheMenuAfterAnAd()
	{
		// Each flight crashes by 12.5 s; after the first two crashes it restarts at the Valle
		// start with the start button, and after the third one ad is shown and MenuCarga loads.
		string o = Fly("wait 12.5", "where Player", "show", "click Player IniciarJuego", "wait 12.5", "click Player IniciarJuego", "wait 12.5");
		Assert.Contains("Player position (10000.00, 300.00, 5000.00)", o);
		Assert.Contains("BotonIniciar: Iniciar", o);
		Assert.Single(o.Split('\n'), "ad: video shown");
		Assert.EndsWith("ad: video shown\nscene: MenuCarga\n", o);
		// A second contact of the same crash, within the wait, restarts the flight once.
		Fly("wait 11");
		// The contact is sent straight to the script 11 s in, and 60 frames follow; a TimeLost of
		// 1 shows the crash was counted once.
		Engine.Call(Get<ControlFisica>("Player"), "OnCollisionEnter", new Collision());
		for (int i = 0; i < 60; i++)
			Engine.Frame();
		Assert.Equal(1, Get<ControlFisica>("Player").TimeLost);
	}

	[Fact]
	public void FlyingThroughABalloonCountsIt()
	{
		Save("GLOBOS", 1);
		Fly("wait 3");
		Assert.Equal(1, Saved("GLOBOSNUM"));
		Run("wait 0.1");
		Assert.Equal("Globos : 1", Shown("globos"));
		// The restart after a crash flies through the same balloon, which counts once a flight.
		Fly("wait 12.5", "click Player IniciarJuego", "wait 3");
		Assert.Equal(2, Saved("GLOBOSNUM"));
	}

	[Fact]
	public void ScreenNeverSleeps()
	{
		// show prints the screen's sleep timeout, and -1 is Unity's value for never sleeping.
		Assert.Contains("sleep: -1", Run("wait 0.1", "show"));
	}

	[Fact]
	public void PageIsOpened()
	{
		Assert.StartsWith("url: https://", Run("click open Url").Split('\n')[1]);
	}
}
