/*
 * Checks the game's boundaries: exact and one-short prices, smoke colour bands, swipe thresholds,
 * payout timing and size, the smoke use floor, and unknown language and place values.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the game rests on.</summary>
public class RuleTests : Play
{
	[Fact]
	public void ItemsAreBoughtWithTheirExactPriceButNotWithOneCoinLess()
	{
		foreach ((string buy, string key, int price, int bought) in new[] { ("DiaNoche", "NOCHE", 25000, 7), ("Globos", "GLOBOS", 35000, 1), ("Humo", "HUMO", 2300, 3), ("Mapa", "Cumbre", 600, 1) })
		{
			// One coin short changes neither money nor the item's key; the exact price leaves 0
			// and saves the item's value, such as HUMO 3 for 2300.
			Save("DINERO", price - 1);
			Run("wait 0.1", "click " + buy + " Comprar");
			Assert.Equal((price - 1, 0), (Saved("DINERO"), Saved(key)));
			Save("DINERO", price);
			Run("wait 0.1", "click " + buy + " Comprar");
			Assert.Equal((0, bought), (Saved("DINERO"), Saved(key)));
		}
	}

	[Fact]
	public void SmokeSliderPicksTheColourBand()
	{
		foreach ((int slider, string colour) in new[] { (50, "0.500, 0.500, 0.000"), (150, "0.000, 0.500, 0.500"), (350, "0.500, 0.960, 0.008"), (450, "0.500, 0.500, 0.000"), (650, "1.000, 0.920, 0.016") })
		{
			Run("slide slid " + slider, "wait 0.1");
			Assert.Equal("RGBA(" + colour + ", 1.000)", Get<Humo>("Humo").col.ToString());
		}
	}

	// In these two the flyer circles away from the ridge, so that only combos pay.
	[Fact]
	public void SwipesCountOnlyPastTheirThresholds()
	{
		// With the flyer turned away, (5, 9) and (2, 2) add no combo, while (2, 9) and then (-9,
		// 2), played as Left, each count.
		string o = Fly("tilt -0.5 0 0", "swipe 5 9", "swipe 2 2", "show", "swipe 2 9", "show", "wait 2", "swipe -9 2", "show");
		Assert.Equal(new[] { "", "1", "2" }, Values(o, "CombosCount"));
		Assert.True(Get<Animator>("ContollerAnim").GetBool("Left"));
	}

	[Fact]
	public void CombosPayThirtyEachFourSecondsAfterTheLast()
	{
		// Combos are paid 4 s after the last one: at 3.8 s the count is 2 and nothing is paid, and
		// at 4.1 s 2 × 30 = 60 coins are paid and the count is 0.
		string o = Fly("tilt -0.5 0 0", "swipe 0 50", "wait 2.1", "swipe 0 -50", "wait 3.8", "show", "wait 0.3", "show");
		Assert.Equal(new[] { "2", "0" }, Values(o, "CombosCount"));
		Assert.Equal(new[] { "0", "60" }, Values(o, "ValorDinero"));
	}

	[Fact]
	public void ChuteBanksProximityTimesTheMultiplier()
	{
		string o = Fly("wait 5", "show", "click Player OpenParachute", "wait 0.02");
		// Value is the shown proximity plus 2; coins gain value / 10 × ((value + 100) / 100) in
		// whole numbers, so 150 gives 15 × 2 = 30, and score gains the value itself.
		int value = int.Parse(Values(o, "ValorProximidad")[0]) + 2, coins = int.Parse(Values(o, "ValorDinero")[0]), score = int.Parse(Values(o, "ValorScore")[0]);
		Assert.Equal(coins + value / 10 * ((value + 100) / 100), int.Parse(Shown("ValorDinero")));
		Assert.Equal(score + value, int.Parse(Shown("ValorScore")));
		Assert.Equal(("1", "1"), (Shown("ValorProximidad"), Shown("ProxM")));
	}

	[Fact]
	public void SmokeUsesNeverGoBelowZero()
	{
		Fly("wait 0.5", "click Player OpenParachute");
		Assert.Equal(0, Saved("HUMO"));
		Run("wait 0.1");
		Assert.Equal("Usos restantes : 0", Shown("USOS"));
		Assert.True(Object("ComprarHumo").activeSelf);
	}

	[Fact]
	public void AnUnknownLanguageValueChangesNoText()
	{
		Save("IDIOMA", 5);
		Run("wait 0.1");
		Assert.True(Object("Idiomas").activeSelf);
		Assert.Equal("", Shown("ComprarLugar"));
		Run("click Mapa Volar", "wait 0.2");
		Assert.Equal("", Shown("MensajeText"));
	}

	[Fact]
	public void NoPlaceNamedLikePlaceToFlyLeavesTheFlyerWhereTheSceneHasIt()
	{
		// Mapa is loaded directly with an unknown PlaceToFly; after two frames Player and
		// posIniTransform keep their scene positions.
		Run();
		PlayerPrefs.SetString("PlaceToFly", "Nowhere");
		Application.LoadLevel("Mapa");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(new Vector3(0, 1000, 0), Object("Player").transform.position);
		Assert.Equal(Vector3.zero, Object("posIniTransform").transform.position);
	}
}
