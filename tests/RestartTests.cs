/*
 * Checks the two restart paths from a running fighter game. The constructor gives the carrier a
 * profile, 100 kingdom gold, a run id and two preparations costing 30 and 50, so restarting the
 * run costs 80. A profile restart resets the carrier and returns to the startup scene. A run
 * restart asks for confirmation and then either pays for the preparations again or wipes them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Restarting with a profile, and restarting a run through the confirmation panel.
public class RestartTests : GameTest
{
	public RestartTests()
	{
		GameplayTests.Play(typeof(ClassFighter));
		Carrier.ProfileName = "hero";
		Carrier.SaveData = new SaveData { KingdomGold = 100 };
		Carrier.ClassName = "Fighter";
		Carrier.RunGuid = "run-1";
		Carrier.Preparations.Add(new GlyphMagnet_Extra { Cost = 30 });
		Carrier.Preparations.Add(new GlyphMagnet_Defend { Cost = 50 });
	}

	[Fact]
	public void RestartWithProfileResetsTheCarrierAndStartsOver()
	{
		Carrier.ReturnedFromDungeon = true;
		Carrier.EncouragementValues["kills"] = 3;
		Carrier.AttackSelectMode = SelectModeEnum.RadialMenu;

		Handle(new RestartWithProfileEvent("other"));
		Engine.RunFrame();

		Assert.Equal("StartupScene", Application.loadedLevelName);
		Assert.Equal("other", Carrier.ProfileName);
		Assert.False(Carrier.ReturnedFromDungeon);
		Assert.True(Carrier.ForceQuestRefresh);
		Assert.Null(Carrier.SaveData);
		Assert.Null(Carrier.EncouragementValues);
		// Assert.All also passes on an empty list, so this only checks the tasks that are there.
		Assert.All(Carrier.ActiveAdvisorTasks, task => Assert.Equal(typeof(Goblin), task.Monster.type));
		Assert.Equal(SelectModeEnum.Reset, Carrier.AttackSelectMode);
	}

	[Fact]
	public void RestartRunWithMoneyPaysForThePreparationsAgain()
	{
		Handle(new RestartRunEvent(true, false));
		Assert.Equal("Restart this run? Your preparations are paid for again.", GameObject.Find("ConfirmationPanel").transform.GetChild(0).GetComponent<TextMesh>().text);

		// The OK button is found by its object name.
		Scenes.Click("PaperTextButton OK");

		Assert.Equal("GameplayScene", Application.loadedLevelName);
		// 100 gold minus 30 and 50 leaves 20, both on the carrier and in the profile saved under
		// the hero's key.
		Assert.Equal(20, Carrier.SaveData.KingdomGold);
		Assert.Equal(20, SaveData.FromString(PlayerPrefs.GetString(SaveData.PrefsKey("hero"))).KingdomGold);
		Assert.Equal(2, Carrier.Preparations.Count);
		Assert.True(Carrier.DungeonRunData.Escape);
		// The ended run keeps the old run id, the escape and the class, and the carrier's run id
		// is cleared.
		Assert.Equal("run-1", Carrier.DungeonRunData.RunGuid);
		Assert.Equal(typeof(ClassFighter), Carrier.DungeonRunData.Class.type);
		Assert.Null(Carrier.RunGuid);
		Assert.StartsWith("RunEnd;Retreated from", PlayerPrefs.GetString("dd_stats"));
		Assert.NotNull(GameManager.player);
	}

	[Fact]
	public void RestartRunWithoutMoneyWipesThePreparations()
	{
		// 79 is one short of the 80 the preparations cost.
		Carrier.SaveData.KingdomGold = 79;

		Handle(new RestartRunEvent(true, false));
		Assert.Contains("cleared", GameObject.Find("ConfirmationPanel").transform.GetChild(0).GetComponent<TextMesh>().text);
		Scenes.Click("PaperTextButton OK");

		Assert.Equal("GameplayScene", Application.loadedLevelName);
		// The paid preparations are replaced by a single PotionSlot, no gold is taken, and nothing
		// is saved under the profile key.
		Assert.IsType<PotionSlot>(Assert.Single(Carrier.Preparations));
		Assert.Equal(79, Carrier.SaveData.KingdomGold);
		Assert.False(PlayerPrefs.HasKey(SaveData.PrefsKey("hero")));
	}
}
