/*
 * Tests that feed animation events to the animation handler in a fighter's gameplay scene and
 * check which animation objects appear, where they sit and when they leave. Each test starts from
 * the game the constructor begins, queues events with the base class's Handle, which runs one
 * frame, and then advances time with Seconds. Anims and Find read the engine's live objects and a
 * component tree, so a check sees only what exists after the last frame that ran. Enemy puts a
 * goblin on the shared cell, which most events also target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The animation handler builds and plays each animation in a started gameplay scene.
public class AnimationTests : GameTest
{
	/// <summary>
	/// Grid of the started level; Enemy places onto it, and the death test checks that the fader is
	/// parented to its transform.
	/// </summary>
	private readonly GridLevel grid;
	/// <summary>
	/// Shared target cell; the death test expects the fader at local (5, 6, -1), this cell pushed
	/// to z -1.
	/// </summary>
	private static readonly GridPos cell = new GridPos(5, 6);

	/// <summary>
	/// Runs after GameTest's constructor has reset the engine, so the grid is read only once this
	/// test's own play has started.
	/// </summary>
	public AnimationTests()
	{
		player = GameplayTests.Play(typeof(ClassFighter));
		grid = GameManager.gridManager.CurrentGrid;
	}

	/// <summary>
	/// Takes each live object's component of type T as an AnimBase and drops objects without one;
	/// called with AnimBase it counts every animation, and with a subclass it counts only that
	/// kind.
	/// </summary>
	private static List<AnimBase> Anims<T>() where T : AnimBase
	{
		return Engine.Objects.Select(o => (AnimBase)o.GetComponent<T>()).Where(a => a != null).ToList();
	}

	/// <summary>
	/// Depth-first search that returns the root's own component if it has one, otherwise the first
	/// match in child order, because once own is set the ?? skips the remaining children; it
	/// returns null when nothing matches.
	/// </summary>
	private static T Find<T>(Component _root) where T : Component
	{
		T own = _root.GetComponent<T>();
		foreach (Transform child in _root.transform)
		{
			own = own ?? Find<T>(child);
		}
		return own;
	}

	private static void Seconds(float _seconds)
	{
		// Rounds up, so the time asked for always passes; with a step of 0.02, for example, 0.55
		// seconds runs 28 frames.
		Engine.RunFrames(Mathf.CeilToInt(_seconds / Time.deltaTime));
	}

	/// <summary>
	/// Builds a new goblin on every call, so each test that calls it gets its own enemy on the
	/// shared cell.
	/// </summary>
	private EnemyBase Enemy()
	{
		EnemyBase enemy = new GameObject("Enemy").AddComponent<Goblin>();
		grid.PlaceEnemy(enemy, cell.x, cell.y);
		return enemy;
	}

	/// <summary>
	/// The returned types must match the handler's typeList exactly, as the first test checks, so a
	/// type added to the handler needs an instance here; the bar's maximum and width feed the two
	/// bar-losing events.
	/// </summary>
	private GameEvent[] EveryListedEvent()
	{
		EnemyBase enemy = Enemy();
		StatBar bar = new GameObject("Bar").AddComponent<StatBar>();
		bar.MaxValue = 10;
		bar.Width = 3;
		InterfaceAnchor anchor = GameManager.interfaceManager.GetInterfaceAnchor("PlayerPietyDisplay");
		return new GameEvent[]
		{
			new AnimResetFrameInfoEvent(), new AnimSliceEvent(cell, new Vector3(-1, 0, 0), Quaternion.identity, true, true, false, 0.1f),
			new AnimGodAngerEvent(), new AnimBossKillEvent(cell, 0), new AnimTrophyHighlightEvent(grid, cell, 0), new AnimIllusionKillEvent(cell, 0),
			new AnimBlinkEvent(cell, 0), new AnimRetaliateEvent(cell, 0), new AnimTextFadeEvent("Hit!", new Vector3(3, 3, -3), 10, 0),
			new AnimClearMouseEvent(), new AnimPoisonEvent(cell, 0), new AnimFireballEvent(cell, 0), new AnimKnockBackEvent(cell, 0),
			new AnimTeleportEvent(cell, new GridPos(7, 7), 0), new AnimHealEvent(cell, 0), new AnimDodgeEvent(cell, 0),
			new AnimRetreatEvent(cell, new GridPos(4, 4), 0), new AnimRevealGlyphEvent(cell, 0), new AnimRevealBloodPowerGlyphEvent(cell, 0),
			new AnimRevealEvent(cell, SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(2048)), new AnimRevealEdgeEvent(grid, cell, SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(2048)),
			new AnimFirstStrikeEvent(cell, 0), new AnimLowerResistEvent(cell, 0), new AnimWeakenEvent(cell, 0), new AnimDeathProtectLoadEvent(cell, 0),
			new AnimDeathProtectTriggerEvent(cell, 0), new AnimWallDestructionEvent(cell, 0), new AnimFreezeEvent(cell, 0), new AnimConcealEvent(cell, 0),
			new AnimLevelUpEvent(5, 6, 0), new AnimHealthRegenEvent(cell, cell, 2, 0), new AnimPoisonRegenEvent(cell, cell, 0), new AnimManaRegenEvent(cell, cell, 2, 0),
			new AnimManaburnRegenEvent(cell, cell, 0), new AnimEnemyHealthRegenEvent(enemy, cell, 2, true, 0), new AnimAllowStatUpdatesEvent(true),
			new AnimHealthStatUpdateEvent(3, 0), new AnimManaStatUpdateEvent(-2, 0), new AnimAttackStatUpdateEvent(1, true, 0), new AnimConversionStatUpdateEvent(5, 0),
			new AnimPietyStatUpdateEvent(1, 0), new AnimGoldStatUpdateEvent(10, 0), new AnimPietyTrailEvent(cell, anchor, 2, 0), new AnimBuildingBuildEvent(),
			new AnimEnemyDeathEvent(enemy, cell, 4, 0), new AnimPlayerDeathEvent(player, cell, 0.1f), new AnimPlayerMoveEvent(player, cell),
			new AnimSecretRevealEvent(grid, cell, 0), new AnimBloodPowerOnEvent(cell, 0), new AnimBloodPowerOffEvent(cell, 0), new AnimMightLoadEvent(cell, 0),
			new AnimManaBurnEvent(cell, 0), new AnimGoldPickupEvent(cell, new Vector3(-1, 0, 0), 0), new AnimCorrosionEvent(cell, 0), new AnimPetrifyEffectEvent(cell, 0),
			new AnimEnemyBurnEvent(enemy, cell, true, 0), new AnimSpellLoadEvent(AnimGeneral.CreateNew(true)), new AnimFireballLoadEvent(), new AnimTeleportLoadEvent(), new AnimWallBlastSparkEvent(0),
			new AnimCastFailEvent(cell, 0), new AnimSlayEvent(cell, 0), new AnimDragCastEvent(2, 3, 0), new AnimGodDiscoveryEvent(cell, 0),
			new AnimLoseHealthBarEvent(bar, 8, 5), new AnimLoseManaBarEvent(bar, 6, 4), new AnimConversionTrailEvent(new Vector3(1, 1, -3), new Vector3(9, 4, -3)),
			new ResetFrameStateEvent("Deaths"), new AnimSetActionButtonEvent(bar, 0), new AnimClearMouseEvent()
		};
	}

	[Fact]
	public void EveryListedEventBuildsItsAnimationAndItEnds()
	{
		AnimationHandler handler = (AnimationHandler)EventManager.GetHandlerByType(typeof(AnimationHandler));
		GameEvent[] events = EveryListedEvent();
		// Both sides are sorted by name, and Distinct collapses the clear-mouse event, which is
		// listed twice.
		Assert.Equal(handler.typeList.OrderBy(t => t.Name), events.Select(e => e.GetType()).Distinct().OrderBy(t => t.Name));

		Handle(events);
		// More than 50 animations exist after the single frame that Handle runs.
		Assert.True(Anims<AnimBase>().Count > 50);

		Seconds(25);
		// What is left was played to stay: streams and sprites that are not destroyed when done.
		Assert.All(Anims<AnimBase>(), a => Assert.False(a.IsPlaying));
		// No gore survives the 25 seconds.
		Assert.Empty(Anims<AnimGib>());
	}

	[Fact]
	public void EnemyDeathFadesTheEnemyThenScattersGore()
	{
		EnemyBase enemy = Enemy();
		// The fader stays for this delay before the gore shows, which the checks at 0.55 seconds
		// depend on.
		enemy.HitDelay = 0.5f;

		Handle(new AnimEnemyDeathEvent(enemy, cell, 16, 0));
		AnimBase fader = Assert.Single(Anims<AnimGeneral>());
		Assert.Same(grid.transform, fader.transform.parent);
		Assert.Equal(new Vector3(cell.x, cell.y, -1), fader.transform.localPosition);
		Assert.NotEmpty(Anims<AnimGib>());
		// Gore is built together with the fader but kept hidden.
		Assert.All(Anims<AnimGib>(), g => Assert.False(g.Visible));

		// 0.55 seconds is just past the 0.5 delay, so the fader is gone and the gore is showing.
		Seconds(0.55f);
		Assert.Empty(Anims<AnimGeneral>());
		Assert.All(Anims<AnimGib>(), g => Assert.True(g.Visible));
		// About 1.65 seconds in all is enough for the gore to go as well.
		Seconds(1.1f);
		Assert.Empty(Anims<AnimGib>());
	}

	[Fact]
	public void AtMostThreeDeathsAFrameDrawGore()
	{
		EnemyBase enemy = Enemy();
		// A one-second delay keeps every fader alive across the next frame, so the count at the
		// end is cumulative.
		enemy.HitDelay = 1;

		Handle(Enumerable.Range(0, 5).Select(i => (GameEvent)new AnimEnemyDeathEvent(enemy, cell, 1, 0)).ToArray());
		// Five deaths in one frame draw only three faders.
		Assert.Equal(3, Anims<AnimGeneral>().Count);

		// A new frame resets the cap, so a sixth death adds a fourth fader to the three still
		// alive.
		Engine.RunFrame();
		Handle(new AnimEnemyDeathEvent(enemy, cell, 1, 0));
		Assert.Equal(4, Anims<AnimGeneral>().Count);
	}

	[Fact]
	public void LoadedSpellFollowsTheMouseUntilCleared()
	{
		Handle(new AnimFireballLoadEvent());
		Engine.RunFrame();
		AnimBase fireball = Anims<AnimParticles>().Single(a => a.transform.parent == GameManager.mouseFollower.transform);
		// The mouse-following fireball is one of three particle animations.
		Assert.Equal(3, Anims<AnimParticles>().Count);

		Handle(new AnimTeleportLoadEvent());
		Engine.RunFrame();
		// Loading teleport destroys the fireball; Unity's overloaded == reports a destroyed object
		// as null.
		Assert.True(fireball == null);
		AnimBase teleport = Assert.Single(Anims<AnimParticles>());

		Input.mousePosition = new Vector3(300, 150, 0);
		Engine.RunFrame();
		Handle(new AnimWallBlastSparkEvent(0));
		// The spark lands where the mouse follower sits; the test expects screen point (300, 150)
		// to map to world (10, 5, 0).
		Assert.Equal(new Vector3(10, 5, 0), Assert.Single(Anims<AnimGeneral>()).transform.position);

		Handle(new AnimClearMouseEvent());
		Engine.RunFrame();
		// Clearing the mouse destroys the loaded teleport particles.
		Assert.True(teleport == null);
	}

	[Fact]
	public void RevealedTileFliesAwayFromTheHeroAndGoes()
	{
		SpriteBase tile = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(2048);
		grid.AddChild(tile);
		tile.transform.localPosition = new Vector3(14, 10, 0);

		Handle(new AnimRevealEvent(new GridPos(14, 10), tile));
		Engine.RunFrame();
		AnimBase flight = Assert.Single(Anims<AnimGeneral>());
		// The flight animation takes the tile as its child and carries it.
		Assert.Same(flight.transform, tile.transform.parent);
		Seconds(0.3f);
		// After 0.3 seconds the tile has moved in +x past 14.5 and faded below 0.75 alpha.
		Assert.True(flight.transform.position.x > 14.5f);
		Assert.True(tile.renderer.material.color.a < 0.75f);

		Seconds(0.8f);
		// By 1.1 seconds the tile itself is destroyed.
		Assert.True(tile == null);
	}

	[Fact]
	public void StatUpdatesStaggerAndCanBeSwitchedOff()
	{
		Handle(new AnimHealthStatUpdateEvent(3, 0), new AnimManaStatUpdateEvent(-2, 0), new AnimGoldStatUpdateEvent(5, 0));
		List<AnimBase> numbers = Anims<AnimGeneral>();
		Assert.Equal(3, numbers.Count);
		// A positive change is shown with a plus sign.
		Assert.Equal("+3", Find<TextMesh>(numbers[0]).text);

		// Each number shows about 0.45 seconds after the one before it: one at 0.46, two at 0.91,
		// three at 1.36.
		Seconds(0.46f);
		Assert.Equal(1, numbers.Count(n => n.Visible));
		Seconds(0.45f);
		Assert.Equal(2, numbers.Count(n => n.Visible));
		Seconds(0.45f);
		Assert.Equal(3, numbers.Count(n => n.Visible));
		Seconds(3);
		Assert.Empty(Anims<AnimGeneral>());

		// The stagger has drained, so a new update starts after one step again.
		Handle(new AnimAllowStatUpdatesEvent(false), new AnimHealthStatUpdateEvent(1, 0));
		// While updates are switched off, no number is built at all.
		Assert.Empty(Anims<AnimGeneral>());
		Handle(new AnimAllowStatUpdatesEvent(true), new AnimHealthStatUpdateEvent(1, 0));
		AnimBase number = Assert.Single(Anims<AnimGeneral>());
		Seconds(0.46f);
		// Once switched back on, the number is visible after the first 0.46-second step.
		Assert.True(number.Visible);
	}

	[Fact]
	public void CorrosionBubblesOncePerFrame()
	{
		Handle(new AnimCorrosionEvent(cell, 0), new AnimCorrosionEvent(cell, 0));
		// Two corrosion events in the same frame give only one set of bubbles, whose size is kept
		// here.
		int bubbles = Anims<AnimParticles>().Count;
		Assert.True(bubbles > 0);

		Engine.RunFrame();
		Handle(new AnimCorrosionEvent(cell, 0));
		// An event in the next frame adds a second set of the same size.
		Assert.Equal(2 * bubbles, Anims<AnimParticles>().Count);
	}

	[Fact]
	public void PietyTrailsFlyToTheirAnchor()
	{
		InterfaceAnchor anchor = GameManager.interfaceManager.GetInterfaceAnchor("PlayerPietyDisplay");

		Handle(new AnimPietyTrailEvent(cell, anchor, 3, 0));
		List<AnimBase> trails = Anims<AnimVelocityTrail>();
		// The count argument gives one trail each.
		Assert.Equal(3, trails.Count);

		Seconds(3);
		Assert.All(trails, t => Assert.True(((AnimVelocityTrail)t).arrived));
		// Casting to Vector2 drops z, so only the distance across the screen must be within 3
		// units of the anchor's centre.
		Assert.All(trails, t => Assert.InRange(((Vector2)(t.transform.position - anchor.CenterPointWorld)).magnitude, 0, 3));
	}

	[Fact]
	public void TextFadeIsCentredAndGoes()
	{
		Handle(new AnimTextFadeEvent("Hit!", new Vector3(3, 3, -3), 0, 0.2f));
		AnimBase fade = Assert.Single(Anims<AnimColor>());
		TextMesh text = Find<TextMesh>(fade);
		Assert.Equal("Hit!", text.text);
		// The text is centred on x 3: its left edge is 3 minus half its rendered width, checked to
		// 3 decimals.
		Assert.Equal(3 - text.renderer.bounds.size.x / 2, fade.transform.position.x, 3);

		Seconds(0.6f);
		// The fade has begun by 0.6 seconds, and by 0.8 seconds the object is destroyed.
		Assert.True(text.color.a < 1);
		Seconds(0.2f);
		Assert.True(fade == null);
	}
}
