/*
 * These tests set volumes on the startup scene's carrier, then load UpsellScene and take its
 * UpsellScreenManager. They check what the scene sets up on entry, that Play deletes the demo save
 * and returns to the startup scene, and how encouragement values are recorded.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The upsell screen, started from the host's scene table.
public class UpsellTests : GameTest
{
	private readonly UpsellScreenManager upsell;

	public UpsellTests()
	{
		Load("StartupScene");
		// Volumes below 1 here make it visible that the upsell scene's own demo carrier, not this
		// one, sets the listener and the sound manager to 1.
		Carrier.VolumeMaster = 0.5f;
		Carrier.EffectsVolumeMaster = 0.25f;
		Load("UpsellScene");
		upsell = GameObject.Find("UpsellScreenManager").GetComponent<UpsellScreenManager>();
	}

	[Fact]
	public void UpsellScreenRunsOnADemoCarrierAndPlayReturnsToStartUp()
	{
		Assert.True(Carrier.DemoMode);
		Assert.Equal("default", Carrier.ProfileName);
		Assert.Equal(1, Engine.Objects.Count(o => o.name == "InfoCarrier"));
		Assert.Equal(3, Engine.Objects.Count(o => o.name == "textures/UI/panels/ScoreAtlas"));
		foreach (Type t in new[] { typeof(SaveLoadHandler), typeof(SystemHandler), typeof(MouseOverHandler), typeof(StatsHandler), typeof(AnimationHandler), typeof(SoundHandler) })
		{
			Assert.NotNull(EventManager.GetHandlerByType(t));
		}
		// The new carrier's volumes are pushed to the listener and the sound manager.
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(1, SoundManager.GetSoundManager().Volume);
		Assert.Equal("PaperShuffle", SoundManager.GetSoundManager().LastSound);

		// A demo save is planted so that clicking Play can be seen deleting it.
		PlayerPrefs.SetString(SaveData.PrefsKey("demo"), new SaveData().ToString());
		GameObject play = GameObject.Find("PaperTextButton Play!");
		// The button is expected at x = 26.1666667 − 3.5 = 22.6666667, checked to four decimals.
		Assert.Equal(26.1666667f - 3.5f, play.transform.position.x, 4);
		Scenes.Click("PaperTextButton Play!");

		Assert.False(PlayerPrefs.HasKey(SaveData.PrefsKey("demo")));
		Assert.Equal("StartupScene", Application.loadedLevelName);
		Assert.False(Carrier.DemoMode);
	}

	[Fact]
	public void EncouragementKeepsTheHighestValueOutsideTutorials()
	{
		// A lower value does not replace a higher one: 5 then 3 keeps 5, while 8 replaces it.
		upsell.UpdateEncouragementData("kills", 5);
		upsell.UpdateEncouragementData("kills", 3);
		Assert.Equal(5, Carrier.EncouragementValues["kills"]);
		upsell.UpdateEncouragementData("kills", 8);
		Assert.Equal(8, Carrier.EncouragementValues["kills"]);

		// In a tutorial dungeon, every update is ignored, even one for a key not yet present.
		Carrier.Dungeon = typeof(TutorialDungeonLiveFire);
		upsell.UpdateEncouragementData("kills", 20);
		upsell.UpdateEncouragementData("gold", 1);
		Assert.Equal(8, Carrier.EncouragementValues["kills"]);
		Assert.False(Carrier.EncouragementValues.ContainsKey("gold"));
	}
}
