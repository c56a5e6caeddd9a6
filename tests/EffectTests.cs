/*
 * Tests of a hero's effects and of the accolades, on a tutorial fighter started by the
 * constructor. Effects are added, checked and removed by type through the player's effect list,
 * which counts applications per type. Sounds and icon removal are checked only after a frame has
 * run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Effects on a hero's effect list, and the accolades.
public class EffectTests : GameTest
{

	public EffectTests()
	{
		player = GameplayTests.Play(typeof(ClassTutorialFighter));
	}

	[Fact]
	public void EffectsCountTheirApplicationsAndGoWhenNoneAreLeft()
	{
		player.Effects.AddEffect(typeof(CorrodedEffect));
		player.Effects.AddEffect(typeof(CorrodedEffect));
		// A second application of the same type raises the count instead of adding another effect.
		Assert.Equal(2, player.Effects.GetEffect(typeof(CorrodedEffect)).EffectCount);
		Assert.Equal("Corroded", player.Effects.GetEffect(typeof(CorrodedEffect)).ShortDescription);

		player.Effects.RemoveEffect(typeof(CorrodedEffect));
		Assert.True(player.Effects.CheckEffect(typeof(CorrodedEffect)));
		player.Effects.RemoveEffect(typeof(CorrodedEffect));
		Assert.False(player.Effects.CheckEffect(typeof(CorrodedEffect)));
		// Removing an effect that is already gone is allowed and throws nothing.
		player.Effects.RemoveEffect(typeof(CorrodedEffect));

		// The stone skin boon starts at three, so its first application makes four.
		player.Effects.AddEffect(typeof(StoneSkinBoonEffect));
		Assert.Equal(4, player.Effects.GetEffect(typeof(StoneSkinBoonEffect)).EffectCount);
	}

	[Fact]
	public void BerserkerPercentagesAddUp()
	{
		player.Effects.AddEffect(typeof(BerserkerEffect));
		player.Effects.AddEffectInstance(typeof(BerserkerEffect), new BerserkerEffect(player.Effects, 0.25f));

		BerserkerEffect berserk = (BerserkerEffect)player.Effects.GetEffect(typeof(BerserkerEffect));
		// The instance's 0.25 is added to the effect already there, so the one added by type
		// starts at 0.5, giving 0.75.
		Assert.Equal(0.75f, berserk.berserkPercentage);
		Assert.Equal(2, berserk.EffectCount);
		// The summed share is shown as a whole percentage.
		Assert.Equal("Berserk 75%", berserk.ShortDescription);
		Assert.Equal("Berserk: a share more damage.", berserk.CodexDescription);
	}

	[Fact]
	public void BlessStrikeGivesMagicDamageOnlyToThePlayer()
	{
		player.Effects.AddEffect(typeof(BlessStrikeEffect));
		// On the player, bless strike brings magic damage with it, and removing bless strike
		// removes that too.
		Assert.True(player.Effects.CheckEffect(typeof(MagicDamageEffect)));
		player.Effects.RemoveEffect(typeof(BlessStrikeEffect));
		Assert.False(player.Effects.CheckEffect(typeof(MagicDamageEffect)));

		EnemyBase enemy = new GameObject("Enemy").AddComponent<Goblin>();
		enemy.Effects.AddEffect(typeof(BlessStrikeEffect));
		// On an enemy, the same effect brings no magic damage.
		Assert.False(enemy.Effects.CheckEffect(typeof(MagicDamageEffect)));
	}

	[Fact]
	public void BloodPowerPlaysBuffAndDebuffSounds()
	{
		player.Effects.AddEffect(typeof(BloodPowerEffect));
		Engine.RunFrame();
		// The sound is checked after a frame, which the tests here always run before reading it.
		Assert.Equal("Buff", SoundManager.GetSoundManager().LastSound);

		player.Effects.RemoveEffect(typeof(BloodPowerEffect));
		Engine.RunFrame();
		Assert.Equal("Debuff", SoundManager.GetSoundManager().LastSound);
	}

	[Fact]
	public void IconHasBorderTooltipAndCornerText()
	{
		MagicResistBoonEffect boon = new MagicResistBoonEffect(player.Effects, -15);
		Assert.Equal("Boon: magic resistance down 15%.", boon.Description);

		SpriteBase icon = boon.GetSprite(false);
		Assert.Equal(47113, icon.spriteNumber);
		SpriteBase[] children = icon.transform.Cast<Transform>().Select(t => t.GetComponent<SpriteBase>()).Where(c => c != null).ToArray();
		Assert.Contains(children, s => s.spriteNumber == (47104 | Item.AffixSetBand.QUEST));
		ButtonBase button = icon.transform.Cast<Transform>().Select(t => t.GetComponent<ButtonBase>()).Single(b => b != null);
		// The tooltip is the description with a leading line break.
		Assert.Equal("\n" + boon.Description, button.ToolTip);
		TextMeshBase corner = icon.transform.Cast<Transform>().Select(t => t.GetComponent<TextMeshBase>()).First(t => t != null);
		Assert.Equal("-15", corner.Text);
		// Asking again with true returns the same icon object that was already built.
		Assert.Same(icon, boon.GetSprite(true));

		boon.ClearElements();
		Engine.RunFrame();
		// Clearing the effect's elements destroys its icon by the next frame.
		Assert.True(icon == null);
	}

	[Fact]
	public void AccoladesGiveTheirTextsScoreSpriteAndFlag()
	{
		CheekyAccolade cheeky = new CheekyAccolade();
		Assert.Equal("Cheeky", cheeky.Name);
		Assert.Equal(10, cheeky.Score);
		Assert.Equal(AccoladesEnum.Cheeky, cheeky.FlagEnum);
		Assert.Equal(62464, cheeky.GetSprite().spriteNumber);

		TankAccolade tank = new TankAccolade();
		Assert.Equal("Tank", tank.Name);
		Assert.Equal(2000, tank.Score);
		Assert.Equal(AccoladesEnum.None, tank.FlagEnum);
		Assert.Equal(9224, tank.GetSprite().spriteNumber);

		AccoladeBase[] all = { new FaithlessAccolade(), new MaxLevelAccolade(), new NoConversionAccolade(), new NoSpendingAccolade(), new PotionAccolade(),
			new PuristAccolade(), new SpecialistAccolade(), new UnstoppableAccolade(), new ViciousAccolade(), new WarmongerAccolade(),
			new HealthPotionAccolade(), new ManaPotionAccolade(), new ManaBurnAccolade(), new PoisonAccolade() };
		// Only the joined name and description must be non-empty, so either one alone may be
		// empty.
		Assert.All(all, a => Assert.False(string.IsNullOrEmpty(a.Name + a.Description)));
		// The first ten accolades have distinct flags; the last four are not checked.
		Assert.Equal(10, all.Take(10).Select(a => a.FlagEnum).Distinct().Count());
	}
}
