/*
 * Uses potions, kegs, equipment and a scroll from the hero's inventory and checks health, poison,
 * charges, value, stat bonuses and which items are left.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The items used from the hero's inventory in a started gameplay scene.
public class ItemTests : GameTest
{
	[Fact]
	public void HealthPotionCuresThenHealsAndIsUsedUp()
	{
		HealthPotionItem potion = Give<HealthPotionItem>();
		player.Health = 2;
		player.Effects.AddEffect(typeof(PoisonPlayerEffect));
		// Two poison stacks are added, and one quaff clears both.
		player.Effects.AddEffect(typeof(PoisonPlayerEffect));

		Use(potion);

		Assert.Equal(0, potion.Charges);
		Assert.Equal(0, potion.Value);
		Assert.DoesNotContain(potion, player.Inventory.Items);
		Assert.False(player.Effects.CheckEffect(typeof(PoisonPlayerEffect)));
		// Health rises from 2 to 10, and the used-up potion leaves the inventory.
		Assert.Equal(10, player.Health);
		Assert.Equal("PotionQuaff", SoundManager.GetSoundManager().LastSound);
	}

	[Fact]
	public void PotionValueNeverGoesBelowZeroAndPowerChangesTheHeal()
	{
		HealthPotionItem potion = Give<HealthPotionItem>(typeof(ClassChemist));
		potion.Value = 4;
		player.Health = 1;

		Use(potion);

		// Value 4 drops to 0 and no lower, and the chemist's potion heals 7, from 1 to 8.
		Assert.Equal(0, potion.Value);
		Assert.Equal(8, player.Health);

		potion.MouseOverItem();
		// Hovering queues one simulated quaff, and running a frame afterwards leaves health at 8.
		Assert.IsType<QuaffHealthPotionEvent>(Assert.Single(EventManager.SimulatedEvents));
		Engine.RunFrame();
		Assert.Equal(8, player.Health);
	}

	[Fact]
	public void KegsTurnIntoThreePotions()
	{
		KegOHealthItem health = Give<KegOHealthItem>();
		KegOManaItem mana = new KegOManaItem();
		player.Inventory.AddItem(mana);

		Use(health);
		Use(mana);

		// Each keg becomes three potions of its kind. The names are sorted so that item order
		// doesn't matter.
		Assert.Equal("HealthPotionItem,HealthPotionItem,HealthPotionItem,ManaPotionItem,ManaPotionItem,ManaPotionItem",
			string.Join(",", player.Inventory.Items.Select(i => i.GetType().Name).OrderBy(n => n)));
	}

	[Fact]
	public void HelmetAndPendantAddStatsAndTakeThemBack()
	{
		HeroHelmetItem helmet = Give<HeroHelmetItem>();
		HealthPendantItem pendant = new HealthPendantItem();
		player.Inventory.AddItem(pendant);
		Assert.Equal(11, player.ManaMax);
		Assert.Equal(25, player.HealthMax);
		// Together the two items add 1 max mana, 15 max health and 2 base damage.
		Assert.Equal(7, player.BaseDamage);

		player.Mana = 11;
		// Both removals are handled together, and mana at 11 is brought down to the new maximum of
		// 10.
		Handle(new InventoryRemoveItemEvent(player, helmet), new InventoryRemoveItemEvent(player, pendant));

		Assert.Equal(10, player.ManaMax);
		Assert.Equal(10, player.Mana);
		Assert.Equal(10, player.HealthMax);
		Assert.Equal(5, player.BaseDamage);
		Assert.Empty(player.Inventory.Items);
	}

	[Fact]
	public void HelmetLeavesAtLeastOneMaxMana()
	{
		HeroHelmetItem helmet = Give<HeroHelmetItem>();
		player.ManaMax = 1;
		// With max mana at 1, taking the helmet off leaves it at 1, not 0.
		player.Inventory.RemoveItem(helmet);
		Assert.Equal(1, player.ManaMax);
		Assert.Equal(1, player.Mana);
	}

	[Fact]
	public void AngerScrollCorrodesEveryEnemyThreeTimes()
	{
		AngerScrollItem scroll = Give<AngerScrollItem>();
		EnemyBase[] enemies = { new GameObject("A").AddComponent<Goblin>(), new GameObject("B").AddComponent<Goblin>() };
		GameManager.gridManager.CurrentGrid.PlaceEnemy(enemies[0], 0, 0);
		GameManager.gridManager.CurrentGrid.PlaceEnemy(enemies[1], 19, 19);

		Use(scroll);

		// Goblins in opposite corners, one far from the hero, both get three corroded stacks.
		Assert.All(enemies, e => Assert.Equal(3, e.Effects.GetEffect(typeof(CorrodedEffect)).EffectCount));
		Assert.DoesNotContain(scroll, player.Inventory.Items);
	}
}
