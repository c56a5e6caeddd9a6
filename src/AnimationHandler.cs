/*
 * Turns animation events into on-screen effects. The constructor fills typeList with event types,
 * and each ProcessGameEvent overload builds particle emitters, gib sprites, velocity trails or
 * floating text for one event and starts them after the event's delay, most often at a grid cell's
 * centre plus the current grid's world position. A few handlers share per-frame state. Enemy
 * deaths are capped at three per batch, corrosion draws once per batch, and stat-change pop-ups
 * are staggered through the shared statDelay. That state is cleared by ResetFrameStateEvent and
 * drained by AnimResetFrameInfoEvent, which these handlers queue themselves through
 * EventManager.AddNextFrameEvent. Spell-load effects are kept in mouseAnim and follow the mouse
 * until they are replaced or cleared.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Dispatches many animation event types to per-type ProcessGameEvent overloads; each handler
/// builds its particles, sprites, trails or text and schedules them with the event's delay. It
/// registers with priority 1.
/// </summary>
public class AnimationHandler : GameEventHandler
{
	/// <summary>
	/// The spell-load animation currently parented to GameManager.mouseFollower. It is set by the
	/// AnimSpellLoadEvent handler, destroyed when a new one replaces it or on AnimClearMouseEvent,
	/// and read by the wall-blast spark handler as the spark origin. It is null whenever nothing is
	/// loaded, and every reader checks for that.
	/// </summary>
	AnimBase mouseAnim;
	/// <summary>
	/// True from the first stat-update event of a batch until the queued "Reset" frame state clears
	/// it. While it is true, later stat updates neither queue another drain nor another reset, so
	/// one batch queues each of them at most once.
	/// </summary>
	private bool resetExpected = false;
	/// <summary>
	/// Cleared by the "Reset" frame state, but nothing ever sets it.
	/// </summary>
	private bool previousStatUpdateThisFrame = false;
	/// <summary>
	/// Gate for the six stat-update handlers (health, mana, attack, conversion, piety, gold), set
	/// only by AnimAllowStatUpdatesEvent. While it is false those handlers return before they touch
	/// statDelay or the reset flags.
	/// </summary>
	private bool statUpdateAnimationsAllowed = true;
	/// <summary>
	/// Seconds of stagger still pending for stat pop-ups. Each stat update adds one step to it and
	/// then uses the total as its own play delay, so pop-ups in one batch appear one after another.
	/// AnimResetFrameInfoEvent drains it by Time.deltaTime and clamps it at zero.
	/// </summary>
	private float statDelay = 0;
	/// <summary>
	/// Base spacing between successive stat pop-ups. With randomStatDelay added through float
	/// Random.Range, each step falls between 0.4 and 0.45 seconds.
	/// </summary>
	private float minStatDelay = 0.4f;
	private float randomStatDelay = 0.05f;
	/// <summary>
	/// Number of enemy deaths handled since the last "Deaths" reset. The first one queues that
	/// reset, and only the first three draw anything.
	/// </summary>
	private int numDeathsThisFrame = 0;


	/// <summary>
	/// Fills typeList with the event types this handler takes. ResetFrameStateEvent and
	/// AnimResetFrameInfoEvent are among them because handlers below queue those two events to
	/// clear or drain their own per-frame state.
	/// </summary>
	public AnimationHandler() : base( 1 )
	{
		typeList.Add( typeof( AnimResetFrameInfoEvent ) );
		typeList.Add( typeof( AnimSliceEvent ) );
		typeList.Add( typeof( AnimGodAngerEvent ) );
		typeList.Add( typeof( AnimBossKillEvent ) );
		typeList.Add( typeof( AnimTrophyHighlightEvent ) );
		typeList.Add( typeof( AnimIllusionKillEvent ) );
		typeList.Add( typeof( AnimBlinkEvent ) );
		typeList.Add( typeof( AnimRetaliateEvent ) );
		typeList.Add( typeof( AnimTextFadeEvent ) );
		typeList.Add( typeof( AnimSpellLoadEvent ) );
		typeList.Add( typeof( AnimClearMouseEvent ) );
		typeList.Add( typeof( AnimPoisonEvent ) );
		typeList.Add( typeof( AnimFireballEvent ) );
		typeList.Add( typeof( AnimKnockBackEvent ) );
		typeList.Add( typeof( AnimTeleportEvent ) );
		typeList.Add( typeof( AnimHealEvent ) );
		typeList.Add( typeof( AnimDodgeEvent ) );
		typeList.Add( typeof( AnimRetreatEvent ) );
		typeList.Add( typeof( AnimRevealGlyphEvent ) );
		typeList.Add( typeof( AnimRevealBloodPowerGlyphEvent ) );
		typeList.Add( typeof( AnimRevealEvent ) );
		typeList.Add( typeof( AnimRevealEdgeEvent ) );
		typeList.Add( typeof( AnimFirstStrikeEvent ) );
		typeList.Add( typeof( AnimLowerResistEvent ) );
		typeList.Add( typeof( AnimWeakenEvent ) );
		typeList.Add( typeof( AnimDeathProtectLoadEvent ) );
		typeList.Add( typeof( AnimDeathProtectTriggerEvent ) );
		typeList.Add( typeof( AnimWallDestructionEvent ) );
		typeList.Add( typeof( AnimFreezeEvent ) );
		typeList.Add( typeof( AnimConcealEvent ) );
		typeList.Add( typeof( AnimLevelUpEvent ) );
		typeList.Add( typeof( AnimHealthRegenEvent ) );
		typeList.Add( typeof( AnimPoisonRegenEvent ) );
		typeList.Add( typeof( AnimManaRegenEvent ) );
		typeList.Add( typeof( AnimManaburnRegenEvent ) );
		typeList.Add( typeof( AnimEnemyHealthRegenEvent ) );
		typeList.Add( typeof( AnimAllowStatUpdatesEvent ) );
		typeList.Add( typeof( AnimHealthStatUpdateEvent ) );
		typeList.Add( typeof( AnimManaStatUpdateEvent ) );
		typeList.Add( typeof( AnimAttackStatUpdateEvent ) );
		typeList.Add( typeof( AnimConversionStatUpdateEvent ) );
		typeList.Add( typeof( AnimPietyStatUpdateEvent ) );
		typeList.Add( typeof( AnimGoldStatUpdateEvent ) );
		typeList.Add( typeof( AnimPietyTrailEvent ) );
		typeList.Add( typeof( AnimBuildingBuildEvent ) );
		typeList.Add( typeof( AnimEnemyDeathEvent ) );
		typeList.Add( typeof( AnimPlayerDeathEvent ) );
		typeList.Add( typeof( AnimPlayerMoveEvent ) );
		typeList.Add( typeof( AnimSecretRevealEvent ) );
		typeList.Add( typeof( AnimBloodPowerOnEvent ) );
		typeList.Add( typeof( AnimBloodPowerOffEvent ) );
		typeList.Add( typeof( AnimMightLoadEvent ) );
		typeList.Add( typeof( AnimManaBurnEvent ) );
		typeList.Add( typeof( AnimGoldPickupEvent ) );
		typeList.Add( typeof( AnimCorrosionEvent ) );
		typeList.Add( typeof( AnimPetrifyEffectEvent ) );
		typeList.Add( typeof( AnimEnemyBurnEvent ) );
		typeList.Add( typeof( AnimFireballLoadEvent ) );
		typeList.Add( typeof( AnimTeleportLoadEvent ) );
		typeList.Add( typeof( AnimCastFailEvent ) );
		typeList.Add( typeof( AnimSlayEvent ) );
		typeList.Add( typeof( AnimDragCastEvent ) );
		typeList.Add( typeof( AnimGodDiscoveryEvent ) );
		typeList.Add( typeof( AnimLoseHealthBarEvent ) );
		typeList.Add( typeof( AnimLoseManaBarEvent ) );
		typeList.Add( typeof( AnimConversionTrailEvent ) );
		typeList.Add( typeof( ResetFrameStateEvent ) );
		typeList.Add( typeof( AnimWallBlastSparkEvent ) );
		typeList.Add( typeof( AnimSetActionButtonEvent ) );

	}

	/// <summary>
	/// Set after the first corrosion effect has been drawn and cleared by the "Corrosion" frame
	/// state. Corrosion events that arrive before that reset return without drawing.
	/// </summary>
	protected bool corrodedThisFrame = false;
	/// <summary>
	/// Cleared by the "LevelUp" frame state, but nothing ever sets it.
	/// </summary>
	protected bool leveledThisFrame = false;

	/// <summary>
	/// Drains statDelay by the frame time and re-queues itself through AddNextFrameEvent while any
	/// delay remains, so a single chain of these events counts the stagger down to zero. Example:
	/// statDelay 0.45 with frames of about 0.0167 s runs about 27 times before the else branch
	/// clamps it. The stat handlers start a chain only when statDelay is not positive, so normally
	/// just one chain runs at a time.
	/// </summary>
	public virtual void ProcessGameEvent( AnimResetFrameInfoEvent _event )
	{
		statDelay -= Time.deltaTime;

		if( statDelay > 0 )
		{
			// Re-queuing is what lets the countdown span frames. Without it statDelay would stop
			// falling and keep pushing new pop-ups later.
			EventManager.AddNextFrameEvent( new AnimResetFrameInfoEvent() );
		}
		else
		{
			// Clamping discards the overshoot of the last frame. A negative leftover would
			// otherwise shorten the first step of the next batch below 0.4 s.
			statDelay = 0;
		}
	}

	/// <summary>
	/// Clears the piece of per-frame state named by stateToReset. The switch compares strings
	/// exactly and case-sensitively, and a name that matches no case changes nothing.
	/// </summary>
	public virtual void ProcessGameEvent( ResetFrameStateEvent _event )
	{	
		switch( _event.stateToReset )
		{
			// Queued by the corrosion handler after it draws, so the next corrosion event can draw
			// again.
			case "Corrosion":				

				corrodedThisFrame = false;
				
				break;
			case "LevelUp":
				
				leveledThisFrame = false;
				
				break;
			// Queued by the first stat update of a batch. Clearing resetExpected lets the next
			// batch queue its own drain check and reset.
			case "Reset":					
				
				resetExpected = false;
				previousStatUpdateThisFrame = false;
				
				break;
			// Queued by the first counted enemy death, which reopens the allowance of three drawn
			// deaths.
			case "Deaths":
			
				numDeathsThisFrame = 0;
				
				break;
		}
	}

	/// <summary>
	/// When true, handlers append their event name to the GameObject names of the effects they
	/// create. It is static, so it applies to every instance of this handler at once.
	/// </summary>
	static bool appendNames = false;

	/// <summary>
	/// Fades a copy of the player's class sprite over the event delay plus the player's hit delay,
	/// then sprays gibs from the death cell once that time has passed.
	/// </summary>
	public virtual void ProcessGameEvent( AnimPlayerDeathEvent _event )
	{
		// fadeTime is both the fader's lifetime and the gibs' start delay. When it is zero or
		// less, no fader is made and the gibs are started with that same value.
		float fadeTime = _event.delay + _event.player.HitDelay; 

		if( fadeTime > 0 )
		{
			// The fader takes a fresh sprite from GetSprite(false) as its child at its origin, and
			// the fader itself goes on the current grid at the player's cell, one unit along
			// negative z.
			SpriteBase playerSprite = _event.player.Class.GetSprite(false);
			AnimGeneral fader = AnimGeneral.CreateNew( true );

			fader.AddChild( playerSprite );
			playerSprite.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );

			GameManager.gridManager.CurrentGrid.AddChild( fader );
			fader.transform.localPosition = new Vector3( _event.player.GridPosX, _event.player.GridPosY, -1.0f );

			// A lifetime equal to the fade time ends the fader just as the gibs start.
			fader.TimeToLive = fadeTime;

			fader.Play( 0, true );
		}

		// Each gib uses ObjectSize * 4 of this budget, between 0.4 and 1.6, so a budget of 35
		// yields about 35 gibs on average, since the mean step is 1.0.
		float gibBudget = 35;

		for( float i = 0; i < gibBudget; )
		{
			// A random spin about z picks the gib's planar launch direction. It is applied to
			// Vector3.down in the CreateNew call below.
			Quaternion gibRotation = Quaternion.AngleAxis( UnityEngine.Random.Range( 0f, 360f ), new Vector3( 0, 0, 1 ) );
			float ObjectSize = UnityEngine.Random.Range(0.1f, 0.4f);
			
			i += (ObjectSize * 4);

			// Random.Range with int arguments excludes the maximum, so this picks one of three
			// consecutive sprite numbers: the base OR 4, 5 or 6.
			int spriteNumber = 66560 | UnityEngine.Random.Range(4, 7);
			SpriteBase gibSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, ObjectSize * 1.5f, ObjectSize * 1.5f);
			// The shadow is a second copy of the same sprite, tinted black at 20% alpha and passed
			// to the gib alongside the visible sprite.
			SpriteBase shadow = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, ObjectSize * 1.5f, ObjectSize * 1.5f);
			shadow.SetColor(new Color(0, 0, 0, 0.2f), 0);
			
			// Tilting down by 15 to 60 degrees about x splits the launch in two. The dot with down
			// (cosine, 0.5 to 0.97) scales the planar speed, and the dot with forward (minus sine,
			// -0.26 to -0.87) gives the z speed. Example: 60 degrees with xyMult 6 gives a planar
			// speed of 3 and a z speed of about -0.61 with zMult 0.7.
			Vector3 bounceVector = Quaternion.AngleAxis( UnityEngine.Random.Range( 15f, 60f ), new Vector3( 1, 0, 0 ) ) * Vector3.down;
			float xyMult = UnityEngine.Random.Range( 4.5f, 10.0f );
			float zMult = 0.7f;
			float gravity = 8.0f;

			// Built from the values above in order: the spun planar velocity, Vector3.down times
			// gravity, the z speed, both sprites, and the current grid.
			AnimGib newGib = AnimGib.CreateNew( 
					gibRotation * (Vector3.down * (Vector3.Dot( Vector3.down, bounceVector ) * xyMult)), 
					Vector3.down * gravity, 
					Vector3.Dot( Vector3.forward, bounceVector ) * zMult, 
					gibSprite, 
					shadow,
					GameManager.gridManager.CurrentGrid); 

			// A random life between 0.5 and 1 second staggers when the gibs disappear.
			newGib.TimeToLive = UnityEngine.Random.Range(0.5f, 1.0f);

			GameManager.gridManager.CurrentGrid.AddChild( newGib );


			// Gibs start at the cell centre in grid-local space at z -2, while the fader sits at z
			// -1.
			newGib.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -2.0f );

			newGib.Play( fadeTime, true );
		}
		
	}

	/// <summary>
	/// Restarts the player's move animation and puffs two mirrored smoke bursts at the player's
	/// cell.
	/// </summary>
	public virtual void ProcessGameEvent( AnimPlayerMoveEvent _event )
	{
		// Calling Stop before Play rewinds "playerMove", so the clip restarts from its beginning
		// even if it is already running.
		_event.player.animMove.Stop();
		_event.player.animMove.Play("playerMove");
		
		// Alpha falls from 0.83 to 0.03 across the five entries, so the smoke thins as it ages.
		Color[] colours = { new Color(0.33f, 0.25f, 0.21f, 0.83f), new Color(0.29f, 0.22f, 0.20f, 0.70f), new Color(0.48f, 0.42f, 0.40f, 0.58f), new Color(0.66f, 0.61f, 0.59f, 0.26f), new Color(0.92f, 0.82f, 0.77f, 0.03f) };

		// The two bursts mirror each other's x values in their offset and motion vectors, so they
		// spread apart from the same point.
		AnimParticles particles = AnimParticles.CreateNewOneShot( "textures/particles/Smoke2", 0.05f, 0.2f, 50, 0.15f, 0.25f, 0.0f, 10, colours, false, new Vector3( -3.2f, 0.0f, 0.0f ), new Vector3( 0.2f, 0.2f, 0.0f ), new Vector3( 8.0f, 0.7f, 0.0f ), new Vector3( 0.25f, 0.25f, 0.0f ), true, true, 0f, 100, ParticleShaderEnum.alpha_blended, true );
		AnimParticles particles2 = AnimParticles.CreateNewOneShot( "textures/particles/Smoke2", 0.05f, 0.2f, 50, 0.15f, 0.25f, 0.0f, 10, colours, false, new Vector3( 3.2f, 0.0f, 0.0f ), new Vector3( -0.2f, 0.2f, 0.0f ), new Vector3( -8.0f, 0.7f, 0.0f ), new Vector3( -0.25f, 0.25f, 0.0f ), true, true, 0f, 100, ParticleShaderEnum.alpha_blended, true );
	

		// This is a world position: the cell plus the grid's world position. x is shifted half a
		// cell to the centre but y is not, unlike most handlers here.
		particles.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles2.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles.Play();
		particles2.Play();
	}

	public virtual void ProcessGameEvent( AnimPlayerLeerEvent _event )
	{

	}

	public virtual void ProcessGameEvent( AnimEnemyLeerEvent _event )
	{

	}
	
	/// <summary>
	/// Fades a copy of the enemy sprite, then bursts gibs whose amount follows the square root of
	/// damageFraction and whose look depends on the enemy: plant, corrosive, bloodless or default.
	/// At most three deaths are drawn between "Deaths" resets.
	/// </summary>
	public virtual void ProcessGameEvent( AnimEnemyDeathEvent _event )
	{
		float fadeTime = _event.delay + _event.enemy.HitDelay;

		// The count rises before the cap test, so the fourth and later deaths of a batch return
		// with nothing drawn.
		numDeathsThisFrame++;

		if( numDeathsThisFrame > 3 )
		{
			return;
		}
		else if( numDeathsThisFrame == 1 )
		{
			// Only the first death queues the reset, so a single "Deaths" event clears the whole
			// batch. Example: five deaths in one batch draw the first three and skip the last two.
			EventManager.AddNextFrameEvent( new ResetFrameStateEvent( "Deaths" ) );
		}

		if( fadeTime > 0 )
		{
			// The fader lives on the enemy's ParentLevel rather than the current grid, so the
			// positions in this handler are level-local.
			SpriteBase enemySprite = _event.enemy.GetSprite( 1, 1 );
			AnimGeneral fader = AnimGeneral.CreateNew( true );

			fader.AddChild( enemySprite );
			enemySprite.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );

			_event.enemy.ParentLevel.AddChild( fader );
			fader.transform.localPosition = new Vector3( _event.enemy.GridPosX, _event.enemy.GridPosY, -1.0f );

			fader.TimeToLive = fadeTime;

			fader.Play( 0, true );
		}
		
		// These four flags are read once before the loop. In the branch below, plant wins over
		// acidic and acidic wins over bloodless.
		bool noLastHit = _event.enemy.NoLastHit;
		bool acidic = _event.enemy.Effects.CheckEffect( typeof( CorrosiveEffect ) );
		bool bloodless = _event.enemy.Effects.CheckEffect( typeof( BloodlessEffect ) );
		// IsSubclassOf is false for PlantBase itself, so only types derived from it count as
		// plants.
		bool planty = _event.enemy.GetType().IsSubclassOf( typeof(PlantBase) );

		
		// Example: damageFraction 9 gives a budget of 3, about three default gibs at the mean step
		// of 1.0. Values of 400 and above are capped at 20. Zero gives no gibs, and a negative
		// value makes Sqrt return NaN, so the loop test fails at once.
		float gibBudget = Mathf.Min(20f, Mathf.Sqrt(_event.damageFraction));

		
		
		for( float i = 0; i < gibBudget; )
		{

			Quaternion gibRotation;
			
			// With no last hit, or for plants, gibs fly in any direction. Otherwise they fan
			// around the enemy's hit rotation.
			if( noLastHit || planty )
			{
				gibRotation = Quaternion.AngleAxis( UnityEngine.Random.Range( 0f, 360f ), new Vector3( 0, 0, 1 ) );
			}
			else 
			{
				// The spread in degrees narrows as more budget is spent. damageFraction 9 gives 15
				// at i = 0 and 10 at i = 2, and the spread reaches zero once i * i equals
				// damageFraction.
				float gibMaxRotation = Mathf.Min(15, (_event.damageFraction - i * i) * 2);
				
				gibRotation = _event.enemy.GetHitRotation() * Quaternion.AngleAxis(UnityEngine.Random.Range(-gibMaxRotation, gibMaxRotation), new Vector3(0, 0, 1));
			}
			
			float ObjectSize = UnityEngine.Random.Range(0.1f, 0.4f);

			// Budget spent per gib is four times its size, 0.4 to 1.6.
			i += (ObjectSize * 4);

			SpriteBase gibSprite;
			SpriteBase shadow;

			if( planty )
			{
				// Plant gibs use one of three sprite numbers from Range(0, 3). Only the visible
				// copy carries the enemy's HueShift.
				int spriteNumber = 66560 | UnityEngine.Random.Range(0, 3);
				gibSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, ObjectSize * 1.4f, ObjectSize * 1.4f, _event.enemy.HueShift);
				shadow = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, ObjectSize * 1.4f, ObjectSize * 1.4f);
				// Refunding three quarters of the step leaves plants spending just ObjectSize per
				// gib, so the same budget yields about four times as many. A budget of 3 gives
				// about 12.
				i -= (ObjectSize * 3);
			}
			else if( acidic )
			{
				int spriteNumber = 66560 | UnityEngine.Random.Range(8, 11);
				gibSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, ObjectSize * 1.2f, ObjectSize * 1.2f);
				// Acidic gibs tint only the visible sprite yellow. The shadow is darkened below
				// like all the others.
				gibSprite.SetColor(new Color(1, 1, 0, 1), 0);
				shadow = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, ObjectSize * 1.2f, ObjectSize * 1.2f);
			}
			else if( bloodless )
			{
				int spriteNumber = 66560 | UnityEngine.Random.Range(12, 15);
				gibSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, ObjectSize * 1.2f, ObjectSize * 1.2f);
				shadow = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, ObjectSize * 1.2f, ObjectSize * 1.2f);
			}
			else 
			{
				int spriteNumber = 66560 | UnityEngine.Random.Range(4, 7);
				gibSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, ObjectSize * 1.2f, ObjectSize * 1.2f);
				shadow = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(spriteNumber, ObjectSize * 1.2f, ObjectSize * 1.2f);

			}	
			// Shadows here are black at 50% alpha, heavier than the 20% used for player gibs.
			shadow.SetColor(new Color(0, 0, 0, 0.5f), 0);
			
			Vector3 bounceVector = Quaternion.AngleAxis( UnityEngine.Random.Range( 15f, 60f ), new Vector3( 1, 0, 0 ) ) * Vector3.down;
			float xyMult = UnityEngine.Random.Range( 5.5f, 8.0f );
			float zMult = 0.4f;
			float gravity = 8.0f;

			// Plant gibs drift rather than fly: one fifth of the planar speed (1.1 to 1.6), a z
			// scale of 0.5 to 0.6, and gravity 0.6 instead of 8.
			if( planty )
			{
				xyMult *= 0.2f;
				zMult = UnityEngine.Random.Range(0.5f, 0.6f);
				gravity = 0.6f;
			}

			AnimGib newGib = AnimGib.CreateNew( 
					gibRotation * (Vector3.down * (Vector3.Dot( Vector3.down, bounceVector ) * xyMult)), 
					Vector3.down * gravity, 
					Vector3.Dot( Vector3.forward, bounceVector ) * zMult, 
					gibSprite, 
					shadow,
					_event.enemy.ParentLevel ); 

			newGib.TimeToLive = UnityEngine.Random.Range(0.5f, 1.0f);

			_event.enemy.ParentLevel.AddChild( newGib );


			// Spawn at the cell centre in level-local space at z -4.
			newGib.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -4.0f);
			// isCorrosive is written for every gib, so it is false whenever the enemy lacks
			// CorrosiveEffect.
			newGib.isCorrosive = acidic;
			// Bloodless non-plant gibs get no blood, bounce with restitution 0.8, and allow one
			// bounce more than their default.
			if( bloodless && !planty )
			{
				newGib.hasBlood = false;
				newGib.Restitution = 0.8f;
				newGib.MaxBounces += 1;
			}
			
			// The plant settings come last. They override the random TimeToLive with 2 seconds and
			// limit the gib to one bounce.
			if( planty )
			{
				newGib.isPlant = true;
				newGib.TimeToLive = 2;
				newGib.MaxBounces = 1;
			}

			// Gibs start after the same fadeTime that the fader lives for.
			newGib.Play( fadeTime, true );
		}
		
	}

	/// <summary>
	/// Plays a 16-frame pop with a random spin at the mouse position after the event delay.
	/// </summary>
	public virtual void ProcessGameEvent( AnimDragCastEvent _event )
	{

		// mouseX and mouseY are used directly as world coordinates, with no grid offset added.
		Vector3 popPosition = new Vector3( _event.mouseX, _event.mouseY, -3 );
		// 64 / 30.0 gives a size of about 2.13 on each axis, compared with 1.5 for the slash.
		AnimSprite popAnim = AnimSprite.CreateNew( 
				"textures/Animations/dragCastPop64", 
				new Vector4( 0, 0, 64, 64 ), 30, 16, 64 / 30.0f, 64 / 30.0f, 
				false, true, true );
		
		popAnim.transform.position = popPosition;
		popAnim.transform.localRotation = Quaternion.AngleAxis( UnityEngine.Random.Range( 0f, 360f ), new Vector3( 0, 0, 1 ) );
		popAnim.NormaliseAllPixels();
		
		popAnim.Play( _event.delay, true );
	}

	/// <summary>
	/// Plays an attack slash at an exact position when one is given, or else at a grid cell, with
	/// red sparks attached as a child animation.
	/// </summary>
	public virtual void ProcessGameEvent( AnimSliceEvent _event )
	{
		Vector3 slashPosition;
		
		// A truePosition.x of -1 or below means there is no exact position. The exact path adds
		// only the half-cell shift and keeps its own z, while the grid path adds z -3 and the
		// grid's world offset.
		if( _event.truePosition.x > -1 )
		{
			slashPosition = _event.truePosition + new Vector3( 0.5f, 0.5f, 0.0f );
		}
		else
		{
			slashPosition = new Vector3( _event.gridPosition.x + 0.5f, _event.gridPosition.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		}

		AnimSprite slashAnim;
		string spritePath;
		int numFrames;

		// Later checks override earlier ones, so a player attack that is both a first strike and a
		// slow strike plays the 7-frame slow-strike sequence.
		if( _event.playerAttack )
		{
			spritePath = "textures/Animations/AttackSequence1a";
			numFrames = 7;

			if( _event.firstStrike )
			{
				spritePath = "textures/Animations/PlayerFirstStrikeSequence";
				numFrames = 8;
			}

			if( _event.slowStrike )
			{
				spritePath = "textures/Animations/PlayerSlowStrikeSequence";
				numFrames = 7;
			}
		}
		else
		{
			// Enemy attacks ignore slowStrike, and for a first strike they use the same sequence
			// as the player.
			spritePath = "textures/Animations/EnemyAttackSequence1";
			numFrames = 7;

			if( _event.firstStrike )
			{
				spritePath = "textures/Animations/PlayerFirstStrikeSequence";
				numFrames = 8;
			}
		}



		// playNow is passed to CreateNew and is false whenever a delay is pending. The final Play
		// call supplies the delay either way.
		bool playNow = true;

		if( _event.delay > 0 )
		{
			playNow = false;
		}

		slashAnim = AnimSprite.CreateNew( spritePath, new Vector4( 0, 0, 64, 64 ), 20, numFrames, 1.5f, 1.5f, false, playNow, true );
		slashAnim.transform.position = slashPosition;
		// The rotation comes from the event, so the caller chooses the slash angle.
		slashAnim.transform.localRotation = _event.randomRotation;

		AnimParticles slashSparks = AnimParticles.CreateNewOneShot( "textures/particles/whiteparticle", 
				0.2f, 0.2f, 
				0.0f, 0.2f, 0.3f, 
				0f, 25, 
				new Color[]{ Color.red, Color.red, Color.red, Color.red, Color.red }, false, 
				new Vector3( 7.0f, 2, 0 ), new Vector3( 3, 2, 0 ), 
				new Vector3( 0, 0, 0 ), new Vector3( 5.0f, 10.0f, 0.0f ),
				true, ParticleShaderEnum.additive, true );
		
		// The sparks get their own 0.001 s delay, then ride on the slash as a child animation, 0.2
		// units along its local x.
		slashSparks.SetDelay( 0.001f, false );

		slashAnim.AddChildAnim( slashSparks );

		slashSparks.transform.localPosition = new Vector3( 0.2f, 0, 0 );

		if( appendNames )
		{
			slashSparks.name += " | " + "AnimSliceEvent";
		}
		
		slashAnim.Play( _event.delay, true );
	}

	/// <summary>
	/// Coroutine that fades a 20 by 20 blank sprite at the world origin from full alpha to zero
	/// over duration seconds, then destroys it. Only the RGB of colour is used, because both end
	/// colours set their own alpha.
	/// </summary>
	private System.Collections.IEnumerator FlashScreen( float duration, Color colour )
	{
		float startTime = Time.time;
		// This is zero on entry, so the first frame draws at full alpha.
		float elapsedTime = Time.time - startTime;
		
		SpriteBase flashSprite = SpriteLoader.GetSpriteLoader().CreateBlankSprite(20, 20, false);
		// Fixed at the world origin and z -5, not tied to the grid.
		flashSprite.transform.position = new Vector3(0, 0, -5);
		Renderer flashRenderer = flashSprite.GetComponent<Renderer>();
		Color startColour = new Color(colour.r, colour.g, colour.b, 1);
		Color endColour = new Color(colour.r, colour.g, colour.b, 0);
		
		while( elapsedTime < duration )
		{
			// Lerps by the elapsed fraction: at 0.75 s of 1.5 s the alpha is 0.5. Reading
			// renderer.material gives that renderer its own material instance in Unity.
			flashRenderer.material.color = Color.Lerp( startColour, endColour, (elapsedTime/duration));
			
			// Yielding null resumes on the next frame. Elapsed time is then re-read from
			// Time.time, so it follows scaled game time.
			yield return null;
			
			elapsedTime = Time.time - startTime;
		}
		
		flashSprite.Destroy();
	}

	/// <summary>
	/// A 1.5 s white flash, run as a coroutine hosted by the interface manager. It starts at once
	/// and ignores the event delay.
	/// </summary>
	public virtual void ProcessGameEvent( AnimGodAngerEvent _event )
	{
		GameManager.interfaceManager.StartCoroutine( FlashScreen( 1.5f, new Color( 1, 1, 1 ) ) );
	}

	/// <summary>
	/// Schedules four layers: sparks at delay + 0.001, a white light column at delay + 1, an
	/// enemy-particle burst at delay + 3.5, and a screen flash that starts immediately.
	/// </summary>
	public virtual void ProcessGameEvent( AnimBossKillEvent _event )
	{

		AnimParticles columnParticles = AnimParticles.CreateNew( "textures/particles/columnParticle", 1.0f, 1.0f, 0, 2, 2, 0.3f, 100, 100, new Color[]{ Color.white, new Color(1,1,1,0.5f), new Color(1,1,1,0.5f), new Color(1,1,1,0.2f), new Color(1,1,1,0) }, false, new Vector3( 0, 10, 0 ), Vector3.zero, new Vector3( 0, 20, 0 ), Vector3.zero, false, ParticleShaderEnum.additive_soft, false, 2.5f );
		// World position: the cell centre plus the current grid's world position, at z -3.
		columnParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		columnParticles.Play( _event.delay + 1f, false );
		if( appendNames )
		{
			columnParticles.name += " | AnimBossKillEvent";
		}
		
		AnimParticles bossparticles = AnimParticles.CreateNew("textures/particles/whiteparticle", 0.2f, 0.2f, 0f, 0.9f, 1.5f, 0.5f, 200, 200, new Color[] {Color.white, Color.yellow, Color.white, Color.yellow, new Color(1, 1, 1, 0)}, false, new Vector3( 0, 0, 0), new Vector3(1, 1, 0), Vector3.zero, new Vector3(5, 10, 0), true, ParticleShaderEnum.additive, false, 3.5f );
		
		bossparticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position; 
		bossparticles.Play( _event.delay + 0.001f, false );
		
		if( appendNames )
		{
			bossparticles.name += " | AnimBossKillEvent";
		}

		// The flash is not delayed, so when the event delay is nonzero it comes before all the
		// particles.
		GameManager.interfaceManager.StartCoroutine( FlashScreen( 1.5f, new Color( 1, 1, 1 ) ) );

		AnimParticles enemyDeathParticlesBoss = AnimParticles.CreateNewOneShot("textures/particles/enemyParticle", 1.0f, 1.0f, 2, 1.5f, 1.5f, 0f, 1, new Color[] {Color.white, Color.white, Color.gray, new Color(0.5f, 0.5f, 0.5f, 0.5f), new Color (0, 0, 0, 0)}, false, new Vector3( 0, 0, 0), Vector3.zero, Vector3.zero, Vector3.zero, true, ParticleShaderEnum.additive, true);
		enemyDeathParticlesBoss.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		// The final burst starts 3.5 s after the event delay, after the sparks and column have
		// begun.
		enemyDeathParticlesBoss.Play( _event.delay + 3.5f, false );
		
		if( appendNames )
		{
			enemyDeathParticlesBoss.name += " | AnimBossKillEvent";
		}
	}

	/// <summary>
	/// Draws a yellow light column rising from a trophy, with a cap, a floor pool and a stack of
	/// sparkle emitters. The whole effect is skipped when InfoCarrier reports a return from the
	/// dungeon.
	/// </summary>
	public virtual void ProcessGameEvent( AnimTrophyHighlightEvent _event )
	{
		if( !InfoCarrier.GetInfoCarrier().ReturnedFromDungeon )
		{
			// Height in blocks from two above the trophy to the top of a 20-block area in which
			// the level is centred vertically. Example: yBlocks 14 and y 5 give ceil(3) + 14 - 5 -
			// 2 = 10.
			float highlightHeight = Mathf.CeilToInt( ( 20 - _event.level.yBlocks) / 2.0f) + _event.level.yBlocks - _event.position.y - 2;

			// The column is 0.6 wide and highlightHeight tall, and it is placed at y + 2 in
			// level-local space.
			SpriteBase highlight = SpriteLoader.GetSpriteLoader().CreateBlankSprite( 0.6f, highlightHeight, false );
			highlight.SetColor( new Color( 1.0f, 0.92f,  0.016f, 0.2f ), 0 );
			// Shader.Find is called for each of the three sprites and returns null if the shader
			// is not in the build.
			highlight.Material.shader = Shader.Find("Custom/Unlit/AlphaSelfIllum");

			_event.level.AddChild( highlight );
			highlight.transform.localPosition = new Vector3( _event.position.x + 0.2f, _event.position.y + 2, -2.1f );

			// The cap is left off only when the level fills all 20 rows and the trophy sits at y
			// 19 or above.
			if( _event.level.yBlocks < 20 || _event.position.y < 19 )
			{
				// The cap sits one unit above the trophy, just under the column's base at y + 2.
				SpriteBase highlightCap = SpriteLoader.GetSpriteLoader().CreateSprite( "textures/Effects/lightPool_white", new Vector4( 0, 40, 30, 64 ), 0.6f, 1 );
				highlightCap.SetColor( new Color( 1.0f, 0.92f,  0.016f, 0.2f ), 0 );
				highlightCap.Material.shader = Shader.Find("Custom/Unlit/AlphaSelfIllum");
			
				_event.level.AddChild( highlightCap );
				highlightCap.transform.localPosition = new Vector3( _event.position.x + 0.2f, _event.position.y + 1, -2.1f );
			}

			// The pool is 43/30 wide and its left edge is at x - 0.2167. Adding half its width,
			// 0.7167, gives x + 0.5, the same centre as the column's x + 0.2 plus half of 0.6. It
			// sits at z 1, behind the column's -2.1.
			SpriteBase highlightBottom = SpriteLoader.GetSpriteLoader().CreateSprite( "textures/Effects/lightPool_white", new Vector4( 0, 0, 43, 30 ), (43f/30f), 1 );
			highlightBottom.SetColor( new Color( 1.0f, 0.92f,  0.016f, 0.2f ), 0 );
			highlightBottom.Material.shader = Shader.Find("Custom/Unlit/AlphaSelfIllum");
			
			_event.level.AddChild( highlightBottom );
			highlightBottom.transform.localPosition = new Vector3( _event.position.x - 0.21666667f, _event.position.y, 1.0f );
			

			
			Color hColour = new Color( 1.0f, 0.92f,  0.016f, 1.0f );
			Color[] hColours = { hColour, hColour, hColour, hColour, hColour };

			// One sparkle emitter per unit of column plus two, so a height of 10 gives 12. They
			// start at the trophy's cell centre and climb one unit each, all starting at delay +
			// 1.
			for( int i = 0; i < highlightHeight + 2; i++ )
			{
				AnimParticles highlightSparkles = AnimParticles.CreateNew( "textures/particles/sparkleParticle", 0.1f, 0.1f, 0, 0.4f, 0.8f, 0.5f, 1, 2, hColours, true, new Vector3( 0, 0, 0), new Vector3(0.3f, 0.3f, 0), new Vector3(0, 0, 0), new Vector3( 0, 0, 0 ), false, ParticleShaderEnum.additive, true, 1.0f );
				_event.level.AddChild( highlightSparkles );
				
				highlightSparkles.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f + i, -2.15f );
				highlightSparkles.Play( _event.delay + 1f, false );
			}
		}
	}

	/// <summary>
	/// A single enemy-particle burst at the cell centre, placed at z -10 where most effects here
	/// use -3.
	/// </summary>
	public virtual void ProcessGameEvent( AnimIllusionKillEvent _event )
	{
		AnimParticles enemyDeathParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/enemyParticle", 
				1.0f, 1.0f, 2, 
				1.5f, 1.5f, 0f, 
				1, new Color[] {
					Color.white, 
					Color.white, 
					Color.gray, 
					new Color(0.5f, 0.5f, 0.5f, 0.5f), 
					new Color (0, 0, 0, 0)}, false, 
				new Vector3( 0, 0, 0), 
				Vector3.zero, 
				Vector3.zero, 
				Vector3.zero, 
				true, 
				ParticleShaderEnum.additive, 
				true);
		enemyDeathParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -10 ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		enemyDeathParticles.Play( _event.delay, false );
		
		if( appendNames )
		{
			enemyDeathParticles.name += " | AnimIllusionKillEvent";
		}
	}

	/// <summary>
	/// Red, green, blue and white sparks burst from the cell centre.
	/// </summary>
	public virtual void ProcessGameEvent( AnimBlinkEvent _event )
	{
		AnimParticles blinkParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/whiteparticle", 
				0.2f, 0.2f, 0, 
				0.9f, 1.5f, 
				0f, 25, 
				new Color[]{Color.red, Color.green, Color.blue, Color.white, Color.white}, 
				false, 
				new Vector3( 0, 0, 0),
				new Vector3(1.5f, 1.5f, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(5, 10, 0),
				true, 
				ParticleShaderEnum.additive, 
				true);
		
		blinkParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		blinkParticles.Play( _event.delay, false );

		if( appendNames )
		{
			blinkParticles.name += " | AnimBlinkEffect";
		}
	}

	/// <summary>
	/// A burst that fades from magenta to green at the cell centre.
	/// </summary>
	public virtual void ProcessGameEvent( AnimRetaliateEvent _event )
	{
		AnimParticles retaliateParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/whiteparticle", 
				0.2f, 0.2f, 2.0f, 
				0.3f, 0.6f, 
				0.5f, 25, 
				new Color[]{Color.magenta, Color.magenta, Color.magenta, Color.green, Color.green}, 
				false, 
				new Vector3( 0, 0, 0),
				new Vector3(3, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0),
				true, 
				ParticleShaderEnum.additive, 
				true);

		retaliateParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		retaliateParticles.Play( _event.delay, false );

		if( appendNames )
		{
			retaliateParticles.name += " | AnimRetaliateEvent";
		}
	}
	
	/// <summary>
	/// Floats text up with the "Rising" transform clip nested inside a colour fade, rotated by the
	/// event angle and centred on event.position.
	/// </summary>
	public virtual void ProcessGameEvent( AnimTextFadeEvent _event)
	{
		AnimColor animcolouruptext = AnimColor.CreateNew(4, 0.0f, 0.5f, false, true, true);
		AnimTransform animuptext = AnimTransform.CreateNew("AnimationCLips/Rising", false, true, false);

		if( appendNames )
		{
			animcolouruptext.name = animcolouruptext.name + " | TextFadeAnime_" + _event.text;
		}

		animcolouruptext.AddChildAnim(animuptext);
		// This form of RotateAround takes radians, so the event angle is converted from degrees.
		animcolouruptext.transform.RotateAround(Vector3.forward, (Mathf.PI*_event.angle)/180);

		// Width and Height are read only after Text is set, so the centring below uses the
		// measured size of this string.
		TextMeshBase fadeText = TextMeshBase.CreateNew("fonts/Arial 32");
		fadeText.Text = _event.text; 
		animuptext.AddChild(fadeText);

		// Shifting left by half the width and up by half the height puts the middle of a mesh
		// anchored at its top-left corner on event.position.
		animcolouruptext.transform.position = new Vector3( _event.position.x - fadeText.Width / 2, _event.position.y + fadeText.Height / 2, _event.position.z);

		animcolouruptext.Play(_event.delay, true);
	}

	/// <summary>
	/// Builds a three-layer flame (two fire textures plus smoke) that is not played here. It is
	/// handed to the mouse follower by raising AnimSpellLoadEvent.
	/// </summary>
	public virtual void ProcessGameEvent( AnimFireballLoadEvent _event )
	{
		AnimParticles fireballParticles = AnimParticles.CreateNew( 
				"textures/particles/fireParticle01", 
				0.5f, 1f, -0.5f, 
				0.6f, 0.8f, 0.2f, 
				50, 50,
				new Color[]{ 
					new Color(0.25f, 0.11f,0.05f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(1.00f,0.45f,0.23f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(0.25f, 0.11f,0.05f) }, 
				true, 
				new Vector3( 0, 1.5f, 0 ), new Vector3(0.5f, 1, 0), 
				new Vector3( 0, 1, 0 ), new Vector3(0.5f, 0.5f, 0), 
				false, true, 0, 100, ParticleShaderEnum.additive, true, 20.0f );

		AnimParticles fireballParticles2 = AnimParticles.CreateNew( 
				"textures/particles/fireParticle02", 
				0.5f, 1f, -0.5f, 
				0.6f, 0.8f, 0.2f, 
				50, 50, 
				new Color[]{ 
					new Color(0.25f, 0.11f,0.05f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(1.00f,0.45f,0.23f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(0.25f, 0.11f,0.05f) }, 
				true, 
				new Vector3( 0, 1.5f, 0 ), new Vector3(0.5f, 1, 0), 
				new Vector3( 0, 1, 0 ), new Vector3(0.5f, 0.5f, 0), 
				false, true, 0, 100, ParticleShaderEnum.additive, true, 20.0f );

		AnimParticles smokefireballParticles = AnimParticles.CreateNew( 
				"textures/particles/smoke1", 
				0.5f, 0.8f, 0.75f, 
				0.7f, 0.9f, 0.2f, 
				30, 40, 
				new Color[]{ 
					new Color(0.25f, 0.25f, 0.25f, 0),
					new Color(0.50f, 0.50f, 0.50f, 0),
					new Color(0.50f, 0.50f, 0.50f, 0.3f),
					new Color(0.35f, 0.35f, 0.35f, 0.4f),
					new Color(0.20f, 0.20f, 0.20f, 0) }, 
				true, 
				new Vector3( 0, 1.5f, 0 ), new Vector3(0.5f, 1, 0), 
				new Vector3( 0, 1.2f, 0 ), new Vector3(0.5f, 0.5f, 0), 
				false, true, 0, 100, ParticleShaderEnum.alpha_blended, true, 20.0f );
		
		
		// World-space simulation leaves emitted particles where they were born, so moving the
		// mouse drags a trail behind the cursor.
		fireballParticles.SimulateInWorldSpace = true;
		fireballParticles2.SimulateInWorldSpace = true;
		smokefireballParticles.SimulateInWorldSpace = true;
		
		// The second and third layers become child animations of the first, so they travel with it
		// as the single mouse effect.
		fireballParticles.AddChildAnim( fireballParticles2 );
		fireballParticles.AddChildAnim( smokefireballParticles );
		
		// The extra layers sit 0.02 further along z than the first.
		fireballParticles2.transform.localPosition = new Vector3(0, 0, 0.02f);
		smokefireballParticles.transform.localPosition = new Vector3(0, 0, 0.02f);

		if( appendNames )
		{
			fireballParticles.name += " | AnimFireballLoadEvent";
		}
		if( appendNames )
		{
			fireballParticles2.name += " | AnimFireballLoadEvent";
		}
		if( appendNames )
		{
			smokefireballParticles.name += " | AnimFireballLoadEvent";
		}
        
		// AddEvent rather than AddNextFrameEvent. The spell-load handler destroys any previous
		// mouse effect before it attaches this one.
		EventManager.AddEvent(new AnimSpellLoadEvent(fireballParticles));
	}

	/// <summary>
	/// Same route as the fireball load, but with a single cyan sparkle emitter.
	/// </summary>
	public virtual void ProcessGameEvent( AnimTeleportLoadEvent _event )
	{
		Color[] colours = new Color[] {
			new Color(0, 0.75f, 0.72f),
			new Color(0, 0.75f, 0.72f),
			new Color(0, 0.75f, 0.72f),
			new Color(0, 0.75f, 0.72f),
			new Color(0, 0.75f, 0.72f) };

		AnimParticles teleportParticles = AnimParticles.CreateNew( 
				"textures/particles/sparkleParticle", 
				0.2f, 0.5f, 0f, 
				0.6f, 0.8f, 0.5f, 
				30, 50, 
				colours, 
				true, 
				Vector3.zero, new Vector3(1, 0, 0), 
				Vector3.zero, new Vector3(0, 1, 0), 
				false, ParticleShaderEnum.additive, true, 20.0f );

		teleportParticles.SimulateInWorldSpace = true;

		if( appendNames )
		{
			teleportParticles.name += " | AnimTeleportLoadEvent";
		}

		EventManager.AddEvent(new AnimSpellLoadEvent(teleportParticles));
	}
    
    /// <summary>
    /// Shoots one short blue spark trail from the current mouse effect. It does nothing when no
    /// spell effect is loaded.
    /// </summary>
    public virtual void ProcessGameEvent( AnimWallBlastSparkEvent _event )
	{
        if( mouseAnim != null )
        {
            AnimGeneral spark = AnimGeneral.CreateNew( true );
        
            // Speed 1.8 to 2, in a random direction set by initialAngle.
            float initialSpeed = UnityEngine.Random.Range( 1.8f, 2 );
	        float initialAngle = UnityEngine.Random.Range( 0f, 360f );
        
            spark.transform.position = mouseAnim.transform.position;
            
            // A 0.41 s life, just past the colour key that reaches full transparency at 0.4.
            spark.TimeToLive = 0.41f;
            
            spark.Velocity = ( Quaternion.AngleAxis(initialAngle, Vector3.forward) * ( Vector3.up * initialSpeed ) );
            
            // After a 0.1 to 0.2 s pause, an impulse of the same speed is added at the original
            // angle plus a multiple of 20 degrees. The int Range(-3, 3) gives -3 to 2, so the turn
            // is -60 to +40 degrees.
            float initialPause = UnityEngine.Random.Range( 0.1f, 0.2f );
            spark.AddImpulse( initialPause, Quaternion.AngleAxis(initialAngle + UnityEngine.Random.Range(-3, 3) * 20, Vector3.forward) * ( Vector3.up * initialSpeed ) );
            spark.SetTrail( UnityEngine.Random.Range( 0.04f, 0.05f ), 0.02f, 0.3f );
        
            // Colour keys: light blue at 0.6 alpha at time 0, fading to transparent dark blue at
            // 0.4 s.
            spark.AddColor( new Color( 0.145f, 0.788f, 1, 0.6f ), 0 );
            spark.AddColor( new Color( 0.0196f, 0.235f, 0.502f, 0 ), 0.4f );
            
            spark.Play( _event.delay, true );
        }
	}

	/// <summary>
	/// Makes the event's animation the single mouse effect. The previous one is destroyed, and the
	/// new one is parented to GameManager.mouseFollower at its origin and starts after 0.1 s.
	/// </summary>
	public virtual void ProcessGameEvent( AnimSpellLoadEvent _event )
	{
		if( mouseAnim != null )
		{
			mouseAnim.Destroy();
		}

		// From here this handler destroys the animation when it is replaced or cleared.
		mouseAnim = _event.anim;

		GameManager.mouseFollower.AddChild( mouseAnim );
		mouseAnim.transform.localPosition = new Vector3( 0, 0, 0 );

		mouseAnim.Play( 0.1f, true );
	}

	/// <summary>
	/// Stops, detaches and destroys the mouse effect, then nulls the field so the other handlers'
	/// null checks skip it. A second clear in a row does nothing.
	/// </summary>
	public virtual void ProcessGameEvent( AnimClearMouseEvent _event )
	{
		if( mouseAnim != null )
		{
			mouseAnim.Stop();
			GameManager.mouseFollower.RemoveChild( mouseAnim );
			mouseAnim.Destroy();
			mouseAnim = null;
		}
	}

	/// <summary>
	/// A red spell burst plus rising bubbles at the cell centre. Each emitter has its own 0.001 s
	/// delay and then starts after the event delay.
	/// </summary>
	public virtual void ProcessGameEvent( AnimCastFailEvent _event )
	{
		AnimParticles bubbleupParticles = AnimParticles.CreateNew(
				"textures/particles/spellparticle", 
				1f, 1f, 10, 0.7f, 0.7f, 0f, 
				10, 10, 
				new Color[]{Color.yellow, Color.red, new Color(0.5f, 0, 0, 1), new Color(0.5f, 0, 0, 0.5f), new Color(0.5f, 0, 0, 0)}, 
				false, 
				new Vector3( 0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0),
				true, 
				false, 
				0, 
				0, 
				ParticleShaderEnum.additive, 
				false,
				0.5f);
		
		AnimParticles bubbleupParticles2 = AnimParticles.CreateNew(
				"textures/particles/bubbleparticle", 
				0.1f, 0.1f, 
				0.1f, 0.5f, 0.8f, 0.75f,  
				25, 50,
				new Color[]{Color.red, Color.red, new Color(0.5f, 0, 0, 1), new Color(0.5f, 0, 0, 0.5f), new Color(0.5f, 0, 0, 0)},
				false,
				new Vector3( 0, 0.5f, 0.0f), new Vector3(0, 0.4f, 0), 
				new Vector3(0, 0, 0), Vector3.zero, false, ParticleShaderEnum.alpha_blended, false, 1.0f);

		bubbleupParticles.SetDelay( 0.001f, false );
		bubbleupParticles2.SetDelay( 0.001f, false );
		
		bubbleupParticles.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		bubbleupParticles2.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		bubbleupParticles.Play( _event.delay, true );
		bubbleupParticles2.Play( _event.delay, true );

		if( appendNames )
		{
			bubbleupParticles.name += " | AnimCastFailEvent";
		}
		if( appendNames )
		{
			bubbleupParticles2.name += " | AnimCastFailEvent";
		}
	}

	/// <summary>
	/// The same as the cast-fail effect, except that the first layer uses a sparkle texture instead
	/// of the spell texture.
	/// </summary>
	public virtual void ProcessGameEvent( AnimSlayEvent _event )
	{
		AnimParticles bubbleupParticles = AnimParticles.CreateNew(
				"textures/particles/sparkleparticle", 
				1f, 1f, 10, 0.7f, 0.7f, 0f, 
				10, 10, 
				new Color[]{Color.yellow, Color.red, new Color(0.5f, 0, 0, 1), new Color(0.5f, 0, 0, 0.5f), new Color(0.5f, 0, 0, 0)}, 
				false, 
				new Vector3( 0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0),
				true, 
				false, 
				0, 
				0, 
				ParticleShaderEnum.additive, 
				false,
				0.5f);

		AnimParticles bubbleupParticles2 = AnimParticles.CreateNew(
				"textures/particles/bubbleparticle", 
				0.1f, 0.1f, 
				0.1f, 0.5f, 0.8f, 0.75f,  
				25, 50,
				new Color[]{Color.red, Color.red, new Color(0.5f, 0, 0, 1), new Color(0.5f, 0, 0, 0.5f), new Color(0.5f, 0, 0, 0)},
				false,
				new Vector3( 0, 0.5f, 0.0f), new Vector3(0, 0.4f, 0), 
				new Vector3(0, 0, 0), Vector3.zero, false, ParticleShaderEnum.alpha_blended, false, 1.0f);

		bubbleupParticles.SetDelay( 0.001f, false );
		bubbleupParticles2.SetDelay( 0.001f, false );

		bubbleupParticles.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		bubbleupParticles2.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;

		bubbleupParticles.Play( _event.delay, true );
		bubbleupParticles2.Play( _event.delay, true );

		if( appendNames )
		{
			bubbleupParticles.name += " | AnimSlayEvent";
		}
		if( appendNames )
		{
			bubbleupParticles2.name += " | AnimSlayEvent";
		}
	}

	/// <summary>
	/// Green bubbles rise from the cell centre with a vertical velocity of 2.
	/// </summary>
	public virtual void ProcessGameEvent( AnimPoisonEvent _event )
	{
		Color[] greenPowerColours = { new Color(0.173f, 0.675f, 0.008f, 1), new Color(0.173f, 0.675f, 0.008f, 1), new Color(0.173f, 0.675f, 0.008f, 1), 
				new Color(0.635f, 0.835f, 0.011f, 1), new Color(0.635f, 0.835f, 0.011f, 1) };
		AnimParticles poisonparticles = AnimParticles.CreateNew("textures/particles/bubbleparticlehihole", 0.3f, 0.3f, 1, 
				0.5f, 0.8f, 0.5f,  
				50, 100,
				greenPowerColours,
				true,
				Vector3.zero, new Vector3(0.1f, 0.1f, 0), 
				new Vector3(0, 2, 0), Vector3.zero, true, ParticleShaderEnum.alpha_blended, false, 0.5f);
		
		poisonparticles.SetDelay( 0.001f, false );
		poisonparticles.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		poisonparticles.Play( _event.delay, true );

		poisonparticles.name += " | AnimPoisonEvent";
	}

	/// <summary>
	/// A sword icon plus yellow sparkles falling with a y velocity of -4. The sparkles sit 0.1
	/// further toward negative z than the icon.
	/// </summary>
	public virtual void ProcessGameEvent( AnimFirstStrikeEvent _event )
	{
		AnimParticles firstStrikeParticles = AnimParticles.CreateNewOneShot( "textures/particles/sword_up", 2f, 2f, 0, 0.85f, 0.85f, 0f, 1, new Color[]{new Color(1, 1, 1, 1), new Color(1, 1, 0.75f, 1), new Color(1, 1, 0.5f, 1), new Color(1, 1, 0.5f, 1), new Color(1, 1, 0.5f, 0)}, false,
		                                                new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0),
		                                                true, ParticleShaderEnum.additive, true);
		firstStrikeParticles.SetDelay( 0.001f, false );
		firstStrikeParticles.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;

		firstStrikeParticles.Play( _event.delay, true );

		if( appendNames )
		{
			firstStrikeParticles.name += " | AnimFirstStrikeEvent";
		}

		Color[] firstStrikeColours = { new Color(1, 1, 0.5f), new Color(1, 1, 0.5f, 0.75f), new Color(1, 1, 0.5f, 0.5f), new Color(1, 1, 0.5f, 0.25f), new Color(1, 1, 0.5f, 0) };
		AnimParticles firstStrikeParticles2 = AnimParticles.CreateNewOneShot( "textures/particles/sparkleParticle", 
		                                                0.2f, 0.5f, 
				0, 0.4f, 0.5f, 0.5f, 50, 
				firstStrikeColours,
				false, 
				new Vector3(0, 0, 0), 
				new Vector3(0.75f, 0.5f, 0), 
				new Vector3(0, -4, 0), 
				new Vector3(0, 0, 0),
				true,
				 ParticleShaderEnum.additive, 
				 true
		                                                );
		firstStrikeParticles2.SetDelay( 0.001f, false );
		
		firstStrikeParticles2.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -2.9f ) + GameManager.gridManager.CurrentGrid.transform.position;
		firstStrikeParticles2.Play( _event.delay, true );

		if( appendNames )
		{
			firstStrikeParticles2.name += " | AnimFirstStrikeEvent";
		}
	}

	/// <summary>
	/// Two shield halves at 0.8 up the cell. Their velocities (-0.3, -0.75) and (0.3, -0.75) pull
	/// the halves apart as they sink.
	/// </summary>
	public virtual void ProcessGameEvent( AnimLowerResistEvent _event )
	{
		AnimParticles lowerResistParticles1 = AnimParticles.CreateNewOneShot( 
				"textures/particles/protection_half1", 
				2f, 2f, 0, 0.85f, 0.85f, 0f, 1, 
				new Color[]{
					new Color(1f, 1, 0f, 1),
					new Color(0.8f, 0.5f, 0f, 0.75f),
					new Color(0.6f, 0, 0, 0.75f),
					new Color(0.6f, 0, 0, 0.38f),
					new Color(0.6f, 0, 0, 0)}, 
				false,
				new Vector3(-0.3f, -0.75f, 0), new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), new Vector3(0, 0, 0),
		                true, ParticleShaderEnum.alpha_blended, true);
		
		lowerResistParticles1.SetDelay( 0.001f, false );
		lowerResistParticles1.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.8f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		lowerResistParticles1.Play( _event.delay, true );
		
		if( appendNames )
		{
			lowerResistParticles1.name += " | AnimLowerResistEvent";
		}

		AnimParticles lowerResistParticles2 = AnimParticles.CreateNewOneShot( 
				"textures/particles/protection_half2", 
				2f, 2f, 0, 0.85f, 0.85f, 0f, 1, 
				new Color[]{
					new Color(1f, 1, 0f, 1),
					new Color(0.8f, 0.5f, 0f, 0.75f),
					new Color(0.6f, 0, 0, 0.75f),
					new Color(0.6f, 0, 0, 0.38f),
					new Color(0.6f, 0, 0, 0)}, 
				false,
				new Vector3(0.3f, -0.75f, 0), new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), new Vector3(0, 0, 0),
				true, ParticleShaderEnum.alpha_blended, true);
		
		lowerResistParticles2.SetDelay( 0.001f, false );
		lowerResistParticles2.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.8f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		lowerResistParticles2.Play( _event.delay, true );
		
		if( appendNames )
		{
			lowerResistParticles2.name += " | AnimLowerResistEvent";
		}
	}

	/// <summary>
	/// A grey sword sinks at 0.75 units per second while its colour turns red and fades.
	/// </summary>
	public virtual void ProcessGameEvent( AnimWeakenEvent _event )
	{
		AnimParticles weakenParticles = AnimParticles.CreateNewOneShot( 
				"textures/particles/sword", 
				2f, 2f, 0, 0.85f, 0.85f, 0f, 1, 
				new Color[]{
					new Color(0.6f, 0.6f, 0.6f, 1),
					new Color(0.60f, 0.3f, 0.3f, 1),
					new Color(0.6f, 0, 0, 1),
					new Color(0.6f, 0, 0, 0.5f),
					new Color(0.6f, 0, 0, 0)}, 
				false,
				new Vector3(0, -0.75f, 0), new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), new Vector3(0, 0, 0),
		                true, ParticleShaderEnum.alpha_blended, true);
		
		weakenParticles.SetDelay( 0.001f, false );
		weakenParticles.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.8f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		weakenParticles.Play( _event.delay, true );
		
		if( appendNames )
		{
			weakenParticles.name += " | AnimWeakenEvent";
		}
	}
	
	
	/// <summary>
	/// A white flash at the cell centre, plus a staggered set of small hearts converging on it.
	/// </summary>
	public virtual void ProcessGameEvent( AnimHealEvent _event )
	{
		AnimParticles healParticles = AnimParticles.CreateNewOneShot( 
				"textures/particles/whiteparticle", 
				3f, 3f, 0, 0.5f, 0.5f, 0f, 1, 
				new Color[]{
					new Color(1, 1, 1, 0),
					new Color(1, 1, 1, 0.9f),
					new Color(1, 1, 1, 0.6f),
					new Color(1, 1, 1, 0.3f),
					new Color(1, 1, 1, 0)}, 
				false,
				new Vector3(0, 0, 0), new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), new Vector3(0, 0, 0),
		                true, ParticleShaderEnum.additive, true);
		
		healParticles.SetDelay( 0.001f, false );
		healParticles.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		healParticles.Play( _event.delay, true );
		
		if( appendNames )
		{
			healParticles.name += " | AnimHealEvent";
		}

		// The staggered spawn gives 13 hearts. Each heart starts 0.02 s after the previous one.
		for( float f = 0; f < 0.25f; f += 0.02f )
		{
			// Offsets lie in [-1, 1) on each axis. The velocity below is minus four times the
			// offset, which points each heart back at the centre.
			float randomX = (UnityEngine.Random.Range(0f, 1f) - 0.5f) * 2;
			float randomY = (UnityEngine.Random.Range(0f, 1f) - 0.5f) * 2;
			
			Color[] healingParticleColours = {
				new Color(1, 0.0f, 0.0f, 1),
				new Color(1, 0.1f, 0.1f, 1),
				new Color(1, 0.2f, 0.2f, 1),
				new Color(1, 0.3f, 0.3f, 1),
				new Color(1, 0.4f, 0.4f, 1) };
			AnimParticles healingParticles = AnimParticles.CreateNewOneShot(
					"textures/particles/health", 
					1.5f, 1.5f, -0.95f, 0.25f, 0.25f, 0f, 1, healingParticleColours, false, 
					new Vector3(-randomX * 4, -randomY * 4, 0), 
					new Vector3(0, 0, 0), 
					new Vector3(0, 0, 0), 
					new Vector3(0, 0, 0), 
					false, ParticleShaderEnum.additive_soft, true);
			
			// Each heart's own delay is 0.001 plus its stagger time f, and the event delay still
			// goes to Play.
			healingParticles.SetDelay( 0.001f + f, false );
			healingParticles.transform.localPosition = new Vector3(_event.position.x + 0.5f + randomX, _event.position.y + 0.5f + randomY, -2.9f) + GameManager.gridManager.CurrentGrid.transform.position;
			healingParticles.Play( _event.delay, true );
			
			if( appendNames )
			{
				healingParticles.name += " | AnimHealEvent";
			}
		}


		
	}

	/// <summary>
	/// Ghosted stickman copies slide right at 4.5 units per second from half a cell left of the
	/// cell. f steps by 0.05 while it stays below 0.25, about five copies.
	/// </summary>
	public virtual void ProcessGameEvent( AnimDodgeEvent _event )
	{
		for( float f = 0; f < 0.25f; f += 0.05f )
		{
			float wordFade = 0;
			float particleFade = 0.45f;

			// This exact comparison matches only the first pass, where f is literally 0, so that
			// copy is opaque white. Later copies are blue at 0.45 alpha. Example: f = 0.1 gives
			// colour (0, 0, 0.7, 0.45).
			if( f == 0 )
			{
				wordFade = 1;
				particleFade = 1;
			}

			Color[] dodgeColours = {
				new Color(wordFade, wordFade, 1-(f*3), particleFade),
				new Color(wordFade, wordFade, 1-(f*3), particleFade),
				new Color(wordFade, wordFade, 1-(f*3), particleFade),
				new Color(wordFade, wordFade, 1-(f*3), particleFade),
				new Color(wordFade, wordFade, 1-(f*3), 0) };
			// The fifth and sixth arguments are 0.45 - f while the start is delayed by f. The
			// delay plus that value is 0.451 for every copy.
			AnimParticles dodgingParticles = AnimParticles.CreateNewOneShot(
					"textures/particles/stickman1", 
					1.5f, 1.5f, 0, 0.45f-f, 0.45f-f, 0f, 1, dodgeColours, false, 
					new Vector3(4.5f, 0, -0.1f), 
					new Vector3(0, 0, 0), 
					new Vector3(0, 0, 0), 
					new Vector3(0, 0, 0), 
					false, ParticleShaderEnum.alpha_blended, true);
			
			dodgingParticles.SetDelay( 0.001f + f, false );
			dodgingParticles.transform.localPosition = new Vector3(_event.position.x - 0.5f, _event.position.y + 0.5f, -3) + GameManager.gridManager.CurrentGrid.transform.position;
			dodgingParticles.Play( _event.delay, true );
			
			if( appendNames )
			{
				dodgingParticles.name += " | AnimDodgeEvent";
			}
		}
		
		
		
	}
	
	/// <summary>
	/// Like the dodge effect, but the ghosts are yellow and move from fromPosition toward
	/// toPosition. The first copy is fully opaque rather than white.
	/// </summary>
	public virtual void ProcessGameEvent( AnimRetreatEvent _event )
	{

		for( float f = 0; f < 0.25f; f += 0.05f )
		{
			
			float wordFade = 0;
			float particleFade = 0.45f;
			// Red and green fall from 1 at f = 0 to 0.4 at f = 0.2, while blue stays 0.
			float colourFade = 1-(f*3);

			if( f == 0 )
			{
				particleFade = 1;
			}

			Color[] retreatColours = {
				new Color(colourFade, colourFade, wordFade, particleFade),
				new Color(colourFade, colourFade, wordFade, particleFade),
				new Color(colourFade, colourFade, wordFade, particleFade),
				new Color(colourFade, colourFade, wordFade, particleFade),
				new Color(colourFade, colourFade, wordFade, 0 )};
			
			// The velocity is 2.25 times the cell difference. Example: a one-cell step right gives
			// (2.25, 0), about one cell over 0.45 s.
			AnimParticles retreatParticles = AnimParticles.CreateNewOneShot(
					"textures/particles/stickman1", 
					1.5f, 1.5f, 0, 
					0.45f-f, 0.45f-f, 0f, 1, retreatColours, false, 
					new Vector3(2.25f * (_event.toPosition.x - _event.fromPosition.x), 2.25f * (_event.toPosition.y - _event.fromPosition.y), -0.1f), 
					new Vector3(0, 0, 0), 
					new Vector3(0, 0, 0), 
					new Vector3(0, 0, 0), 
					false, ParticleShaderEnum.alpha_blended, true);
			
			retreatParticles.SetDelay( 0.001f + f, false );
			retreatParticles.transform.localPosition = new Vector3(_event.fromPosition.x + 0.5f, _event.fromPosition.y + 0.5f, -3) + GameManager.gridManager.CurrentGrid.transform.position;
			retreatParticles.Play( _event.delay, true );
			
			if( appendNames )
			{
				retreatParticles.name += " | AnimRetreatEvent";
			}
		}
		
		
		
	}

	/// <summary>
	/// Flings the revealed tile sprite away from the player. The sprite is reparented under a new
	/// animation at its current world position, flipped 180 degrees about an axis across its
	/// flight, darkened, and faded out over about a second. It is skipped when there is no sprite,
	/// no player, or the player's GridPosX is below 0.
	/// </summary>
	public virtual void ProcessGameEvent( AnimRevealEvent _event )
	{
		PlayerObject player = GameManager.player;

		if( _event.revealSprite != null && player != null && player.GridPosX > -1 )
		{	
			// Direction from the player's cell to the revealed cell, with jitter of up to 0.4 on x
			// and 0.2 on y. When both are the same cell, the direction is pure jitter.
			Vector3 direction = new Vector3( _event.position.x - player.GridPosX + UnityEngine.Random.Range(-0.4f, 0.4f), _event.position.y - player.GridPosY + UnityEngine.Random.Range(-0.2f, 0.2f), 0 );

			direction.Normalize();

			AnimGeneral animgen = AnimGeneral.CreateNew( true );

			animgen.transform.position = _event.revealSprite.transform.position;

			if( _event.revealSprite.Parent != null )
			{
				_event.revealSprite.Parent.RemoveChild( _event.revealSprite );
			}

			animgen.AddChild( _event.revealSprite );
			_event.revealSprite.transform.localPosition = new Vector3( 0, 0, -1 );

			// Crossing with back gives an in-plane axis perpendicular to the flight, so the 180
			// degree turn flips the tile over like a card.
			Vector3 rotationAxis = Vector3.Cross( direction, Vector3.back );
			animgen.AddChildRotation( 0, Quaternion.AngleAxis( 0, rotationAxis ) );
			// The flip completes at a random time between 0.8 and 1 s.
			animgen.AddChildRotation( UnityEngine.Random.Range(0.8f, 1f), Quaternion.AngleAxis( 180, rotationAxis ) );
			
			// Grey level 0.35 to 0.55, used for the brief lighter key at 0.05 s.
			float sFade = 0.5f + UnityEngine.Random.Range( -0.15f, 0.05f ); 
			animgen.AddColor( new Color( 0, 0, 0, 0.75f ), 0 );
			animgen.AddColor( new Color( sFade, sFade, sFade, 0.7f ), 0.05f );
			animgen.AddColor( new Color( 0.1f, 0.1f, 0.1f, 0.6f ), 0.15f );
			animgen.AddColor( new Color( 0, 0, 0, 0.0f ), 1 ); 


			// Speed 3.1 to 3.9 units per second along the direction. From 0.5 s an acceleration of
			// 5 against the direction slows the tile.
			animgen.Velocity = direction * (3.5f + UnityEngine.Random.Range(-0.4f, 0.4f));
			animgen.AddAcceleration( 0.5f, direction * -5.0f );
				
			// 1.001 s outlasts the last colour key at 1 s.
			animgen.TimeToLive = 1.001f;

			animgen.Play();
		}
		
	}

	/// <summary>
	/// The edge variant. The tile stays at its cell under event.parentLevel and wobbles about the
	/// same kind of axis instead of flying, fading over half a second.
	/// </summary>
	public virtual void ProcessGameEvent( AnimRevealEdgeEvent _event )
	{
		PlayerObject player = GameManager.player;

		if( _event.revealSprite != null && player != null && player.GridPosX > -1 )
		{	
			Vector3 direction = new Vector3( _event.position.x - player.GridPosX + UnityEngine.Random.Range(-0.4f, 0.4f), _event.position.y - player.GridPosY + UnityEngine.Random.Range(-0.2f, 0.2f), 0 );

			direction.Normalize();

			AnimGeneral animgen = AnimGeneral.CreateNew( true );

			// Placed at the cell centre in parentLevel's local space, not at the sprite's previous
			// world position.
			_event.parentLevel.AddChild( animgen );
			animgen.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -2 );

			if( _event.revealSprite.Parent != null )
			{
				_event.revealSprite.Parent.RemoveChild( _event.revealSprite );
			}

			animgen.AddChild( _event.revealSprite );
			_event.revealSprite.transform.localPosition = new Vector3( 0, 0, -1 );

			Vector3 rotationAxis = Vector3.Cross( direction, Vector3.back );
			animgen.AddChildRotation( 0, Quaternion.AngleAxis( 0, rotationAxis ) );

			float mult = 1;
			// Adds keys every 0.12 to 0.18 s until 0.45. Each angle is 45 to 70 degrees, with a
			// sign that alternates and a size that decays by 0.8 per step, for example 60, then
			// -44, then 32.
			for( float f = 0; f < 0.45f; f += UnityEngine.Random.Range(0.12f, 0.18f) )
			{
				animgen.AddChildRotation( f, Quaternion.AngleAxis( mult * UnityEngine.Random.Range( 45f, 70f ), rotationAxis));
				mult *= -0.8f;
			}
			// The last key returns the tile flat at 0.5 s.
			animgen.AddChildRotation( 0.5f, Quaternion.AngleAxis( 0, rotationAxis ) );
			
			float sFade = 0.4f + UnityEngine.Random.Range( -0.15f, 0.1f ); 
			animgen.AddColor( new Color( 0, 0, 0, 0.75f ), 0 );
			animgen.AddColor( new Color( sFade, sFade, sFade, 0.7f ), 0.05f );
			animgen.AddColor( new Color( sFade, sFade, sFade, 0.6f ), 0.15f );
			animgen.AddColor( new Color( sFade/2, sFade/2, sFade/2, 0 ), 0.5f ); 

			
			// 0.501 s outlasts the final keys at 0.5.
			animgen.TimeToLive = 0.501f;

			animgen.Play();
		}
		
	}

	/// <summary>
	/// An eye icon fading from blue toward black and transparent at the cell centre.
	/// </summary>
	public virtual void ProcessGameEvent( AnimRevealGlyphEvent _event )
	{
		float invGlyphBrightness = 0.25f;
		float invGlyphAlpha = 1;
		
		Color[] invGlypherParticleColours = {
			new Color(invGlyphBrightness, invGlyphBrightness, 1, invGlyphAlpha),
			new Color(invGlyphBrightness, invGlyphBrightness, 0.75f, invGlyphAlpha),
			new Color(invGlyphBrightness, invGlyphBrightness, 0.5f, invGlyphAlpha),
			new Color(invGlyphBrightness, invGlyphBrightness, 0.25f, invGlyphAlpha),
			new Color(invGlyphBrightness, invGlyphBrightness, 0, 0) };
		
		AnimParticles invGlypherParticles = AnimParticles.CreateNew(
				"textures/particles/eye", 
				2f, 2f, 
				0f, 
				1.0f, 1.0f, 0f, 
				10, 10, 
				invGlypherParticleColours, false, 
				new Vector3(0, 0, 0.1f), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				false, ParticleShaderEnum.alpha_blended, false, 0.2f );
		
		invGlypherParticles.SetDelay( 0.001f, false );
		invGlypherParticles.transform.localPosition = new Vector3(_event.position.x + 0.5f, _event.position.y + 0.5f, -3) + GameManager.gridManager.CurrentGrid.transform.position;
		invGlypherParticles.Play( _event.delay, true );
		
		if( appendNames )
		{
			invGlypherParticles.name += " | AnimRevealGlyphEvent";
		}
	}

	/// <summary>
	/// The same as the glyph reveal, but the fading channel is red instead of blue.
	/// </summary>
	public virtual void ProcessGameEvent( AnimRevealBloodPowerGlyphEvent _event )
	{
		float invGlyphBrightness = 0.25f;
		float invGlyphAlpha = 1;
		
		Color[] invGlypherParticleColours = {
			new Color(1, invGlyphBrightness, invGlyphBrightness, invGlyphAlpha),
			new Color(0.75f, invGlyphBrightness, invGlyphBrightness, invGlyphAlpha),
			new Color(0.5f, invGlyphBrightness, invGlyphBrightness, invGlyphAlpha),
			new Color(0.25f, invGlyphBrightness, invGlyphBrightness, invGlyphAlpha),
			new Color(0, invGlyphBrightness, invGlyphBrightness, 0) };
		
		AnimParticles invGlypherParticles = AnimParticles.CreateNew(
				"textures/particles/eye", 
				2f, 2f, 0f, 
				1.0f, 1.0f, 0f, 
				10, 10, 
				invGlypherParticleColours, false, 
				new Vector3(0, 0, 0.1f), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				false, 
				ParticleShaderEnum.alpha_blended, 
				false,
				0.2f );
		
		invGlypherParticles.SetDelay( 0.001f, false );
		invGlypherParticles.transform.localPosition = new Vector3(_event.position.x + 0.5f, _event.position.y + 0.5f, -3) + GameManager.gridManager.CurrentGrid.transform.position;
		invGlypherParticles.Play( _event.delay, true );
		
		if( appendNames )
		{
			invGlypherParticles.name += " | AnimRevealBloodPowerGlyphEvent";
		}
	}

	/// <summary>
	/// Four yellow shields converge on the cell from its four neighbours. When they arrive, a spark
	/// burst and a larger stationary shield play at the centre.
	/// </summary>
	public virtual void ProcessGameEvent( AnimDeathProtectLoadEvent _event )
	{
		Color[] colours = {
			new Color(1, 1, 0, 0.4f),
			new Color(1, 1, 0, 0.5f),
			new Color(1, 1, 0, 0.6f),
			new Color(1, 1, 0, 0.7f),
			new Color(1, 1, 0, 0.8f) };
		
		float particleLifeTime = 0.3f;
		float inwardSpeed = 3;
		float particleSize = 1;
		
		AnimParticles dprotectUpParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/protection", 
				particleSize, particleSize, 
				0, 
				particleLifeTime, particleLifeTime, 
				0, 
				1, colours,
				false, 
				new Vector3( inwardSpeed, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				true, ParticleShaderEnum.additive, true);

		// Each emitter starts one cell out and moves inward at 3 units per second for its
		// 0.3-second life.
		dprotectUpParticles.transform.position = new Vector3( _event.position.x - 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		dprotectUpParticles.Play( _event.delay, false );

		if( appendNames )
		{
			dprotectUpParticles.name += " | AnimDeathProtectLoadEvent";
		}

		// The variable is reused. This second shield starts at x + 1.5, one cell right, and moves
		// left. The third starts below and the fourth above, following the same pattern on y.
		dprotectUpParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/protection", 
				particleSize, particleSize, 
				0, 
				particleLifeTime, particleLifeTime, 
				0, 
				1, colours,
				false, 
				new Vector3( -inwardSpeed, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				true, ParticleShaderEnum.additive, true);
		
		dprotectUpParticles.transform.position = new Vector3( _event.position.x + 1.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		dprotectUpParticles.Play( _event.delay, false );
		
		if( appendNames )
		{
			dprotectUpParticles.name += " | AnimDeathProtectLoadEvent";
		}

		dprotectUpParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/protection", 
				particleSize, particleSize, 
				0, 
				particleLifeTime, particleLifeTime, 
				0, 
				1, colours,
				false, 
				new Vector3( 0, inwardSpeed, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				true, ParticleShaderEnum.additive, true);
		
		dprotectUpParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y - 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		dprotectUpParticles.Play( _event.delay, false );
		
		if( appendNames )
		{
			dprotectUpParticles.name += " | AnimDeathProtectLoadEvent";
		}

		dprotectUpParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/protection", 
				particleSize, particleSize, 
				0, 
				particleLifeTime, particleLifeTime, 
				0, 
				1, colours,
				false, 
				new Vector3( 0, -inwardSpeed, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				true, ParticleShaderEnum.additive, true);
		
		dprotectUpParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 1.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		dprotectUpParticles.Play( _event.delay, false );
		
		if( appendNames )
		{
			dprotectUpParticles.name += " | AnimDeathProtectLoadEvent";
		}

		AnimParticles protectUp = AnimParticles.CreateNewOneShot("textures/particles/whiteparticle", 0.2f, 0.2f, 0f, 0.3f, 0.6f, 0f, 25, new Color[] {Color.red, Color.green, Color.blue, Color.white, Color.white}, false, new Vector3( 0, 0, 0), new Vector3(1.5f, 1.5f, 0), new Vector3(0, 0, 0), new Vector3(5, 10, 0), true, ParticleShaderEnum.additive, true);
		
		protectUp.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		// This is played after particleLifeTime (0.3 s), about when the converging shields reach the
		// centre.
		protectUp.Play( _event.delay + particleLifeTime, false );

		if( appendNames )
		{
			protectUp.name += " | AnimDeathProtectLoadEvent";
		}


		// The final larger shield: size 2, stationary at the centre, fading from opaque yellow
		// over 0.6.
		dprotectUpParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/protection", 
				2f, 2f, 0, 
				0.6f, 0.6f, 0f, 
				1, 
				new Color[]{ 
					new Color(1, 1, 0, 1), 
					new Color(1, 1, 0, 0.9f), 
					new Color(1, 1, 0, 0.6f), 
					new Color(1, 1, 0, 0.3f), 
					new Color(1, 1, 0, 0)}, 
				false, 
				new Vector3( 0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				true, ParticleShaderEnum.additive, true);
		
		dprotectUpParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		dprotectUpParticles.Play( _event.delay + particleLifeTime, false );

		if( appendNames )
		{
			dprotectUpParticles.name += " | AnimDeathProtectLoadEvent";
		}
	}
	
	/// <summary>
	/// Splits a shield into two halves that fly apart at 2.5 units per second, the first half left
	/// and the second half right.
	/// </summary>
	public virtual void ProcessGameEvent( AnimDeathProtectTriggerEvent _event )
	{
		float outwardSpeed = 2.5f;
		
		AnimParticles dprotectUpParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/protection_half1", 
				2f, 2f, 0, 
				0.6f, 0.6f, 0f, 
				1, 
				new Color[]{ 
					new Color(1, 1, 0, 1), 
					new Color(1, 1, 0, 0.9f), 
					new Color(1, 1, 0, 0.6f), 
					new Color(1, 1, 0, 0.3f), 
					new Color(1, 1, 0, 0)}, 
				false, 
				new Vector3( -outwardSpeed, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				true, ParticleShaderEnum.additive, true);
		
		dprotectUpParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		dprotectUpParticles.Play( _event.delay, false );
		
		if( appendNames )
		{
			dprotectUpParticles.name += " | AnimDeathProtectTriggerEvent";
		}
		
		dprotectUpParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/protection_half2", 
				2f, 2f, 0, 
				0.6f, 0.6f, 0f, 
				1, 
				new Color[]{ 
					new Color(1, 1, 0, 1), 
					new Color(1, 1, 0, 0.9f), 
					new Color(1, 1, 0, 0.6f), 
					new Color(1, 1, 0, 0.3f), 
					new Color(1, 1, 0, 0)}, 
				false, 
				new Vector3( outwardSpeed, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0, 0, 0), 
				true, ParticleShaderEnum.additive, true);
		
		dprotectUpParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		dprotectUpParticles.Play( _event.delay, false );
		
		if( appendNames )
		{
			dprotectUpParticles.name += " | AnimDeathProtectTriggerEvent";
		}
	}
	
	/// <summary>
	/// A spiky ring and bright ring sparks at the cell centre.
	/// </summary>
	public virtual void ProcessGameEvent( AnimKnockBackEvent _event )
	{
		Color[] colours = {
			new Color(0.5f, 0.5f, 0.5f, 0.8f),
			new Color(0.8f, 0.8f, 0, 0.8f),
			new Color(1, 1, 0, 0.6f),
			new Color(0.8f, 0.8f, 0.8f, 0.3f),
			new Color(0.4f, 0.4f, 0.4f, 0) };
		
		AnimParticles knockBackParticles = AnimParticles.CreateNewOneShot(
				"textures/particles/spikyRing", 
				0.8f, 1.5f, 2, 
				0.2f, 0.8f, 0.3f, 
				3, colours,
				false, 
				new Vector3(0, 0, 0), 
				new Vector3(0.1f, 0.1f, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(0.1f, 0.1f, 0), 
				true, true, 0f, 0.3f, ParticleShaderEnum.alpha_blended, true );
		
		// colours gets a new array for the second emitter. The first emitter has already received
		// the first array.
		colours = new Color[]{
			new Color(0.2f, 0.2f, 0.2f, 0.1f),
			new Color(0.8f, 0.8f, 0.8f, 0.5f),
			new Color(1, 1, 1, 0.4f),
			new Color(1, 1, 1, 0.2f),
			new Color(1, 1, 1, 0) };
		
		AnimParticles knockBackParticles2 = AnimParticles.CreateNewOneShot(
				"textures/particles/offRing", 
				0.2f, 0.5f, 2, 
				0.4f, 1f, 0.25f, 
				40, colours, 
				false, 
				new Vector3(0, 0, 0), 
				new Vector3(1.5f, 1.5f, 0), 
				new Vector3(0, 0, 0), 
				new Vector3(3, 3, 0), 
				true, true, 0f, 0.3f, ParticleShaderEnum.additive, true);
		
		knockBackParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		knockBackParticles2.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		knockBackParticles.Play( _event.delay, false );
		knockBackParticles2.Play( _event.delay, false );

		if( appendNames )
		{
			knockBackParticles.name += " | AnimKnockBackEvent";
		}
		if( appendNames )
		{
			knockBackParticles2.name += " | AnimKnockBackEvent";
		}
	}
	
	/// <summary>
	/// When damage was done, two flame layers and smoke burst from the enemy's cell. Otherwise only
	/// a small smoke puff appears. Both branches parent the effect to the enemy's ParentLevel and
	/// use the level-local enemyPos.
	/// </summary>
	public virtual void ProcessGameEvent( AnimEnemyBurnEvent _event )
	{
		if( _event.damaged )
		{
			AnimParticles fireballParticles = AnimParticles.CreateNewOneShot( 
					"textures/particles/fireParticle01", 
					0.2f, 0.4f, -0.5f, 
					0.4f, 0.5f, 0.05f, 
					70,
					new Color[]{ 
						new Color(0.25f, 0.11f,0.05f), 
						new Color(0.50f, 0.22f,0.11f), 
						new Color(1.00f,0.45f,0.23f), 
						new Color(0.50f, 0.22f,0.11f), 
						new Color(0.25f, 0.11f,0.05f) }, 
					true, 
					new Vector3( 0, 1, 0 ), new Vector3(0.1f, 0.1f, 0), 
					new Vector3( 0, 0, 0 ), new Vector3(0.1f, 0.1f, 0), 
					true, true, 0, 100, ParticleShaderEnum.additive, true );
			// EmitFromCenter is set on each of the three layers after creation.
			fireballParticles.EmitFromCenter = true;
		
			AnimParticles fireballParticles2 = AnimParticles.CreateNewOneShot( 
					"textures/particles/fireParticle02", 
					0.2f, 0.4f, -0.5f, 
					0.6f, 0.5f, 0.05f, 
					70, 
					new Color[]{ 
						new Color(0.25f, 0.11f,0.05f), 
						new Color(0.50f, 0.22f,0.11f), 
						new Color(1.00f,0.45f,0.23f), 
						new Color(0.50f, 0.22f,0.11f), 
						new Color(0.25f, 0.11f,0.05f) }, 
					true, 
					new Vector3( 0, 1, 0 ), new Vector3(0.1f, 0.1f, 0), 
					new Vector3( 0, 0, 0 ), new Vector3(0.1f, 0.1f, 0), 
					true, true, 0, 100, ParticleShaderEnum.additive, true );
			fireballParticles2.EmitFromCenter = true;
		
			AnimParticles smokefireballParticles = AnimParticles.CreateNewOneShot( 
					"textures/particles/smoke1", 
					0.2f, 0.35f, 0.75f, 
					0.7f, 0.9f, 0.05f, 
					30,
					new Color[]{ 
						new Color(0.25f, 0.25f, 0.25f, 0.2f),
						new Color(0.30f, 0.30f, 0.30f, 0.25f),
						new Color(0.35f, 0.35f, 0.35f, 0.3f),
						new Color(0.20f, 0.20f, 0.20f, 0.4f),
						new Color(0.00f, 0.00f, 0.00f, 0) }, 
					true, 
					new Vector3( 0, 1.05f, 0 ), new Vector3(0.05f, 0.05f, 0), 
					new Vector3( 0, 0.1f, 0 ), new Vector3(0.12f, 0.12f, 0), 
					true, true, 0, 10, ParticleShaderEnum.alpha_blended, true );
			smokefireballParticles.EmitFromCenter = true;
		
			_event.enemy.ParentLevel.AddChild( fireballParticles );
			_event.enemy.ParentLevel.AddChild( fireballParticles2 );
			_event.enemy.ParentLevel.AddChild( smokefireballParticles );
			
			fireballParticles.transform.localPosition = new Vector3( _event.enemyPos.x + 0.5f, _event.enemyPos.y + 0.5f, -3.2f);
			fireballParticles2.transform.localPosition = new Vector3( _event.enemyPos.x + 0.5f, _event.enemyPos.y + 0.5f, -3.2f);
			// The smoke sits 0.01 further along z than the flames.
			smokefireballParticles.transform.localPosition = new Vector3( _event.enemyPos.x + 0.5f, _event.enemyPos.y + 0.5f, -3.19f);
			
			fireballParticles.Play( _event.delay, false );
			fireballParticles2.Play( _event.delay, false );
			smokefireballParticles.Play( _event.delay, false );

			if( appendNames )
			{
				fireballParticles.name += " | AnimEnemyBurnEvent";
			}
			if( appendNames )
			{
				fireballParticles2.name += " | AnimEnemyBurnEvent";
			}
			if( appendNames )
			{
				smokefireballParticles.name += " | AnimEnemyBurnEvent";
			}
		}
		else
		{
			Color[] smokeColours = { 
				new Color(0.25f, 0.25f, 0.25f, 0), 
				new Color(0.30f, 0.30f, 0.30f, 0.25f),
				new Color(0.35f, 0.35f, 0.35f, 0.3f),
				new Color(0.20f, 0.20f, 0.20f, 0.4f),
				new Color(0.00f, 0.00f, 0.00f, 0) };
			
			// The puff uses the smoke2 texture with a slight downward drift (y -0.2).
			AnimParticles smoke_puff_Particles = AnimParticles.CreateNewOneShot( 
					"textures/particles/smoke2", 
					0.2f, 0.35f, 0.75f, 
					0.5f, 0.9f, 0.25f, 
					10, 
					smokeColours, 
					true, 
					new Vector3( 0, 1, 0 ), new Vector3(0.05f, 0.05f, 0), 
					new Vector3( 0, -0.2f, 0 ), new Vector3(0.12f, 0.12f, 0), 
					true, true, 0, 10, ParticleShaderEnum.alpha_blended, true );

			_event.enemy.ParentLevel.AddChild( smoke_puff_Particles );

			smoke_puff_Particles.transform.localPosition = new Vector3( _event.enemyPos.x + 0.5f, _event.enemyPos.y + 0.5f, -2.9f);

			smoke_puff_Particles.Play( _event.delay, false );
			if( appendNames )
			{
				smoke_puff_Particles.name += " | AnimEnemyBurnEventPuff";
			}
		}
	}
	
	/// <summary>
	/// Impact effect. Two flame bursts and a lighter smoke layer start at the event delay, a darker
	/// smoke layer 0.3 s later, and four lingering flame emitters at delay + 0.2 in two random
	/// spots inside the cell.
	/// </summary>
	public virtual void ProcessGameEvent( AnimFireballEvent _event )
	{
		AnimParticles fireballParticles = AnimParticles.CreateNewOneShot( 
				"textures/particles/fireParticle01", 
				0.5f, 1f, -0.5f, 
				0.4f, 0.5f, 0.8f, 
				70,
				new Color[]{ 
					new Color(0.25f, 0.11f,0.05f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(1.00f,0.45f,0.23f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(0.25f, 0.11f,0.05f) }, 
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(2, 2, 0), 
				new Vector3( 0, 0, 0 ), new Vector3(3, 3, 0), 
				true, true, 0, 100, ParticleShaderEnum.additive, true );

		AnimParticles fireballParticles2 = AnimParticles.CreateNewOneShot( 
				"textures/particles/fireParticle02", 
				0.5f, 1f, -0.5f, 
				0.6f, 0.5f, 0.8f, 
				70, 
				new Color[]{ 
					new Color(0.25f, 0.11f,0.05f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(1.00f,0.45f,0.23f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(0.25f, 0.11f,0.05f) }, 
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(2, 2, 0), 
				new Vector3( 0, 0, 0 ), new Vector3(3, 3, 0), 
				true, true, 0, 100, ParticleShaderEnum.additive, true );

		AnimParticles smokefireballParticles = AnimParticles.CreateNewOneShot( 
				"textures/particles/smokeParticle01", 
				0.25f, 0.5f, -0.5f, 
				0.6f, 0.8f, 1.2f, 
				80,
				new Color[]{ 
					new Color(0.1f, 0.1f, 0.1f), 
					new Color(0.1f, 0.1f, 0.1f), 
					new Color(0.1f, 0.1f, 0.1f), 
					new Color(0.1f, 0.1f, 0.1f), 
					new Color(0.1f, 0.1f, 0.1f) }, 
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(0.2f, 0.2f, 0), 
				new Vector3( 0, 1f, 0 ), new Vector3(3f, 3f, 0), 
				true, true, 0, 100, ParticleShaderEnum.additive, true );
		
		
		
		Color[] smokeColours = { 
			new Color(0.25f, 0.25f, 0.25f, 0), 
			new Color(0.50f, 0.50f, 0.50f, 0.2f),
			new Color(0.50f, 0.50f, 0.50f, 0.3f),
			new Color(0.35f, 0.35f, 0.35f, 0.2f),
			new Color(0.20f, 0.20f, 0.20f, 0) };
		
		AnimParticles smokefireballParticles2 = AnimParticles.CreateNewOneShot( 
				"textures/particles/smoke1", 
				0.5f, 0.8f, 0.75f, 
				0.7f, 0.9f, 1.2f, 
				30,
				smokeColours, 
				true, 
				new Vector3( 0, 1.5f, 0 ), new Vector3(0.5f, 0.5f, 0), 
				new Vector3( 0, -1, 0 ), new Vector3(3, 3, 0), 
				true, true, 0, 10, ParticleShaderEnum.alpha_blended, true );
		
		fireballParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		fireballParticles2.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		smokefireballParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		smokefireballParticles2.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -2.99f ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		fireballParticles.Play( _event.delay, false );
		fireballParticles2.Play( _event.delay, false );
		// The dark smoke follows the flames by 0.3 s.
		smokefireballParticles.Play( _event.delay + 0.3f, false );
		smokefireballParticles2.Play( _event.delay, false );

		if( appendNames )
		{
			fireballParticles.name += " | AnimFireballEvent";
		}
		if( appendNames )
		{
			fireballParticles2.name += " | AnimFireballEvent";
		}
		if( appendNames )
		{
			smokefireballParticles.name += " | AnimFireballEvent";
		}
		if( appendNames )
		{
			smokefireballParticles2.name += " | AnimFireballEvent";
		}

		AnimParticles impactFlames1 = AnimParticles.CreateNew( 
				"textures/particles/fireParticle01", 
				0.1f, 0.2f, -0.5f, 
				0.6f, 0.8f, 0.1f, 
				20,
				20,
				new Color[]{ 
					new Color(0.25f, 0.11f,0.05f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(1.00f,0.45f,0.23f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(0.25f, 0.11f,0.05f) }, 
				true, 
				new Vector3( 0, 0.1f, 0 ), new Vector3(0.25f, 0.25f, 0), 
				new Vector3( 0, 0, 0 ), new Vector3(0.25f, 0.25f, 0), 
				false, true, 0, 100, ParticleShaderEnum.additive, false, 2.5f );
		
		AnimParticles impactFlames2 = AnimParticles.CreateNew( 
				"textures/particles/fireParticle02", 
				0.1f, 0.2f, -0.5f, 
				0.6f, 0.8f, 0.1f, 
				20, 
				20,
				new Color[]{ 
					new Color(0.25f, 0.11f,0.05f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(1.00f,0.45f,0.23f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(0.25f, 0.11f,0.05f) }, 
				true, 
				new Vector3( 0, 0.1f, 0 ), new Vector3(0.25f, 0.25f, 0), 
				new Vector3( 0, 0, 0 ), new Vector3(0.25f, 0.25f, 0), 
				false, 
				true, 0, 100, ParticleShaderEnum.additive, false, 2.5f );
		
		AnimParticles impactFlames3 = AnimParticles.CreateNew( 
				"textures/particles/fireParticle01", 
				0.1f, 0.2f, -0.5f, 
				0.6f, 0.8f, 0.1f, 
				20, 
				20,
				new Color[]{ 
					new Color(0.25f, 0.11f,0.05f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(1.00f,0.45f,0.23f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(0.25f, 0.11f,0.05f) }, 
				true, 
				new Vector3( 0, 0.1f, 0 ), new Vector3(0.25f, 0.25f, 0), 
				new Vector3( 0, 0, 0 ), new Vector3(0.25f, 0.25f, 0), 
				false, true, 0, 100, ParticleShaderEnum.additive, false, 2.5f );
		
		AnimParticles impactFlames4 = AnimParticles.CreateNew( 
				"textures/particles/fireParticle02", 
				0.1f, 0.2f, -0.5f, 
				0.6f, 0.8f, 0.1f, 
				20, 
				20,
				new Color[]{ 
					new Color(0.25f, 0.11f,0.05f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(1.00f,0.45f,0.23f), 
					new Color(0.50f, 0.22f,0.11f), 
					new Color(0.25f, 0.11f,0.05f) }, 
				true, 
				new Vector3( 0, 0.1f, 0 ), new Vector3(0.25f, 0.25f, 0), 
				new Vector3( 0, 0, 0 ), new Vector3(0.25f, 0.25f, 0), 
				false, true, 0, 100, ParticleShaderEnum.additive, false, 2.5f );
		
		// Offsets of 0.1 to 0.9 keep each spot inside the cell. Flames 1 and 2 share the first
		// spot, and 3 and 4 share the second.
		float offsetX = UnityEngine.Random.Range(0.1f, 0.9f);
		float offsetY = UnityEngine.Random.Range(0.1f, 0.9f);

		// These four are parented to the current grid and use local positions, unlike the
		// world-positioned bursts above.
		GameManager.gridManager.CurrentGrid.AddChild( impactFlames1 );
		GameManager.gridManager.CurrentGrid.AddChild( impactFlames2 );
		GameManager.gridManager.CurrentGrid.AddChild( impactFlames3 );
		GameManager.gridManager.CurrentGrid.AddChild( impactFlames4 );

		impactFlames1.transform.localPosition = new Vector3( _event.position.x + offsetX, _event.position.y + offsetY, -3);
		impactFlames2.transform.localPosition = new Vector3( _event.position.x + offsetX, _event.position.y + offsetY, -3 );

		offsetX = UnityEngine.Random.Range(0.1f, 0.9f);
		offsetY = UnityEngine.Random.Range(0.1f, 0.9f);
		impactFlames3.transform.localPosition = new Vector3( _event.position.x + offsetX, _event.position.y + offsetY, -3 );
		impactFlames4.transform.localPosition = new Vector3( _event.position.x + offsetX, _event.position.y + offsetY, -3 );

		impactFlames1.Play( _event.delay + 0.2f, false );
		impactFlames2.Play( _event.delay + 0.2f, false );
		impactFlames3.Play( _event.delay + 0.2f, false );
		impactFlames4.Play( _event.delay + 0.2f, false );

		if( appendNames )
		{
			impactFlames1.name += " | AnimFireballEvent";
		}
		if( appendNames )
		{
			impactFlames2.name += " | AnimFireballEvent";
		}
		if( appendNames )
		{
			impactFlames3.name += " | AnimFireballEvent";
		}
		if( appendNames )
		{
			impactFlames4.name += " | AnimFireballEvent";
		}
	}
	
	/// <summary>
	/// Black stone particles from four directions at the cell centre, at z 1.
	/// </summary>
	public virtual void ProcessGameEvent( AnimConcealEvent _event )
	{
		Color concealColour = new Color(0, 0, 0);
		Color[] concealColours = { concealColour, concealColour, concealColour, concealColour, concealColour };
		
		// The four emitters differ only in the sign and axis of their two direction vectors: +x,
		// -x, +y and -y.
		AnimParticles  particles_concealWall1= AnimParticles.CreateNewOneShot( 
				"textures/particles/stoneParticle", 
				0.5f, 1f, -0.8f, 
				0.2f, 1f, 0.5f, 
				15, 
				concealColours, 
				true, 
				new Vector3( 1.2f, 0, 0 ), new Vector3(0, 0, 0), 
				new Vector3( -0.5f, 0, 0 ), new Vector3(0, 0, 0), 
				false, true, 0f, 100, ParticleShaderEnum.alpha_blended, true );
		
		AnimParticles  particles_concealWall2= AnimParticles.CreateNewOneShot( 
				"textures/particles/stoneParticle", 
				0.5f, 1f, -0.8f, 
				0.2f, 1f, 0.5f, 
				15, 
				concealColours, 
				true, 
				new Vector3( -1.2f, 0, 0 ), new Vector3(0, 0, 0), 
				new Vector3( 0.5f, 0, 0 ), new Vector3(0, 0, 0), 
				false, true, 0f, 100, ParticleShaderEnum.alpha_blended, true );
		
		AnimParticles  particles_concealWall3= AnimParticles.CreateNewOneShot( 
				"textures/particles/stoneParticle", 
				0.5f, 1f, -0.8f, 
				0.2f, 1f, 0.5f, 
				15, 
				concealColours, 
				true, 
				new Vector3( 0, 1.2f, 0 ), new Vector3(0, 0, 0), 
				new Vector3( 0, -0.5f, 0 ), new Vector3(0, 0, 0), 
				false, true, 0f, 100, ParticleShaderEnum.alpha_blended, true );
		
		AnimParticles  particles_concealWall4= AnimParticles.CreateNewOneShot( 
				"textures/particles/stoneParticle", 
				0.5f, 1f, -0.8f, 
				0.2f, 1f, 0.5f, 
				15, 
				concealColours, 
				true, 
				new Vector3( 0, -1.2f, 0 ), new Vector3(0, 0, 0), 
				new Vector3( 0, 0.5f, 0 ), new Vector3(0, 0, 0), 
				false, true, 0f, 100, ParticleShaderEnum.alpha_blended, true );
		
		particles_concealWall1.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, 1 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles_concealWall2.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, 1 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles_concealWall3.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, 1 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles_concealWall4.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, 1 ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		particles_concealWall1.Play( _event.delay, true );
		particles_concealWall2.Play( _event.delay, true );
		particles_concealWall3.Play( _event.delay, true );
		particles_concealWall4.Play( _event.delay, true );

		if( appendNames )
		{
			particles_concealWall1.name += " | AnimConcealEvent";
		}
		if( appendNames )
		{
			particles_concealWall2.name += " | AnimConcealEvent";
		}
		if( appendNames )
		{
			particles_concealWall3.name += " | AnimConcealEvent";
		}
		if( appendNames )
		{
			particles_concealWall4.name += " | AnimConcealEvent";
		}
	}
	
	
	/// <summary>
	/// Four debris emitters in browns and grey, plus eight trailing sparks from around the cell
	/// centre.
	/// </summary>
	public virtual void ProcessGameEvent( AnimWallDestructionEvent _event )
	{
		Color debrisBrown = new Color(0.35f, 0.247f, 0.01f);
		Color[] debrisBrownColours = { debrisBrown, debrisBrown, debrisBrown, debrisBrown, debrisBrown };
		
		AnimParticles  particles_wallDestruct1= AnimParticles.CreateNewOneShot( 
				"textures/particles/smoke1", 
				0.6f, 1f, -0.6f, 
				0.2f, 1f, 0.5f, 
				15, 
				debrisBrownColours, 
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(1.2f, 1.2f, 0), 
				new Vector3( 0, 0, 0 ), new Vector3(0.5f, 0.5f, 0), 
				false, true, 0f, 100, ParticleShaderEnum.alpha_blended, true );
		
		// debrisBrown and the array are replaced for each emitter. Earlier emitters already hold
		// their own arrays.
		debrisBrown = new Color(0.611f, 0.341f, 0.09f);
		debrisBrownColours = new Color[]{ debrisBrown, debrisBrown, debrisBrown, debrisBrown, debrisBrown };
		
		AnimParticles  particles_wallDestruct2= AnimParticles.CreateNewOneShot( 
				"textures/particles/smoke2", 
				0.6f, 1f, -0.6f, 
				0.2f, 1f, 0.5f, 
				15, 
				debrisBrownColours, 
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(1.2f, 1.2f, 0), 
				new Vector3( 0, 0, 0 ), new Vector3(0.5f, 0.5f, 0), 
				false, true, 0f, 100, ParticleShaderEnum.alpha_blended, true );
		
		debrisBrown = new Color(0.384f, 0.286f, 0.16f);
		debrisBrownColours = new Color[]{ debrisBrown, debrisBrown, debrisBrown, debrisBrown, debrisBrown };
		
		AnimParticles  particles_wallDestruct3= AnimParticles.CreateNewOneShot( 
				"textures/particles/smoke3", 
				0.6f, 1f, -0.6f, 
				0.2f, 1f, 0.5f, 
				15, 
				debrisBrownColours, 
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(1.2f, 1.2f, 0), 
				new Vector3( 0, 0, 0 ), new Vector3(0.5f, 0.5f, 0), 
				false, true, 0f, 100, ParticleShaderEnum.alpha_blended, true );
		
		debrisBrown = new Color(0.568f, 0.568f, 0.568f);
		debrisBrownColours = new Color[]{ debrisBrown, debrisBrown, debrisBrown, debrisBrown, debrisBrown };
		
		AnimParticles  particles_wallDestruct4= AnimParticles.CreateNewOneShot( 
				"textures/particles/smoke4", 
				0.7f, 1f, -0.8f, 
				0.2f, 0.6f, 0.5f, 
				5, 
				debrisBrownColours, 
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(0.5f, 0.5f, 0), 
				new Vector3( 0, 0, 0 ), new Vector3(1, 1, 0), 
				true, true, 0f, 100, ParticleShaderEnum.alpha_blended, true );
		
		particles_wallDestruct1.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, 1 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles_wallDestruct2.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, 1 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles_wallDestruct3.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, 1 ) + GameManager.gridManager.CurrentGrid.transform.position;
		// The grey layer sits at z -3 while the three brown layers sit at z 1.
		particles_wallDestruct4.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		particles_wallDestruct1.Play( _event.delay, true );
		particles_wallDestruct2.Play( _event.delay, true );
		particles_wallDestruct3.Play( _event.delay, true );
		particles_wallDestruct4.Play( _event.delay, true );

		if( appendNames )
		{
			particles_wallDestruct1.name += " | AnimWallDestructionEvent";
		}
		if( appendNames )
		{
			particles_wallDestruct2.name += " | AnimWallDestructionEvent";
		}
		if( appendNames )
		{
			particles_wallDestruct3.name += " | AnimWallDestructionEvent";
		}
		if( appendNames )
		{
			particles_wallDestruct4.name += " | AnimWallDestructionEvent";
		}

		// Eight sparks, each starting within 0.3 of the cell centre.
		for( int i = 0; i < 8; i++ )
		{
			AnimGeneral anim = AnimGeneral.CreateNew( true );
			float animTime = UnityEngine.Random.Range( 0.7f, 1.2f );

			anim.transform.position = new Vector3( _event.position.x + 0.5f + UnityEngine.Random.Range(-0.3f, 0.3f), _event.position.y + 0.5f + UnityEngine.Random.Range(-0.3f, 0.3f), -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
			// Lives 0.01 s past its fade-out key at animTime.
			anim.TimeToLive = animTime + 0.01f;
			// Mostly upward launch: x -1.5 to 1.5 and y -1 to 3, pulled down by the constant -1.5
			// y acceleration added at time 0.
			anim.Velocity = new Vector3( UnityEngine.Random.Range( -1.5f, 1.5f ), UnityEngine.Random.Range( -1f, 3f ), UnityEngine.Random.Range( -0.01f, 0.02f ) );

			anim.AddAcceleration( 0, new Vector3( 0, -1.5f, 0 ) );
			anim.SetTrail( UnityEngine.Random.Range( 0.05f, 0.1f ), 0, 0.3f );

			// A random green channel from 0 to 1 makes each spark somewhere between red and
			// yellow.
			float fade = UnityEngine.Random.Range( 0f, 1f );
			
			anim.AddColor( new Color( 1f, fade, 0f, 0.6f ), 0 );
			anim.AddColor( new Color( 1f, fade, 0f, 0.0f ), animTime );
			
			anim.Play( _event.delay, true );
		}

		
	}
	
	/// <summary>
	/// Particles rise at a y velocity of 1.4, fading from white through orange and magenta to red.
	/// </summary>
	public virtual void ProcessGameEvent( AnimPetrifyEffectEvent _event )
	{
		Color rockColour = new Color(1, 1, 1, 0.5f);
		Color rockColour2 = new Color(1, 0.8f, 0, 0.8f);
		Color rockColour3 = new Color(1, 0, 1, 0.6f);
		Color rockColour4 = new Color(1, 0, 0, 0.4f);
		Color[] petrifyingParticleColours = { rockColour, rockColour2, rockColour3, rockColour4, new Color(1, 0, 0, 0) };
		
		AnimParticles petrifyingParticles = AnimParticles.CreateNew( 
				"textures/particles/spellparticle", 
				0.2f, 0.5f, -0.5f, 
				0.6f, 0.8f, 0.5f, 
				30, 35, 
				petrifyingParticleColours, 
				false, 
				new Vector3( 0, 1.4f, 0 ), 
				new Vector3(0.2f, 0.2f, 0), 
				new Vector3( 0, 0, 0 ), 
				new Vector3( 0.0f, 0.0f, 0.0f ), 
				true, 
				ParticleShaderEnum.alpha_blended, 
				false,
				0.75f );
		
		petrifyingParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3.5f ) + GameManager.gridManager.CurrentGrid.transform.position;
		petrifyingParticles.Play( _event.delay, true );

		if( appendNames )
		{
			petrifyingParticles.name += " | AnimPetrifyEffectEvent";
		}
	}

	/// <summary>
	/// White, cyan and blue shards converge from three sides.
	/// </summary>
	public virtual void ProcessGameEvent( AnimFreezeEvent _event )
	{
		// Each array holds one colour five times, so each emitter keeps a single colour across all
		// its keys.
		Color[] debrisWhiteColours = { Color.white, Color.white, Color.white, Color.white, Color.white };
		Color[] debrisCyanColours = { Color.cyan, Color.cyan, Color.cyan, Color.cyan, Color.cyan };
		Color[] debrisBlueColours = { Color.blue, Color.blue, Color.blue, Color.blue, Color.blue };
		
		AnimParticles  particles_freezeWall1= AnimParticles.CreateNewOneShot( 
				"textures/particles/stoneParticle", 
				0.5f, 1f, -0.8f, 
				2f, 2f, 0.5f, 
				15, 
				debrisWhiteColours, 
				true, 
				new Vector3( 1.2f, 0, 0 ), new Vector3(0, 0, 0), 
				new Vector3( -0.5f, 0, 0 ), new Vector3(0, 0, 0), 
				false, true, 0f, 100, ParticleShaderEnum.additive, true );
		
		AnimParticles  particles_freezeWall2= AnimParticles.CreateNewOneShot( 
				"textures/particles/stoneParticle", 
				0.5f, 1f, -0.8f, 
				2f, 2f, 0.5f, 
				15, 
				debrisCyanColours, 
				true, 
				new Vector3( -1.2f, 0, 0 ), new Vector3(0, 0, 0), 
				new Vector3( 0.5f, 0, 0 ), new Vector3(0, 0, 0), 
				false, true, 0f, 100, ParticleShaderEnum.additive, true );
		
		AnimParticles  particles_freezeWall3= AnimParticles.CreateNewOneShot( 
				"textures/particles/stoneParticle", 
				0.5f, 1f, -0.8f, 
				2f, 2f, 0.5f, 
				15, 
				debrisBlueColours, 
				true, 
				new Vector3( 0, 1.2f, 0 ), new Vector3(0, 0, 0), 
				new Vector3( 0, -0.5f, 0 ), new Vector3(0, 0, 0), 
				false, true, 0f, 100, ParticleShaderEnum.additive, true );
		
		particles_freezeWall1.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, 1 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles_freezeWall2.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, 1 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles_freezeWall3.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, 1 ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		particles_freezeWall1.Play( _event.delay, true);
		particles_freezeWall2.Play( _event.delay, true);
		particles_freezeWall3.Play( _event.delay, true);

		if( appendNames )
		{
			particles_freezeWall1.name += " | AnimFreezeEvent";
		}
		if( appendNames )
		{
			particles_freezeWall2.name += " | AnimFreezeEvent";
		}
		if( appendNames )
		{
			particles_freezeWall3.name += " | AnimFreezeEvent";
		}
	}

	/// <summary>
	/// Cyan trails and sparkles at both ends of the jump: four emitters, all starting at the event
	/// delay.
	/// </summary>
	public virtual void ProcessGameEvent( AnimTeleportEvent _event )
	{
		Color trailColour = new Color(0, 0.75f, 0.72f);
		Color[] trailColours = { trailColour, trailColour, trailColour, trailColour, trailColour };
		
		AnimParticles  particles_trails1= AnimParticles.CreateNewOneShot( 
				"textures/particles/teleportParticle", 
				0.8f, 1, 0, 
				0.4f, 0.8f, 0.01f, 
				12, 
				trailColours,
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(0, 1, 0), 
				new Vector3( 0, 0, 0.0f), new Vector3( 0, 0, 0 ), 
				true, ParticleShaderEnum.additive, true );
		
		AnimParticles  particles_trails2= AnimParticles.CreateNewOneShot( 
				"textures/particles/teleportParticle", 
				0.8f, 1, 0, 
				0.4f, 0.8f, 0.01f, 
				12, 
				trailColours, 
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(0, 1, 0), 
				new Vector3( 0, 0, 0), new Vector3( 0, 0, 0 ), 
				true, ParticleShaderEnum.additive, true );
		
		AnimParticles  particles_trails3= AnimParticles.CreateNewOneShot( 
				"textures/particles/sparkleParticle", 
				0.2f, 0.5f, 0, 
				0.4f, 0.8f, 1, 
				15, 
				trailColours, 
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(0.2f, 0.2f, 0), 
				new Vector3( 0, 0, 0.0f), new Vector3( 0, 0, 0 ), 
				false, ParticleShaderEnum.additive, true );
		
		AnimParticles  particles_trails4= AnimParticles.CreateNewOneShot( 
				"textures/particles/sparkleParticle", 
				0.2f, 0.5f, 0, 
				0.4f, 0.8f, 1, 
				15, 
				trailColours, 
				true, 
				new Vector3( 0, 0, 0 ), new Vector3(0.2f, 0.2f, 0), 
				new Vector3( 0, 0, 0), new Vector3( 0, 0, 0 ), 
				false, ParticleShaderEnum.additive, true );
		
		particles_trails1.transform.position = new Vector3( _event.toPosition.x + 0.5f, _event.toPosition.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles_trails2.transform.position = new Vector3( _event.fromPosition.x + 0.5f, _event.fromPosition.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		particles_trails3.transform.position = new Vector3( _event.toPosition.x + 0.5f, _event.toPosition.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		particles_trails4.transform.position = new Vector3( _event.fromPosition.x + 0.5f, _event.fromPosition.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		
		particles_trails1.Play( _event.delay, false);
		particles_trails2.Play( _event.delay, false);
		
		particles_trails3.Play( _event.delay, false);
		particles_trails4.Play( _event.delay, false);

		if( appendNames )
		{
			particles_trails1.name += " | AnimTeleportEvent";
		}
		if( appendNames )
		{
			particles_trails2.name += " | AnimTeleportEvent";
		}
		if( appendNames )
		{
			particles_trails3.name += " | AnimTeleportEvent";
		}
		if( appendNames )
		{
			particles_trails4.name += " | AnimTeleportEvent";
		}
	}
	
	/// <summary>
	/// Gold sparkles rise from the cell. They are parented to event.parentLevel with a level-local
	/// position.
	/// </summary>
	public virtual void ProcessGameEvent( AnimSecretRevealEvent _event )
	{
		Color gold = Color.yellow;
		Color[] goldColours = { gold, gold, gold, gold, gold };
		
		AnimParticles secretParticles = AnimParticles.CreateNewOneShot( 
				"textures/particles/sparkleParticle", 
				0.1f, 0.3f, -0.5f, 
				0.4f, 0.8f, 0.8f, 
				25, goldColours, 
				true, 
				new Vector3( 0, 0.5f, 0 ), new Vector3(0, 0.2f, 0), 
				new Vector3( 0, 1, 0 ), new Vector3( 0.1f, 0.2f, 0 ), 
				false, ParticleShaderEnum.additive, true );

		_event.parentLevel.AddChild( secretParticles );
		secretParticles.transform.localPosition = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 );
		
		secretParticles.Play( _event.delay, false );

		if( appendNames )
		{
			secretParticles.name += " | AnimSecretRevealEvent";
		}
	}
	

	/// <summary>
	/// A green light column and a green spark burst at the event's grid position.
	/// </summary>
	public virtual void ProcessGameEvent( AnimLevelUpEvent _event )
	{
		Color levelUpColorObelisk = Color.green;
		Color[] levelUpColorObeliskColours = { levelUpColorObelisk, levelUpColorObelisk, levelUpColorObelisk, levelUpColorObelisk, levelUpColorObelisk };
		
		AnimParticles levelupParticlesobelisk= AnimParticles.CreateNew( "textures/particles/columnParticle", 
		                                                               1.0f, 1.0f, 0, 0.3f, 0.3f, 0.3f, 100, 100, new Color[]{ Color.green, new Color(0.5f, 1, 0.5f, 0.5f), new Color(1,1,1,0.5f), new Color(1,1,1,0.2f), new Color(1,1,1,0) }, false, new Vector3( 0, 10, 0 ), Vector3.zero, new Vector3( 0, 20, 0 ), Vector3.zero, false,
		                                                                ParticleShaderEnum.additive_soft, false, 0.8f );
		
		levelupParticlesobelisk.transform.position = new Vector3( _event.gridPosX + 0.5f, _event.gridPosY + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		levelupParticlesobelisk.Play( _event.delay + 0.01f, false );
		
		AnimParticles levelupParticles = AnimParticles.CreateNew("textures/particles/whiteparticle", 0.2f, 0.2f, 0f, 0.9f, 1.2f, 0.5f, 200, 200, levelUpColorObeliskColours, false, new Vector3( 0, 0, 0), new Vector3(1, 1, 0), Vector3.zero, new Vector3(5, 10, 0), true, ParticleShaderEnum.additive, false, 0.6f );
		
		levelupParticles.transform.position = new Vector3( _event.gridPosX + 0.5f, _event.gridPosY + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position; 
		levelupParticles.Play( _event.delay + 0.001f, false );

		if( appendNames )
		{
			levelupParticlesobelisk.name += " | AnimLevelUpEvent";
		}
	}
	
	/// <summary>
	/// Four bubble streams start two cells out and move inward at 6 units per second, turning from
	/// red to blue.
	/// </summary>
	public virtual void ProcessGameEvent( AnimBloodPowerOnEvent _event )
	{
		Color redColour = Color.red;
		Color blueColour = Color.blue;
		Color[] bloodPowerColours = { redColour, redColour, blueColour, blueColour, blueColour };

		Vector3 velocity = new Vector3(0, -6, 0);
		AnimParticles healthPower1= AnimParticles.CreateNew( "textures/particles/bubbleparticlefilled", 0.3f, 0.4f, 0.2f, 0.3f, 0.3f, 0.4f, 40, 40,  bloodPowerColours, true, velocity, Vector3.zero, Vector3.zero, Vector3.zero, true, ParticleShaderEnum.multiply_double, false, 0.2f );

		// This one starts above the cell and moves down. The others come from below, from the
		// right and from the left.
		healthPower1.transform.position = new Vector3(_event.position.x + 0.5f, _event.position.y + 0.5f + 2, -3) + GameManager.gridManager.CurrentGrid.transform.position;
		healthPower1.Play( _event.delay + 0.00f, false );

		velocity = new Vector3(0, 6, 0);
		AnimParticles healthPower2= AnimParticles.CreateNew( "textures/particles/bubbleparticlefilled", 0.3f, 0.4f, 0.2f, 0.3f, 0.3f, 0.4f, 40, 40,  bloodPowerColours, true, velocity, Vector3.zero, Vector3.zero, Vector3.zero, true, ParticleShaderEnum.multiply_double, false, 0.2f );
		
		healthPower2.transform.position = new Vector3(_event.position.x + 0.5f, _event.position.y + 0.5f - 2, -3) + GameManager.gridManager.CurrentGrid.transform.position;
		healthPower2.Play( _event.delay + 0.00f, false );

		velocity = new Vector3(-6, 0, 0);
		AnimParticles healthPower3= AnimParticles.CreateNew( "textures/particles/bubbleparticlefilled", 0.3f, 0.4f, 0.2f, 0.3f, 0.3f, 0.4f, 40, 40,  bloodPowerColours, true, velocity, Vector3.zero, Vector3.zero, Vector3.zero, true, ParticleShaderEnum.multiply_double, false, 0.2f );
		
		healthPower3.transform.position = new Vector3(_event.position.x + 0.5f + 2, _event.position.y + 0.5f, -3) + GameManager.gridManager.CurrentGrid.transform.position;
		healthPower3.Play( _event.delay + 0.00f, false );

		velocity = new Vector3(6, 0, 0);
		AnimParticles healthPower4= AnimParticles.CreateNew( "textures/particles/bubbleparticlefilled", 0.3f, 0.4f, 0.2f, 0.3f, 0.3f, 0.4f, 40, 40,  bloodPowerColours, true, velocity, Vector3.zero, Vector3.zero, Vector3.zero, true, ParticleShaderEnum.multiply_double, false, 0.2f );
		
		healthPower4.transform.position = new Vector3(_event.position.x + 0.5f - 2, _event.position.y + 0.5f, -3) + GameManager.gridManager.CurrentGrid.transform.position;
		healthPower4.Play( _event.delay + 0.00f, false );
	}

	/// <summary>
	/// The reverse effect. Four streams leave the cell centre outward at 6 units per second,
	/// turning from blue to red.
	/// </summary>
	public virtual void ProcessGameEvent( AnimBloodPowerOffEvent _event )
	{
		Color blueColour = Color.blue;
		Color redColour = Color.red;
		Color[] bloodPowerColours = { blueColour, blueColour, blueColour, redColour, redColour };
		
		Vector3 velocity = new Vector3(0, 6, 0);
		AnimParticles healthPower1= AnimParticles.CreateNew( "textures/particles/bubbleparticlefilled", 0.3f, 0.4f, 0.2f, 0.3f, 0.3f, 0.4f, 40, 40,  bloodPowerColours, true, velocity, Vector3.zero, Vector3.zero, Vector3.zero, true, ParticleShaderEnum.multiply_double, false, 0.2f );

		healthPower1.transform.position = new Vector3(_event.position.x + 0.5f, _event.position.y + 0.5f, -3) + GameManager.gridManager.CurrentGrid.transform.position;
		healthPower1.Play( _event.delay + 0.0f, false );

		velocity = new Vector3(0, -6, 0);
		AnimParticles healthPower2= AnimParticles.CreateNew( "textures/particles/bubbleparticlefilled", 0.3f, 0.4f, 0.2f, 0.3f, 0.3f, 0.4f, 40, 40,  bloodPowerColours, true, velocity, Vector3.zero, Vector3.zero, Vector3.zero, true, ParticleShaderEnum.multiply_double, false, 0.2f );

		healthPower2.transform.position = new Vector3(_event.position.x + 0.5f, _event.position.y + 0.5f, -3) + GameManager.gridManager.CurrentGrid.transform.position;
		healthPower2.Play( _event.delay + 0.0f, false );

		velocity = new Vector3(6, 0, 0);
		AnimParticles healthPower3= AnimParticles.CreateNew( "textures/particles/bubbleparticlefilled", 0.3f, 0.4f, 0.2f, 0.3f, 0.3f, 0.4f, 40, 40,  bloodPowerColours, true, velocity, Vector3.zero, Vector3.zero, Vector3.zero, true, ParticleShaderEnum.multiply_double, false, 0.2f );

		healthPower3.transform.position = new Vector3(_event.position.x + 0.5f, _event.position.y + 0.5f, -3) + GameManager.gridManager.CurrentGrid.transform.position;
		healthPower3.Play( _event.delay + 0.0f, false );

		velocity = new Vector3(-6, 0, 0);
		AnimParticles healthPower4= AnimParticles.CreateNew( "textures/particles/bubbleparticlefilled", 0.3f, 0.4f, 0.2f, 0.3f, 0.3f, 0.4f, 40, 40,  bloodPowerColours, true, velocity, Vector3.zero, Vector3.zero, Vector3.zero, true, ParticleShaderEnum.multiply_double, false, 0.2f );

		healthPower4.transform.position = new Vector3(_event.position.x + 0.5f, _event.position.y + 0.5f, -3) + GameManager.gridManager.CurrentGrid.transform.position;
		healthPower4.Play( _event.delay + 0.0f, false );
	}
	
	/// <summary>
	/// Two red-to-green flame layers rising from the cell.
	/// </summary>
	public virtual void ProcessGameEvent( AnimMightLoadEvent _event )
	{
		Color[] firepowerColours = { new Color(0.5f, 0, 0), new Color(0.5f, 0, 0), new Color(0.5f, 0, 0), new Color(0, 0.5f, 0), new Color(0, 0.5f, 0) };

		AnimParticles firepowerParticles = AnimParticles.CreateNew( 
				"textures/particles/fireParticle01", 
				0.5f, 1f, -0.5f, 
				0.6f, 0.8f, 0.2f, 
				30, 30,
				firepowerColours, 
				true, 
				new Vector3( 0, 1.5f, 0 ), new Vector3(0.5f, 1, 0), 
				new Vector3( 0, 1, 0 ), new Vector3(0.5f, 0.5f, 0), 
				false, true, 0, 100, ParticleShaderEnum.additive, false, 1.0f );

		AnimParticles firepowerParticles2 = AnimParticles.CreateNew( 
				"textures/particles/fireParticle02", 
				0.5f, 1f, -0.5f, 
				0.6f, 0.8f, 0.2f, 
				30, 30,  
				firepowerColours, 
				true, 
				new Vector3( 0, 1.5f, 0 ), new Vector3(0.5f, 1, 0), 
				new Vector3( 0, 1, 0 ), new Vector3(0.5f, 0.5f, 0), 
				false, true, 0, 100, ParticleShaderEnum.additive, false, 1.0f );

		firepowerParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		firepowerParticles2.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;

		firepowerParticles.Play( _event.delay, false );
		firepowerParticles2.Play( _event.delay, false );
		
		if( appendNames )
		{
			firepowerParticles.name += " | AnimMightLoadEvent";
		}
		if( appendNames )
		{
			firepowerParticles2.name += " | AnimMightLoadEvent";
		}
	}

	/// <summary>
	/// Blue-to-green flames with the multiply_double shader, rising with a y value of 2 where the
	/// might flames use 1.
	/// </summary>
	public virtual void ProcessGameEvent( AnimManaBurnEvent _event )
	{
		Color[] manainferoColours = { new Color(0, 0, 0.5f), new Color(0, 0, 0.5f), new Color(0, 0, 0.5f), new Color(0, 0.5f, 0), new Color(0, 0.5f, 0) };

		AnimParticles manainferoParticles = AnimParticles.CreateNew( 
				"textures/particles/fireParticle01", 
				0.5f, 1f, -0.5f, 
				0.4f, 0.5f, 0.2f, 
				60, 60, 
				manainferoColours, 
				true, 
				new Vector3( 0, 1.5f, 0 ), new Vector3(0.5f, 1, 0), 
				new Vector3( 0, 2, 0 ), new Vector3(0.5f, 0.5f, 0), 
				false, true, 0, 100, ParticleShaderEnum.multiply_double, false, 0.5f );

		AnimParticles manainferoParticles2 = AnimParticles.CreateNew( 
				"textures/particles/fireParticle02", 
				0.5f, 1f, -0.5f, 
				0.4f, 0.5f, 0.2f, 
				60, 60, 
				manainferoColours, 
				true, 
				new Vector3( 0, 1.5f, 0 ), new Vector3(0.5f, 1, 0), 
				new Vector3( 0, 2, 0 ), new Vector3(0.5f, 0.5f, 0), 
				false, true, 0, 100, ParticleShaderEnum.multiply_double, false, 0.5f );

		manainferoParticles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		manainferoParticles2.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;

		manainferoParticles.Play( _event.delay, false );
		manainferoParticles2.Play( _event.delay, false );

		if( appendNames )
		{
			manainferoParticles.name += " | AnimManaBurnEvent";
		}
		if( appendNames )
		{
			manainferoParticles2.name += " | AnimManaBurnEvent";
		}
	}

	/// <summary>
	/// A rising heart over the enemy, sized by the regenerated health relative to the enemy's level
	/// and tinted green when poisoned. Nothing is drawn once the enemy has no ParentLevel.
	/// </summary>
	public virtual void ProcessGameEvent( AnimEnemyHealthRegenEvent _event )
	{
		if( _event.enemy.ParentLevel == null )
		{
			return;
		}

		Color[] tColours;

		if( _event.poisoned )
		{
			tColours = new Color[]{ new Color(1, 1, 1, 0.5f), new Color(0, 1, 0, 0.6f), new Color(0.3f, 1, 0.3f, 0.5f), new Color(0.5f, 1, 0.5f, 0.4f), new Color(1, 1, 1, 0) };
			
		}
		else
		{
			tColours = new Color[]{ new Color(1, 1, 1, 0.5f), new Color(1, 0, 0, 0.6f), new Color(1, 0.3f, 0.3f, 0.5f), new Color(1, 0.5f, 0.5f, 0.4f), new Color(1, 1, 1, 0) };
		}

		// The cast avoids integer division. 5 health at level 3 gives 0.6 * 1.667 = 1.0 units, and
		// 1 health at level 10 gives 0.06.
		float size = 0.6f * ((float)_event.healthRegened / _event.enemy.Level);
		AnimParticles enemyheart = AnimParticles.CreateNewOneShot(
				"textures/particles/health",
				size, size,
				0.0f, 
				0.8f, 1.1f, 0.5f, 
				1, tColours, 
				false,					
				new Vector3(0, 1, 0),
				new Vector3(0.2f, 0.2f, 0 ),
				new Vector3(0, 0.1f, 0 ),
				new Vector3(0, 0, 0 ),false, ParticleShaderEnum.alpha_blended, true );

		// Parented to the level and placed at enemyPos, so the heart stays in level-local space.
		_event.enemy.ParentLevel.AddChild( enemyheart );

		enemyheart.transform.localPosition = new Vector3(_event.enemyPos.x + 0.5f, _event.enemyPos.y + 0.5f, -3);
		enemyheart.Play( _event.delay, false );

		if( appendNames )
		{
			enemyheart.name += " | AnimEnemyHealthRegenEvent";
		}
	}

	/// <summary>
	/// Sends a heart sprite from the revealed cell along a velocity trail to the health display
	/// anchor, and bursts small hearts when it arrives. Nothing happens if the anchor is not found.
	/// </summary>
	public virtual void ProcessGameEvent( AnimHealthRegenEvent _event )
	{
		InterfaceAnchor playerHealthDisplayAnchor = GameManager.interfaceManager.GetInterfaceAnchor( "PlayerHealthDisplay" );

		if( playerHealthDisplayAnchor != null )
		{
			// The grid offset turns revealPos into world space so it matches the anchor's world
			// centre.
			Vector3 gridOffset = GameManager.gridManager.CurrentGrid.transform.position;

			// Heart size is 0.18 to 0.24 on each axis, with each axis drawn separately.
			SpriteBase heartSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(48128, 0.2f + UnityEngine.Random.RandomRange(-0.02f, 0.04f), 0.2f + UnityEngine.Random.RandomRange(-0.02f, 0.04f) );

			// The start point is random within the middle half of the cell.
			Vector3 startPosition = new Vector3( _event.revealPos.x + UnityEngine.Random.RandomRange(0.25f, 0.75f) + gridOffset.x, _event.revealPos.y + UnityEngine.Random.RandomRange(0.25f, 0.75f) + gridOffset.y, -4.5f );

			Vector3 direction = new Vector3( playerHealthDisplayAnchor.CenterPointWorld.x, playerHealthDisplayAnchor.CenterPointWorld.y, -4.5f );
			direction -= startPosition;
			float fDistance = direction.magnitude;
			// Speed scales with distance to the anchor. A start 15 units away gives an fVelocity
			// of 2.
			float fVelocity = fDistance / 7.5f;

			// direction is reused. It now points from the start toward the player's cell centre,
			// is normalised, and is flipped by the negative factor, so the heart first moves away
			// from the player at 5 * fVelocity, which is 10 in the example.
			direction = new Vector3( _event.playerPos.x + 0.5f, _event.playerPos.y + 0.5f, -4 ) - startPosition;
			direction.Normalize();
			direction *= -5 * fVelocity;



			// In the example the three scaled values are 225, 30 and 10. The anchor is passed as
			// the trail's destination.
			AnimVelocityTrail heartVelocityTrail = AnimVelocityTrail.CreateNew( 
					startPosition, direction, 					
					15f * fVelocity * 10 * 0.75f, 
					15f * fVelocity, 5f * fVelocity,
					playerHealthDisplayAnchor, 
					heartSprite, 
					0.15f, 0.05f, 0.25f,
					new Color(1, 0, 0, 0.2f));
			
			// A snap distance of 3 here, against 0.1 in the poison variant.
			heartVelocityTrail.snapDistance = 3f;
			heartVelocityTrail.Play( _event.delay, false );
			heartVelocityTrail.TimeToLive = 3.0f;

			Color[] tColours = { new Color(1, 0.5f, 0.5f, 0.5f), new Color(1, 0.2f, 0.2f, 0.7f), new Color(1, 0, 0, 0.7f), new Color(1, 0, 0, 0.4f), new Color(0.7f, 0, 0, 0) };
			// healthRegened is passed in the slot where most calls here pass 1 or a small fixed
			// number, so the burst follows the amount restored.
			AnimParticles healthparticles = AnimParticles.CreateNewOneShot("textures/particles/healthheart", 0.15f, 0.15f, 6, 0.3f, 0.35f, 0.0f, _event.healthRegened, tColours, false, 
					new Vector3(0, 0, 0),
					new Vector3(1.5f, 1.5f, 1.5f),
					new Vector3(0, 0, 0),
					new Vector3(0, 0, 0),true, ParticleShaderEnum.alpha_blended, true);
			
			heartVelocityTrail.AddChild( healthparticles );
			healthparticles.transform.localPosition = new Vector3(0, 0, 0);

			if( appendNames )
			{
				healthparticles.name += " | AnimHealthRegenEvent";
			}

			// Registered with AddEndFiringAnim, so the burst belongs to the trail's end rather
			// than to a fixed delay.
			heartVelocityTrail.AddEndFiringAnim( healthparticles );
		}
	}

	/// <summary>
	/// The poisoned variant. A heart turns from red to green and fades within 0.6 s, carried by a
	/// trail whose destination is pushed sideways by noise. There is no burst on arrival.
	/// </summary>
	public virtual void ProcessGameEvent( AnimPoisonRegenEvent _event )
	{
		InterfaceAnchor playerHealthDisplayAnchor = GameManager.interfaceManager.GetInterfaceAnchor( "PlayerHealthDisplay" );

		if( playerHealthDisplayAnchor != null )
		{
			Vector3 gridOffset = GameManager.gridManager.CurrentGrid.transform.position;

			SpriteBase heartSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(48131, 0.2f + UnityEngine.Random.RandomRange(-0.02f, 0.04f), 0.2f + UnityEngine.Random.RandomRange(-0.02f, 0.04f) );
			heartSprite.SetColor( new Color( 1, 0, 0, 0.99f ), 0 );
			AnimGeneral container = AnimGeneral.CreateNew( true );
			container.AddChild( heartSprite );
			// Centring the sprite on the container's origin lets the container stand in for the
			// sprite as the trail's moving object.
			heartSprite.LocalPosition = new Vector3( -heartSprite.Width / 2f, -heartSprite.Height / 2f, 0f );
			container.TimeToLive = 1f;
			container.Visible = true;
			container.Play( _event.delay );

			Vector3 startPosition = new Vector3( _event.revealPos.x + UnityEngine.Random.RandomRange(0.25f, 0.75f) + gridOffset.x, _event.revealPos.y + UnityEngine.Random.RandomRange(0.25f, 0.75f) + gridOffset.y, -4.5f );

			Vector3 anchorOffset = new Vector3( playerHealthDisplayAnchor.CenterPointWorld.x, playerHealthDisplayAnchor.CenterPointWorld.y, -4.5f );
			anchorOffset -= startPosition;
			float fDistance = anchorOffset.magnitude;
			float fVelocity = fDistance / (7.5f);
			// A random cut of up to 0.25 slows some hearts. A start 7.5 units from the anchor
			// gives 0.75 to 1.0.
			fVelocity -= UnityEngine.Random.RandomRange(0f, 0.25f);

			Vector3 direction = new Vector3( _event.playerPos.x + 0.5f, _event.playerPos.y + 0.5f, -4 ) - startPosition;
			direction.Normalize();
			direction *= -5 * fVelocity;

			

			AnimVelocityTrail vtrail = AnimVelocityTrail.CreateNew( 
					startPosition, direction, 					
					15f * fVelocity * 10 * 0.75f, 
					15f * fVelocity, 5f * fVelocity,
					playerHealthDisplayAnchor, 
					container, 
					0.15f, 0.05f, 0.3f + UnityEngine.Random.RandomRange(0.0f, 0.05f),
					new Color(1, 0, 0, 0.2f));
			// The trail and container share each key time, so the trail and the heart change
			// colour together. They turn red at 0.2 to 0.4 s, green at 0.35 to 0.55 s, and are
			// gone at 0.6 s.
			float tempTime = 0.2f + UnityEngine.Random.RandomRange(0.0f, 0.2f);
			vtrail.AddColorFade( new Color(1, 0, 0, 0.2f), tempTime );
			container.AddColor( new Color(1, 0, 0, 0.99f), tempTime );
			tempTime = 0.35f + UnityEngine.Random.RandomRange(0.0f, 0.2f);
			vtrail.AddColorFade( new Color(0, 1, 0, 0.2f), tempTime );
			container.AddColor( new Color(0, 1, 0, 0.99f), tempTime );
			tempTime = 0.6f;
			vtrail.AddColorFade( new Color(0, 1, 0, 0), tempTime );
			container.AddColor( new Color(0, 1, 0, 0), tempTime );

			vtrail.snapDistance = 0.1f;
			// Perpendicular to the start-to-anchor offset in the xy plane, twice its length, on a
			// random side. Example: offset (3, 4, 0) gives (8, -6, 0) or its negation.
			Vector3 nNoise = Vector3.Cross( anchorOffset, Vector3.forward ) * 2;
			if( UnityEngine.Random.Range( 0f, 1f ) > 0.5f )
			{
				nNoise *= -1;
			}
			vtrail.DestinationNoise = nNoise;
			vtrail.Play( _event.delay, false );
			// TimeToLive of 0.6 is set after Play and matches the last colour key.
			vtrail.TimeToLive = 0.6f;
			// Friction scales with speed: an fVelocity of 1 gives 10.
			vtrail.Friction = fVelocity * 10;
		}
	}
	
	/// <summary>
	/// The mana counterpart of the health regen trail. It uses the mana display anchor, a distance
	/// divisor of 8 and sideways noise, and bursts manaRegened mana symbols on arrival.
	/// </summary>
	public virtual void ProcessGameEvent( AnimManaRegenEvent _event )
	{
		InterfaceAnchor playerManaDisplayAnchor = GameManager.interfaceManager.GetInterfaceAnchor( "PlayerManaDisplay" );
		
		if( playerManaDisplayAnchor != null )
		{
			Vector3 gridOffset = GameManager.gridManager.CurrentGrid.transform.position;

			SpriteBase heartSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( 48129, 0.2f + UnityEngine.Random.RandomRange(-0.02f, 0.04f), 0.2f + UnityEngine.Random.RandomRange(-0.02f, 0.04f) );

			Vector3 startPosition = new Vector3( _event.revealPos.x + UnityEngine.Random.RandomRange(0.25f, 0.75f) + gridOffset.x, _event.revealPos.y + UnityEngine.Random.RandomRange(0.25f, 0.75f) + gridOffset.y, -4.5f );

			Vector3 direction = new Vector3( playerManaDisplayAnchor.CenterPointWorld.x, playerManaDisplayAnchor.CenterPointWorld.y, -4.5f );
			direction -= startPosition;
			float fDistance = direction.magnitude;
			float fVelocity = fDistance / (8f);

			direction = new Vector3( _event.playerPos.x + 0.5f, _event.playerPos.y + 0.5f, -4 ) - startPosition;
			direction.Normalize();
			direction *= -5 * fVelocity;
			
			AnimVelocityTrail heartVelocityTrail = AnimVelocityTrail.CreateNew( 
					startPosition, direction, 					
					15f * fVelocity * 10 * 0.75f, 
					15f * fVelocity, 5f * fVelocity,
					playerManaDisplayAnchor, 
					heartSprite, 
					0.1f,  
					0.15f, 
					0.2f,
					new Color(0.12f, 0.14f, 1, 0.2f));

			// Perpendicular noise settings for the trail, with magnitude bounds of 0.75 and 1.5.
			heartVelocityTrail.perpNoiseTime = 0.03f;
			heartVelocityTrail.perpNoiseTimer = UnityEngine.Random.Range( 0, heartVelocityTrail.perpNoiseTimer );
			heartVelocityTrail.perpNoiseMin = 0.75f;
			heartVelocityTrail.perpNoiseMax = 1.5f;


			heartVelocityTrail.Play( _event.delay, false );
			heartVelocityTrail.TimeToLive = 3.0f;

			Color[] tColours = { new Color(0.5f, 0.5f, 1, 0.5f), new Color(0.2f, 0.2f, 1f, 0.7f), new Color(0, 0, 1, 0.7f), new Color(0, 0, 1, 0.4f), new Color(0.7f, 0, 0, 0) };
			AnimParticles healthparticles = AnimParticles.CreateNewOneShot("textures/particles/manasymbol", 0.35f, 0.35f, 12, 0.3f, 0.35f, 0.0f, _event.manaRegened, tColours, false, 
					new Vector3(0, 0, 0),
					new Vector3(1.5f, 1.5f, 1.5f),
					new Vector3(0, 0, 0),
					new Vector3(0, 0, 0), true, ParticleShaderEnum.alpha_blended, true);


			heartVelocityTrail.AddChild( healthparticles );

			healthparticles.transform.localPosition = new Vector3(0, 0, 0);

			if( appendNames )
			{
				healthparticles.name += " | AnimManaRegenEvent";
			}

			heartVelocityTrail.AddEndFiringAnim( healthparticles );
		}
	}
	
	/// <summary>
	/// Combines the poison-style fading container with the mana trail, and attaches two blue fire
	/// emitters that simulate in world space, so flames are left behind the moving heart.
	/// </summary>
	public virtual void ProcessGameEvent( AnimManaburnRegenEvent _event )
	{
		InterfaceAnchor playerManaDisplayAnchor = GameManager.interfaceManager.GetInterfaceAnchor( "PlayerManaDisplay" );
		
		if( playerManaDisplayAnchor != null )
		{
			Vector3 gridOffset = GameManager.gridManager.CurrentGrid.transform.position;

			SpriteBase heartSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(48131, 0.2f + UnityEngine.Random.RandomRange(-0.02f, 0.04f), 0.2f + UnityEngine.Random.RandomRange(-0.02f, 0.04f) );

			Vector3 startPosition = new Vector3( _event.revealPos.x + UnityEngine.Random.RandomRange(0.25f, 0.75f) + gridOffset.x, _event.revealPos.y + UnityEngine.Random.RandomRange(0.25f, 0.75f) + gridOffset.y, -4.5f );
			
			heartSprite.SetColor( new Color( 0.13f, 0.14f, 1, 0.99f ), 0 );
			AnimGeneral container = AnimGeneral.CreateNew( true );
			container.AddChild( heartSprite );
			heartSprite.LocalPosition = new Vector3( -heartSprite.Width / 2f, -heartSprite.Height / 2f, 0f );
			container.TimeToLive = 1f;
			container.Visible = true;
			container.Play( _event.delay );

			Vector3 anchorOffset = new Vector3( playerManaDisplayAnchor.CenterPointWorld.x, playerManaDisplayAnchor.CenterPointWorld.y, -4.5f );
			anchorOffset -= startPosition;
			float fDistance = anchorOffset.magnitude;
			float fVelocity = fDistance / (8f);
			fVelocity -= UnityEngine.Random.RandomRange(0f, 0.25f);

			Vector3 direction = new Vector3( _event.playerPos.x + 0.5f, _event.playerPos.y + 0.5f, -4 ) - startPosition;
			direction.Normalize();
			direction *= -5 * fVelocity;
			
			AnimVelocityTrail heartVelocityTrail = AnimVelocityTrail.CreateNew( 
					startPosition, direction, 					
					15f * fVelocity * 10 * 0.75f, 
					15f * fVelocity, 5f * fVelocity,
					playerManaDisplayAnchor, 
					container,
					0.1f,  
					0.15f, 
					0.2f,
					new Color(0.12f, 0.14f, 1, 0.2f));
			
			heartVelocityTrail.perpNoiseTime = 0.03f;
			heartVelocityTrail.perpNoiseTimer = UnityEngine.Random.Range( 0, heartVelocityTrail.perpNoiseTimer );
			heartVelocityTrail.perpNoiseMin = 0.75f;
			heartVelocityTrail.perpNoiseMax = 1.5f;

			// The trail and container change together again: full blue at 0.2 to 0.4 s, then faded
			// pale blue at 0.6 s.
			float tempTime = 0.2f + UnityEngine.Random.RandomRange(0.0f, 0.2f);
			heartVelocityTrail.AddColorFade( new Color(0.12f, 0.14f, 1, 0.2f), tempTime );
			container.AddColor( new Color(0.12f, 0.14f, 1, 0.99f), tempTime );
			tempTime = 0.6f;
			heartVelocityTrail.AddColorFade( new Color(0.62f, 0.64f, 1, 0), tempTime );
			container.AddColor( new Color(0.62f, 0.64f, 1, 0), tempTime );

			Vector3 nNoise = Vector3.Cross( anchorOffset, Vector3.forward ) * 2;
			if( UnityEngine.Random.Range( 0f, 1f ) > 0.5f )
			{
				nNoise *= -1;
			}
			heartVelocityTrail.DestinationNoise = nNoise;
			heartVelocityTrail.Play( _event.delay, false );
			heartVelocityTrail.TimeToLive = 0.6f;
			heartVelocityTrail.Friction = fVelocity * 10;


			Color[] tColours = { new Color(0, 0, 0.5f), new Color(0, 0, 0.5f), new Color(0, 0, 0.5f), new Color(0.5f, 0.5f, 0.5f), new Color(0.5f, 0.5f, 0.5f) };
			
			AnimParticles mfireParticles = AnimParticles.CreateNew( 
					"textures/particles/fireParticle01", 
					0.1f, 0.5f, -0.5f, 
					0.3f, 0.5f, 0.15f, 
					60, 60,
					tColours, 
					true, 
					new Vector3( 0, 0, 0 ), new Vector3(0.5f, 0.5f, 0), 
					new Vector3( 0, 0, 0 ), new Vector3(0.2f, 0.2f, 0), 
					false, true, 0, 100, ParticleShaderEnum.additive_soft, false, 0.55f );

			AnimParticles mfireParticles2 = AnimParticles.CreateNew( 
					"textures/particles/fireParticle02", 
					0.1f, 0.5f, -0.5f, 
					0.3f, 0.5f, 0.15f, 
					60, 60, 
					tColours, 
					true, 
					new Vector3( 0, 0, 0 ), new Vector3(0.5f, 0.5f, 0), 
					new Vector3( 0, 0, 0 ), new Vector3(0.15f, 0.15f, 0), 
					false, true, 0, 100, ParticleShaderEnum.additive_soft, false, 0.55f );


			heartVelocityTrail.AddChild( mfireParticles );
			heartVelocityTrail.AddChild( mfireParticles2 );

			// The flames sit at local z -0.5 and -0.05 relative to the trail.
			mfireParticles.transform.localPosition = new Vector3(0, 0, -0.5f);
			mfireParticles2.transform.localPosition = new Vector3(0, 0, -0.05f);
			mfireParticles.SimulateInWorldSpace = true;
			mfireParticles2.SimulateInWorldSpace = true;

			mfireParticles.Play( _event.delay, false );
			mfireParticles2.Play( _event.delay, false );

			if( appendNames )
			{
				mfireParticles.name += " | AnimManaburnRegenEvent";
			}
			if( appendNames )
			{
				mfireParticles2.name += " | AnimManaburnRegenEvent";
			}
		}
	}
	
	/// <summary>
	/// A large white and yellow spark burst at the cell centre, starting 0.001 s after the delay.
	/// </summary>
	public virtual void ProcessGameEvent( AnimGodDiscoveryEvent _event )
	{
		Color[] colours = { Color.white, Color.yellow, Color.white, Color.yellow, new Color(1, 1, 1, 0) };
		
		AnimParticles particles = AnimParticles.CreateNewOneShot(
				"textures/particles/whiteparticle", 
				0.2f, 0.2f, 0f, 
				4f, 4, 0.5f, 2000, colours, false, new Vector3( 0, 0, 0), new Vector3(3, 3, 0), 
				new Vector3(0, 0, 0), new Vector3(0, 0, 0), true, ParticleShaderEnum.additive, true );

		particles.transform.position = new Vector3( _event.position.x + 0.5f, _event.position.y + 0.5f, -2.8f ) + GameManager.gridManager.CurrentGrid.transform.position;

		particles.Play( _event.delay + 0.001f, false );

		if( appendNames )
		{
			particles.name += " | AnimGodDiscoveryEvent";
		}
	}

	/// <summary>
	/// Covers the cell with a grid of grey bubbles, each releasing a yellow drip that runs down.
	/// Only the first corrosion event before the "Corrosion" reset draws.
	/// </summary>
	public virtual void ProcessGameEvent( AnimCorrosionEvent _event )
	{
		if( corrodedThisFrame )
		{
			return;
		}


		// x and y step by 0.1 from 0 toward 1 inclusive, about eleven positions each. Float
		// accumulation can drop the last one.
		for( float x = 0; x <= 1; x += 0.1f )
		{
			// startTime restarts at 0.1 for every column and grows by up to 0.1 per row going
			// down, so each column drips from the top first. Example: five rows with average steps
			// of 0.05 reach 0.35.
			float startTime = 0.1f;

			for( float y = 1; y >= 0; y -= 0.1f )
			{
				startTime += UnityEngine.Random.Range(0, 0.1f);

				// The grey bubble gets startTime in both slots that other calls use for lifetime,
				// matching the delay its drip waits below.
				AnimParticles bubbleParticles = AnimParticles.CreateNewOneShot(
						"textures/particles/bubbleparticlefilled", 
						0.2f, 0.2f, 0f, 
						startTime, startTime, 0.05f, 
						1, new Color[] {Color.grey, Color.gray, Color.grey, Color.gray, Color.grey}, 
						false, new Vector3( 0, 0, 0), new Vector3(0, 0, 0), 
						new Vector3(0, 0, 0), Vector3.zero, true, ParticleShaderEnum.additive_soft, true );


				Color[] sColours = { new Color(0.5f, 0.5f, 0.5f), new Color(1, 1, 0), new Color(1, 1, 0), new Color(1, 1, 0, 0.5f), new Color(1, 1, 0, 0) };

				AnimParticles bubbleParticles2 = AnimParticles.CreateNewOneShot(
						"textures/particles/bubbleparticlefilled", 
						0.15f, 0.15f, -0.9f, 
						0.2f, 0.3f, 0.05f, 
						1, sColours, 
						false, new Vector3( 0, 0, 0), new Vector3(0, 0, 0), 
						new Vector3(0, -4, 0), Vector3.zero, false, ParticleShaderEnum.alpha_blended, true );

				bubbleParticles.SetDelay( 0.001f, false );
				// The drip waits startTime, while the bubble appears after only 0.001.
				bubbleParticles2.SetDelay( startTime, false );

				bubbleParticles.transform.localPosition = new Vector3( _event.position.x + x, _event.position.y + y, -2.9f ) + GameManager.gridManager.CurrentGrid.transform.position;
				bubbleParticles2.transform.localPosition = new Vector3( _event.position.x + x, _event.position.y + y, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;

				bubbleParticles.Play( _event.delay, true );
				bubbleParticles2.Play( _event.delay, true );

				if( appendNames )
				{
					bubbleParticles.name += " | AnimCorrosionEvent";
				}

				if( appendNames )
				{
					bubbleParticles2.name += " | AnimCorrosionEvent";
				}
			}
		}

		// The flag is set only after the whole grid is built. The reset queued next reopens
		// drawing.
		corrodedThisFrame = true;

		EventManager.AddNextFrameEvent( new ResetFrameStateEvent( "Corrosion" ) );
	}

	/// <summary>
	/// Four coin textures fall from the pickup point with a y velocity of -4.
	/// </summary>
	public virtual void ProcessGameEvent( AnimGoldPickupEvent _event )
	{
		Vector3 coinParticlePosition;
		
		if( _event.truePosition.x > -1 )
		{
			coinParticlePosition = _event.truePosition + new Vector3( 0.5f, 0.5f, 0.0f );
		}
		else
		{
			// The grid path places the coins one full unit above the cell's bottom, higher than
			// the half-cell centre used by the exact path and by most handlers.
			coinParticlePosition = new Vector3( _event.gridPosition.x + 0.5f, _event.gridPosition.y + 1f, -3 ) + GameManager.gridManager.CurrentGrid.transform.position;
		}

		
		AnimParticles coinParticles1 = AnimParticles.CreateNew( 
				"textures/particles/coin1", 
				0.3f, 0.3f, 1f, 
				0.5f, 0.8f, 0.5f, 
				6, 7,
				new Color[]{ 
					Color.white, Color.white, Color.white, Color.white, Color.white }, 
				true, 
				Vector3.zero, new Vector3(0.1f, 0.1f, 0), 
				new Vector3( 0, - 4, 0 ), Vector3.zero, true, ParticleShaderEnum.alpha_blended, false, 0.5f );

		
		AnimParticles coinParticles2 = AnimParticles.CreateNew( 
				"textures/particles/coin2", 
				0.3f, 0.3f, 1f, 
				0.5f, 0.8f, 0.5f, 
				6, 7, 
				new Color[]{ 
					Color.white, Color.white, Color.white, Color.white, Color.white }, 
				true, 
				Vector3.zero, new Vector3(0.1f, 0.1f, 0), 
				new Vector3( 0, - 4, 0 ), Vector3.zero, true, ParticleShaderEnum.alpha_blended, false, 0.5f );
		
		
		AnimParticles coinParticles3 = AnimParticles.CreateNew( 
				"textures/particles/coin3", 
				0.3f, 0.3f, 1f, 
				0.5f, 0.8f, 0.5f, 
				6, 7, 
				new Color[]{ 
					Color.white, Color.white, Color.white, Color.white, Color.white }, 
				true, 
				Vector3.zero, new Vector3(0.1f, 0.1f, 0), 
				new Vector3( 0, - 4, 0 ), Vector3.zero, true, ParticleShaderEnum.alpha_blended, false, 0.5f );


		AnimParticles coinParticles4 = AnimParticles.CreateNew( 
				"textures/particles/coin4", 
				0.3f, 0.3f, 1f, 
				0.5f, 0.8f, 0.5f, 
				6, 7, 
				new Color[]{ 
					Color.white, Color.white, Color.white, Color.white, Color.white }, 
				true, 
				Vector3.zero, new Vector3(0.1f, 0.1f, 0), 
				new Vector3( 0, - 4, 0 ), Vector3.zero, true, ParticleShaderEnum.alpha_blended, false, 0.5f );

		
		coinParticles1.SetDelay( 0.001f, false );
		coinParticles2.SetDelay( 0.001f, false );
		coinParticles3.SetDelay( 0.001f, false );
		coinParticles4.SetDelay( 0.001f, false );
		
		coinParticles1.transform.localPosition = coinParticlePosition;
		coinParticles2.transform.localPosition = coinParticlePosition;
		coinParticles3.transform.localPosition = coinParticlePosition;
		coinParticles4.transform.localPosition = coinParticlePosition;
		
		coinParticles1.Play( _event.delay, true );
		coinParticles2.Play( _event.delay, true );
		coinParticles3.Play( _event.delay, true );
		coinParticles4.Play( _event.delay, true );

		if( appendNames )
		{
			coinParticles1.name += " | AnimGoldPickupEvent";
		}
		if( appendNames )
		{
			coinParticles2.name += " | AnimGoldPickupEvent";
		}
		if( appendNames )
		{
			coinParticles3.name += " | AnimGoldPickupEvent";
		}
		if( appendNames )
		{
			coinParticles4.name += " | AnimGoldPickupEvent";
		}
	}

	/// <summary>
	/// Drops a red chunk off the health bar. Its width is the lost fraction of the bar and it
	/// starts where the remaining health ends. It falls with the "FallOff" clip while it fades.
	/// </summary>
	public virtual void ProcessGameEvent( AnimLoseHealthBarEvent _event )
	{	
		AnimTransform animLowerBar = AnimTransform.CreateNew( "AnimationClips/FallOff",false, true, true );
		AnimColor animFade = AnimColor.CreateNew( 1, 0, 0.8f, false, true, true );
		
		SpriteBase spriteHealth = SpriteLoader.GetSpriteLoader().CreateBlankSprite();
		
		// Example: MaxValue 100, oldHealth 80 and newHealth 50 give a loseAmount of 0.3 and a
		// remainingHealth of 0.5, so the chunk is 30% wide and starts at the bar's midpoint. The
		// lost fraction is capped at the whole bar.
		float loseAmount =  Mathf.Min( (_event.oldHealth - _event.newHealth)/(float)_event.bar.MaxValue, 1.0f);
		
		// Negative health counts as an empty bar.
		float remainingHealth =  System.Math.Max( (float)_event.newHealth/_event.bar.MaxValue, 0);
		
		spriteHealth.Width  = loseAmount * _event.bar.Width;
		spriteHealth.Height = _event.bar.Height;
		
		// Placed relative to the bar's own position, at z -1.4.
		spriteHealth.transform.position = _event.bar.transform.position + new Vector3( remainingHealth * _event.bar.Width, 0, -1.4f );
		
		spriteHealth.SetColor( Color.red, 0 );
		
		animFade.AddChild( spriteHealth );
		
		// The fade is a child of the fall animation, and only the outer animation is played.
		animLowerBar.AddChildAnim( animFade );
		
		animLowerBar.Play();
	}

	/// <summary>
	/// One flame pair per mana point lost, plus one, walking left from the old mana mark by one bar
	/// unit each.
	/// </summary>
	public virtual void ProcessGameEvent( AnimLoseManaBarEvent _event )
	{	
		float manaBurnDelay = 0.01f;
		float manaBurnDurationStep = 0.1f;
		// Example: oldMana 5 and newMana 2 give 4 flames. With MaxValue 10 they sit at 0.5, 0.4,
		// 0.3 and 0.2 of the bar width. Equal values still give one flame. A gain gives none,
		// because the count becomes zero or less.
		int manaLost = _event.oldMana - _event.newMana + 1;
		
		Color[] manaFlameColours = {
			new Color(0, 0, 1, 1),
			new Color(0.3f, 0.3f, 1f, 1),
			new Color(0.6f, 0.6f, 1f, 1),
			Color.white,
			Color.white };
		
		float currentBurnPos = (float)_event.oldMana / _event.bar.MaxValue;
		float offsetPerBurn = 1f / _event.bar.MaxValue;

		for( int i = 0; i < manaLost; i++ )
		{
			// The last argument grows by manaBurnDurationStep per flame: 0.2, 0.3, 0.4 and 0.5 in
			// the example.
			AnimParticles manaFlame = AnimParticles.CreateNew( 
					"textures/particles/fireParticle01", 
					0.5f, 1f, -0.5f, 
					0.6f, 0.8f, 0.2f, 
					15, 15,
					manaFlameColours, 
					true, 
					new Vector3( 0, 1.5f, 0 ), new Vector3(0.5f, 1, 0), 
					new Vector3( 0, 1, 0 ), new Vector3(0.5f, 0.5f, 0), 
					false, true, 0, 100, ParticleShaderEnum.additive, false, 0.2f + i * manaBurnDurationStep );

			AnimParticles manaFlame2 = AnimParticles.CreateNew( 
					"textures/particles/fireParticle02", 
					0.5f, 1f, -0.5f, 
					0.6f, 0.8f, 0.2f, 
					15, 15,
					manaFlameColours, 
					true, 
					new Vector3( 0, 1.5f, 0 ), new Vector3(0.5f, 1, 0), 
					new Vector3( 0, 1, 0 ), new Vector3(0.5f, 0.5f, 0), 
					false, true, 0, 100, ParticleShaderEnum.additive, false, 0.2f + i * manaBurnDurationStep );
			
			// Half the bar height up, at z -1.4 relative to the bar.
			manaFlame.transform.position = _event.bar.transform.position + new Vector3( currentBurnPos * _event.bar.Width, _event.bar.Height/2f, -1.4f);
			manaFlame2.transform.position = _event.bar.transform.position + new Vector3( currentBurnPos * _event.bar.Width, _event.bar.Height/2f, -1.4f);
			
			// Every flame starts after manaBurnDelay. The event's delay is not used here.
			manaFlame.Play( manaBurnDelay, false );
			manaFlame2.Play( manaBurnDelay, false );

			if( appendNames )
			{
				manaFlame.name += " | AnimLoseManaBarEvent";
			}
			if( appendNames )
			{
				manaFlame2.name += " | AnimLoseManaBarEvent";
			}

			currentBurnPos -= offsetPerBurn;
		}
	}

	/// <summary>
	/// Sparkles stream from positionFrom toward positionTo, with two arrow sprites parented to the
	/// emitter and turned to face the target.
	/// </summary>
	public virtual void ProcessGameEvent( AnimConversionTrailEvent _event )
	{
		// The offset carries z -3 as well as the xy difference, and it is passed as the particle
		// velocity.
		Vector3 offsetToTarget = new Vector3(_event.positionTo.x - _event.positionFrom.x, _event.positionTo.y - _event.positionFrom.y, -3 );

		Color conversionColour = new Color(0.007f, 0.88f, 1, 1 );
		AnimParticles conversionParticles = AnimParticles.CreateNew( 
				"textures/particles/sparkleParticle", 
				0.2f, 0.2f, 0f, 
				1f, 1f, 0.5f, 
				200, 200,
				new Color[]{ conversionColour, conversionColour, conversionColour, conversionColour, conversionColour }, 
				true, 
				offsetToTarget, new Vector3(0.1f, 0.1f, 0), 
				Vector3.zero, Vector3.zero, true, ParticleShaderEnum.additive, false, 1.0f );
		
		// positionFrom is used as a world position with a half-cell shift and no grid offset.
		conversionParticles.transform.position = _event.positionFrom + new Vector3( 0.5f, 0.5f );
		conversionParticles.Play( 0.01f, true );
		
		SpriteBase wiggleSprite = SpriteLoader.GetSpriteLoader().CreateSprite( "textures/UI/tutorialArrow", new Vector4( 221, 1, 1, 114 ), 220/30f, 113/30f );
		wiggleSprite.Material.mainTexture.filterMode = FilterMode.Bilinear;
		conversionParticles.AddChild( wiggleSprite );
		wiggleSprite.transform.localPosition = new Vector3(-1, -1, -3);
		// FromToRotation from +x to the flat offset turns the arrow's +x side toward the target.
		wiggleSprite.transform.localRotation = Quaternion.FromToRotation( new Vector3(1, 0, 0), new Vector3(offsetToTarget.x, offsetToTarget.y, 0));

		SpriteBase wiggleSprite2 = SpriteLoader.GetSpriteLoader().CreateSprite( "textures/UI/tutorialArrow", new Vector4( 221, 115, 1, 228 ), 220/30f, 113/30f );
		conversionParticles.AddChild( wiggleSprite2 );
		wiggleSprite2.transform.localPosition = new Vector3(0, -1.2f, -2.9f);
		wiggleSprite2.transform.localRotation = Quaternion.FromToRotation( new Vector3(1, 0, 0), new Vector3(offsetToTarget.x, offsetToTarget.y, 0));

	}
	/// <summary>
	/// Stored for the six stat-update handlers below. A change takes effect for the next event
	/// handled.
	/// </summary>
	public virtual void ProcessGameEvent( AnimAllowStatUpdatesEvent _event )
	{
		statUpdateAnimationsAllowed = _event.allow;
	}
	
	/// <summary>
	/// Pops a ring, a heart symbol and outlined "+N" or "N" text at the health display, staggered
	/// by statDelay behind earlier stat pop-ups.
	/// </summary>
	public virtual void ProcessGameEvent( AnimHealthStatUpdateEvent _event )
	{
		if( !statUpdateAnimationsAllowed )
		{
			return;
		}

		// Queued once per frame. The first event starts draining statDelay unless a drain is
		// already running, and the "Reset" event rearms this check.
		if( !resetExpected )
		{
			resetExpected = true;
			if( statDelay <= 0 )
				EventManager.AddNextFrameEvent( new AnimResetFrameInfoEvent() );
			EventManager.AddNextFrameEvent( new ResetFrameStateEvent( "Reset" ) );
		}

		// The step is added before it is used, so even the first pop-up of a batch waits about 0.4
		// s. Example: three updates in one batch play about 0.42, 0.85 and 1.27 s after their
		// event delays. The step is taken even when the anchor lookup below fails.
		statDelay += minStatDelay + UnityEngine.Random.Range(0, randomStatDelay);

		InterfaceAnchor playerHealthDisplayAnchor = GameManager.interfaceManager.GetInterfaceAnchor( "PlayerHealthDisplay" );
		if( playerHealthDisplayAnchor != null )
		{	
			string font = "fonts/DDCalli_15";
			string healthStat = string.Empty;
			Color[] tColours;

			// Only positive amounts get "+" and green colours. Zero and negative amounts use red,
			// and ToString already writes "-" for negatives.
			if( _event.amount > 0 )
			{
				healthStat += "+";
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(0.6f, 1, 0.6f, 0.8f), new Color(0, 1, 0, 0.8f), new Color(0, 1, 0, 0.6f), new Color(0, 0.7f, 0, 0) };
			}
			else
			{
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(1, 0.6f, 0.6f, 0.8f), new Color(1, 0, 0, 0.8f), new Color(1, 0, 0, 0.6f), new Color(0.7f, 0, 0, 0) };
			}

			healthStat += _event.amount.ToString();

			AnimParticles healthRing = AnimParticles.CreateNewOneShot("textures/particles/ring64", 0.5f, 0.6f, 15, 0.4f, 0.5f, 0.0f, 1, tColours, false, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0),false, ParticleShaderEnum.alpha_blended, true);
			// Offsets are in thirtieths of a unit: 1/15 left and 1/30 up from the anchor centre,
			// at z -5.
			healthRing.transform.position = playerHealthDisplayAnchor.CenterPointWorld + new Vector3(-1/15f, 1/30f, -5f);
			healthRing.Play( _event.delay + statDelay, false );

			tColours = new Color[]{ new Color(1, 0, 0, 0.6f), new Color(1, 1, 1, 0.5f), new Color(1, 1, 1, 0.7f), new Color(0.8f, 0, 0, 0.6f), new Color(0.6f, 0, 0, 0) };
			AnimParticles healthSymbol = AnimParticles.CreateNewOneShot("textures/particles/healthheart", 0.3f, 0.3f, 5, 0.5f, 0.5f, 0.0f, 1, tColours, false, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0),false, ParticleShaderEnum.additive, true);
			healthSymbol.transform.position = playerHealthDisplayAnchor.CenterPointWorld + new Vector3(-1/15f, 1/30f, -5.05f);
			healthSymbol.Play( _event.delay + statDelay, false );


			AnimGeneral statTextContainer = AnimGeneral.CreateNew( true );
			// The text container lives 2 s.
			statTextContainer.TimeToLive = 2;


			TextMeshBase statTextMesh = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow1 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow2 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow3 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow4 = TextMeshBase.CreateNew( font );

			statTextMesh.Text = healthStat;

			// Four black copies of the text form an outline around the main text.
			statTextShadow1.DefaultColor = Color.black;
			statTextShadow2.DefaultColor = Color.black;
			statTextShadow3.DefaultColor = Color.black;
			statTextShadow4.DefaultColor = Color.black;
			
			statTextShadow1.Text = healthStat;
			statTextShadow2.Text = healthStat;
			statTextShadow3.Text = healthStat;
			statTextShadow4.Text = healthStat;

			statTextContainer.AddChild( statTextMesh );
			statTextContainer.AddChild( statTextShadow1 );
			statTextContainer.AddChild( statTextShadow2 );
			statTextContainer.AddChild( statTextShadow3 );
			statTextContainer.AddChild( statTextShadow4 );
			
			// The shadows sit one thirtieth of a unit off on each diagonal and 0.01 further along
			// z than the main text.
			statTextMesh.transform.localPosition = new Vector3( statTextMesh.Width/2f, statTextMesh.Height/2f, 0 );
			statTextShadow1.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, -1/30f, 0.01f);
			statTextShadow2.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, 1/30f, 0.01f);
			statTextShadow3.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, 1/30f, 0.01f);
			statTextShadow4.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, -1/30f, 0.01f);

			// The text rises under an upward acceleration of 1.3, then from 0.4 s a -0.25
			// acceleration key follows.
			statTextContainer.AddAcceleration( 0, new Vector3( 0, 1f * 1.3f, 0 ) );
			statTextContainer.AddAcceleration( 0.4f, new Vector3( 0, -1 * 0.25f, 0 ) );

			statTextContainer.Visible = false;

			statTextContainer.Play( _event.delay + statDelay, true );
			
			// Placed 1/7.5 left of and 1/30 below the anchor centre, at z -5.1, beyond the ring's
			// -5 and the symbol's -5.05.
			statTextContainer.transform.position = playerHealthDisplayAnchor.CenterPointWorld + new Vector3(-1/7.5f, -1/30f, -5.1f);
		}
	}

	/// <summary>
	/// The same sequence as the health pop-up, at the mana display with a blue mana symbol.
	/// </summary>
	public virtual void ProcessGameEvent( AnimManaStatUpdateEvent _event )
	{
		if( !statUpdateAnimationsAllowed )
		{
			return;
		}

		// The same batch bookkeeping as the health handler. The first event starts a drain if none
		// is pending and queues the "Reset".
		if( !resetExpected )
		{
			resetExpected = true;
			if( statDelay <= 0 )
				EventManager.AddNextFrameEvent( new AnimResetFrameInfoEvent() );
			EventManager.AddNextFrameEvent( new ResetFrameStateEvent( "Reset" ) );
		}

		statDelay += minStatDelay + UnityEngine.Random.Range(0, randomStatDelay);

		InterfaceAnchor playerManaDisplayAnchor = GameManager.interfaceManager.GetInterfaceAnchor( "PlayerManaDisplay" );
		
		if( playerManaDisplayAnchor != null )
		{		
			string font = "fonts/DDCalli_15";
			string manaStat = string.Empty;
			Color[] tColours;
			
			if( _event.amount > 0 )
			{
				manaStat += "+";
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(0.6f, 1, 0.6f, 0.8f), new Color(0, 1, 0, 0.8f), new Color(0, 1, 0, 0.6f), new Color(0, 0.7f, 0, 0) };
			}
			else
			{
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(1, 0.6f, 0.6f, 0.8f), new Color(1, 0, 0, 0.8f), new Color(1, 0, 0, 0.6f), new Color(0.7f, 0, 0, 0) };
			}
			
			manaStat += _event.amount.ToString();
			
			AnimParticles manaRing = AnimParticles.CreateNewOneShot("textures/particles/ring64", 0.5f, 0.6f, 15, 0.4f, 0.5f, 0.0f, 1, tColours, false, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0),false, ParticleShaderEnum.alpha_blended, true);
			manaRing.transform.position = playerManaDisplayAnchor.CenterPointWorld + new Vector3(-1/15f, 1/30f, -5f);
			manaRing.Play( _event.delay + statDelay, false );

			tColours = new Color[]{ new Color(0, 0, 1, 0.6f), new Color(1, 1, 1, 0.5f), new Color(1, 1, 1, 0.7f), new Color(0, 0, 0.8f, 0.6f), new Color(0, 0, 0.6f, 0) };
			AnimParticles manaSymbol = AnimParticles.CreateNewOneShot("textures/particles/manasymbol", 0.7f, 0.7f, 5, 0.5f, 0.5f, 0.0f, 1, tColours, false, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0),false, ParticleShaderEnum.additive, true);
			manaSymbol.transform.position = playerManaDisplayAnchor.CenterPointWorld + new Vector3(-1/30f, 2/30f, -5.05f);
			manaSymbol.Play( _event.delay + statDelay, false );

			AnimGeneral statTextContainer = AnimGeneral.CreateNew( true );
			statTextContainer.TimeToLive = 2;
			
			TextMeshBase statTextMesh = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow1 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow2 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow3 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow4 = TextMeshBase.CreateNew( font );

			statTextMesh.Text = manaStat;
			
			statTextShadow1.DefaultColor = Color.black;
			statTextShadow2.DefaultColor = Color.black;
			statTextShadow3.DefaultColor = Color.black;
			statTextShadow4.DefaultColor = Color.black;
			
			statTextShadow1.Text = manaStat;
			statTextShadow2.Text = manaStat;
			statTextShadow3.Text = manaStat;
			statTextShadow4.Text = manaStat;
			
			statTextContainer.AddChild( statTextMesh );
			statTextContainer.AddChild( statTextShadow1 );
			statTextContainer.AddChild( statTextShadow2 );
			statTextContainer.AddChild( statTextShadow3 );
			statTextContainer.AddChild( statTextShadow4 );
			
			statTextMesh.transform.localPosition = new Vector3( statTextMesh.Width/2f, statTextMesh.Height/2f, 0 );
			statTextShadow1.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, -1/30f, 0.01f);
			statTextShadow2.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, 1/30f, 0.01f);
			statTextShadow3.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, 1/30f, 0.01f);
			statTextShadow4.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, -1/30f, 0.01f);
			
			statTextContainer.AddAcceleration( 0, new Vector3( 0, 1f * 1.3f, 0 ) );
			statTextContainer.AddAcceleration( 0.4f, new Vector3( 0, -1 * 0.25f, 0 ) );
			
			statTextContainer.Visible = false;
			
			statTextContainer.Play( _event.delay + statDelay, true );

			statTextContainer.transform.position = playerManaDisplayAnchor.CenterPointWorld + new Vector3(-1/7.5f, -1/30f, -5.1f);
		}
	}
	
	
	/// <summary>
	/// The attack display variant. Bonus amounts get a "%" suffix, so 10 with bonus shows "+10%".
	/// </summary>
	public virtual void ProcessGameEvent( AnimAttackStatUpdateEvent _event )
	{
		if( !statUpdateAnimationsAllowed )
		{
			return;
		}
		
		// The same batch bookkeeping as the health handler. The first event starts a drain if none
		// is pending and queues the "Reset".
		if( !resetExpected )
		{
			resetExpected = true;
			if( statDelay <= 0 )
				EventManager.AddNextFrameEvent( new AnimResetFrameInfoEvent() );
			EventManager.AddNextFrameEvent( new ResetFrameStateEvent( "Reset" ) );
		}
		
		statDelay += minStatDelay + UnityEngine.Random.Range(0, randomStatDelay);
		
		InterfaceAnchor playerAttackDisplayAnchor = GameManager.interfaceManager.GetInterfaceAnchor( "PlayerAttackDisplay" );
		
		if( playerAttackDisplayAnchor != null )
		{		
			string font = "fonts/DDCalli_15";
			string attackStat = string.Empty;
			Color[] tColours;
			
			if( _event.amount > 0 )
			{
				attackStat += "+";
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(0.6f, 1, 0.6f, 0.8f), new Color(0, 1, 0, 0.8f), new Color(0, 1, 0, 0.6f), new Color(0, 0.7f, 0, 0) };
			}
			else
			{
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(1, 0.6f, 0.6f, 0.8f), new Color(1, 0, 0, 0.8f), new Color(1, 0, 0, 0.6f), new Color(0.7f, 0, 0, 0) };
			}
			
			attackStat += _event.amount.ToString();
			if( _event.bonus )
			{
				attackStat += "%";
			}
			
			AnimParticles attackRing = AnimParticles.CreateNewOneShot("textures/particles/ring64", 0.5f, 0.6f, 15, 0.4f, 0.5f, 0.0f, 1, tColours, false, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0),false, ParticleShaderEnum.alpha_blended, true);
			attackRing.transform.position = playerAttackDisplayAnchor.CenterPointWorld + new Vector3(-1/15f, 1/30f, -5f);
			attackRing.Play( _event.delay + statDelay, false );

			tColours = new Color[]{ new Color(0, 1, 0, 0.6f), new Color(1, 1, 1, 0.5f), new Color(1, 1, 1, 0.7f), new Color(0, 0.8f, 0, 0.6f), new Color(0, 0.6f, 0, 0) };
			AnimParticles attackSymbol = AnimParticles.CreateNewOneShot("textures/particles/attacksymbol", 0.7f, 0.7f, 5, 0.5f, 0.5f, 0.0f, 1, tColours, false, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), false, ParticleShaderEnum.additive, true);
			attackSymbol.transform.position = playerAttackDisplayAnchor.CenterPointWorld + new Vector3(0, -1/30f, -5.05f);
			attackSymbol.Play( _event.delay + statDelay, false );

			
			AnimGeneral statTextContainer = AnimGeneral.CreateNew( true );
			statTextContainer.TimeToLive = 2;
			
			TextMeshBase statTextMesh = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow1 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow2 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow3 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow4 = TextMeshBase.CreateNew( font );
			
			statTextMesh.Text = attackStat;
			
			statTextShadow1.DefaultColor = Color.black;
			statTextShadow2.DefaultColor = Color.black;
			statTextShadow3.DefaultColor = Color.black;
			statTextShadow4.DefaultColor = Color.black;
			
			statTextShadow1.Text = attackStat;
			statTextShadow2.Text = attackStat;
			statTextShadow3.Text = attackStat;
			statTextShadow4.Text = attackStat;
			
			statTextContainer.AddChild( statTextMesh );
			statTextContainer.AddChild( statTextShadow1 );
			statTextContainer.AddChild( statTextShadow2 );
			statTextContainer.AddChild( statTextShadow3 );
			statTextContainer.AddChild( statTextShadow4 );
			
			statTextMesh.transform.localPosition = new Vector3( statTextMesh.Width/2f, statTextMesh.Height/2f, 0 );
			statTextShadow1.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, -1/30f, 0.01f);
			statTextShadow2.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, 1/30f, 0.01f);
			statTextShadow3.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, 1/30f, 0.01f);
			statTextShadow4.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, -1/30f, 0.01f);
			
			statTextContainer.AddAcceleration( 0, new Vector3( 0, 1f * 1.3f, 0 ) );
			statTextContainer.AddAcceleration( 0.4f, new Vector3( 0, -1 * 0.25f, 0 ) );
			
			statTextContainer.Visible = false;
			
			statTextContainer.Play( _event.delay + statDelay, true );
			
			statTextContainer.transform.position = playerAttackDisplayAnchor.CenterPointWorld + new Vector3(-1/7.5f, -1/30f, -5.1f);
		}
	}

	/// <summary>
	/// The conversion display variant: ring and text only, with no symbol.
	/// </summary>
	public virtual void ProcessGameEvent( AnimConversionStatUpdateEvent _event )
	{
		if( !statUpdateAnimationsAllowed )
		{
			return;
		}
		
		// The same batch bookkeeping as the health handler. The first event starts a drain if none
		// is pending and queues the "Reset".
		if( !resetExpected )
		{
			resetExpected = true;
			if( statDelay <= 0 )
				EventManager.AddNextFrameEvent( new AnimResetFrameInfoEvent() );
			EventManager.AddNextFrameEvent( new ResetFrameStateEvent( "Reset" ) );
		}
		
		statDelay += minStatDelay + UnityEngine.Random.Range(0, randomStatDelay);
		
		InterfaceAnchor playerConversionDisplayAnchor = GameManager.interfaceManager.GetInterfaceAnchor( "PlayerConversionDisplay" );
		
		if( playerConversionDisplayAnchor != null )
		{		
			string font = "fonts/DDCalli_15";
			string conversionStat = string.Empty;
			Color[] tColours;
			
			if( _event.amount > 0 )
			{
				conversionStat += "+";
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(0.6f, 1, 0.6f, 0.8f), new Color(0, 1, 0, 0.8f), new Color(0, 1, 0, 0.6f), new Color(0, 0.7f, 0, 0) };
			}
			else
			{
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(1, 0.6f, 0.6f, 0.8f), new Color(1, 0, 0, 0.8f), new Color(1, 0, 0, 0.6f), new Color(0.7f, 0, 0, 0) };
			}
			
			conversionStat += _event.amount.ToString();
			
			AnimParticles conversionRing = AnimParticles.CreateNewOneShot("textures/particles/ring64", 0.5f, 0.6f, 15, 0.4f, 0.5f, 0.0f, 1, tColours, false, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), false, ParticleShaderEnum.alpha_blended, true);
			conversionRing.transform.position = playerConversionDisplayAnchor.CenterPointWorld + new Vector3(0, 0, -5);
			conversionRing.Play( _event.delay + statDelay, false );
			
			AnimGeneral statTextContainer = AnimGeneral.CreateNew( true );
			statTextContainer.TimeToLive = 2;
			
			TextMeshBase statTextMesh = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow1 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow2 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow3 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow4 = TextMeshBase.CreateNew( font );
			
			statTextMesh.Text = conversionStat;
			
			statTextShadow1.DefaultColor = Color.black;
			statTextShadow2.DefaultColor = Color.black;
			statTextShadow3.DefaultColor = Color.black;
			statTextShadow4.DefaultColor = Color.black;
			
			statTextShadow1.Text = conversionStat;
			statTextShadow2.Text = conversionStat;
			statTextShadow3.Text = conversionStat;
			statTextShadow4.Text = conversionStat;
			
			statTextContainer.AddChild( statTextMesh );
			statTextContainer.AddChild( statTextShadow1 );
			statTextContainer.AddChild( statTextShadow2 );
			statTextContainer.AddChild( statTextShadow3 );
			statTextContainer.AddChild( statTextShadow4 );
			
			// The text gets x 0 instead of half its width, so it is not centred horizontally the
			// way the health, mana and attack text is.
			statTextMesh.transform.localPosition = new Vector3( 0, statTextMesh.Height/2f, 0 );
			statTextShadow1.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, -1/30f, 0.01f);
			statTextShadow2.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, 1/30f, 0.01f);
			statTextShadow3.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, 1/30f, 0.01f);
			statTextShadow4.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, -1/30f, 0.01f);
			
			statTextContainer.AddAcceleration( 0, new Vector3( 0, 1f * 1.3f, 0 ) );
			statTextContainer.AddAcceleration( 0.4f, new Vector3( 0, -1 * 0.25f, 0 ) );
			
			statTextContainer.Visible = false;
			
			statTextContainer.Play( _event.delay + statDelay, true );
			
			statTextContainer.transform.position = playerConversionDisplayAnchor.CenterPointWorld + new Vector3(-1/7.5f, -1/30f, -5.1f);
		}
	}
	
	/// <summary>
	/// The piety display variant, laid out like the conversion pop-up: ring and text only.
	/// </summary>
	public virtual void ProcessGameEvent( AnimPietyStatUpdateEvent _event )
	{
		if( !statUpdateAnimationsAllowed )
		{
			return;
		}
		
		// The same batch bookkeeping as the health handler. The first event starts a drain if none
		// is pending and queues the "Reset".
		if( !resetExpected )
		{
			resetExpected = true;
			if( statDelay <= 0 )
				EventManager.AddNextFrameEvent( new AnimResetFrameInfoEvent() );
			EventManager.AddNextFrameEvent( new ResetFrameStateEvent( "Reset" ) );
		}
		
		statDelay += minStatDelay + UnityEngine.Random.Range(0, randomStatDelay);
		
		InterfaceAnchor playerPietyDisplayAnchor = GameManager.interfaceManager.GetInterfaceAnchor( "PlayerPietyDisplay" );
		
		if( playerPietyDisplayAnchor != null )
		{		
			string font = "fonts/DDCalli_15";
			string pietyStat = string.Empty;
			Color[] tColours;
			
			if( _event.amount > 0 )
			{
				pietyStat += "+";
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(0.6f, 1, 0.6f, 0.8f), new Color(0, 1, 0, 0.8f), new Color(0, 1, 0, 0.6f), new Color(0, 0.7f, 0, 0) };
			}
			else
			{
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(1, 0.6f, 0.6f, 0.8f), new Color(1, 0, 0, 0.8f), new Color(1, 0, 0, 0.6f), new Color(0.7f, 0, 0, 0) };
			}
			
			pietyStat += _event.amount.ToString();
			
			AnimParticles pietyRing = AnimParticles.CreateNewOneShot("textures/particles/ring64", 0.5f, 0.6f, 15, 0.4f, 0.5f, 0.0f, 1, tColours, false, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), false, ParticleShaderEnum.alpha_blended, true);
			pietyRing.transform.position = playerPietyDisplayAnchor.CenterPointWorld + new Vector3(0, 0, -5);
			pietyRing.Play( _event.delay + statDelay, false );
			
			AnimGeneral statTextContainer = AnimGeneral.CreateNew( true );
			statTextContainer.TimeToLive = 2;
			
			TextMeshBase statTextMesh = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow1 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow2 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow3 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow4 = TextMeshBase.CreateNew( font );
			
			statTextMesh.Text = pietyStat;
			
			statTextShadow1.DefaultColor = Color.black;
			statTextShadow2.DefaultColor = Color.black;
			statTextShadow3.DefaultColor = Color.black;
			statTextShadow4.DefaultColor = Color.black;
			
			statTextShadow1.Text = pietyStat;
			statTextShadow2.Text = pietyStat;
			statTextShadow3.Text = pietyStat;
			statTextShadow4.Text = pietyStat;
			
			statTextContainer.AddChild( statTextMesh );
			statTextContainer.AddChild( statTextShadow1 );
			statTextContainer.AddChild( statTextShadow2 );
			statTextContainer.AddChild( statTextShadow3 );
			statTextContainer.AddChild( statTextShadow4 );
			
			statTextMesh.transform.localPosition = new Vector3( 0, statTextMesh.Height/2f, 0 );
			statTextShadow1.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, -1/30f, 0.01f);
			statTextShadow2.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, 1/30f, 0.01f);
			statTextShadow3.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, 1/30f, 0.01f);
			statTextShadow4.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, -1/30f, 0.01f);
			
			statTextContainer.AddAcceleration( 0, new Vector3( 0, 1f * 1.3f, 0 ) );
			statTextContainer.AddAcceleration( 0.4f, new Vector3( 0, -1 * 0.25f, 0 ) );
			
			statTextContainer.Visible = false;
			
			statTextContainer.Play( _event.delay + statDelay, true );
			
			statTextContainer.transform.position = playerPietyDisplayAnchor.CenterPointWorld + new Vector3(-1/7.5f, -1/30f, -5.1f);
		}
	}
	
	/// <summary>
	/// The gold display variant, laid out like the conversion pop-up: ring and text only.
	/// </summary>
	public virtual void ProcessGameEvent( AnimGoldStatUpdateEvent _event )
	{
		if( !statUpdateAnimationsAllowed )
		{
			return;
		}
		
		// The same batch bookkeeping as the health handler. The first event starts a drain if none
		// is pending and queues the "Reset".
		if( !resetExpected )
		{
			resetExpected = true;
			if( statDelay <= 0 )
				EventManager.AddNextFrameEvent( new AnimResetFrameInfoEvent() );
			EventManager.AddNextFrameEvent( new ResetFrameStateEvent( "Reset" ) );
		}
		
		statDelay += minStatDelay + UnityEngine.Random.Range(0, randomStatDelay);
		
		InterfaceAnchor playerGoldDisplayAnchor = GameManager.interfaceManager.GetInterfaceAnchor( "PlayerGoldDisplay" );
		
		if( playerGoldDisplayAnchor != null )
		{		
			string font = "fonts/DDCalli_15";
			string goldStat = string.Empty;
			Color[] tColours;
			
			if( _event.amount > 0 )
			{
				goldStat += "+";
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(0.6f, 1, 0.6f, 0.8f), new Color(0, 1, 0, 0.8f), new Color(0, 1, 0, 0.6f), new Color(0, 0.7f, 0, 0) };
			}
			else
			{
				tColours = new Color[]{ new Color(1, 1, 1, 0.7f), new Color(1, 0.6f, 0.6f, 0.8f), new Color(1, 0, 0, 0.8f), new Color(1, 0, 0, 0.6f), new Color(0.7f, 0, 0, 0) };
			}
			
			goldStat += _event.amount.ToString();
			
			AnimParticles goldRing = AnimParticles.CreateNewOneShot("textures/particles/ring64", 0.5f, 0.6f, 15, 0.4f, 0.5f, 0.0f, 1, tColours, false, new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), false, ParticleShaderEnum.alpha_blended, true);
			goldRing.transform.position = playerGoldDisplayAnchor.CenterPointWorld + new Vector3(0, 0, -5);
			goldRing.Play( _event.delay + statDelay, false );
			
			AnimGeneral statTextContainer = AnimGeneral.CreateNew( true );
			statTextContainer.TimeToLive = 2;
			
			TextMeshBase statTextMesh = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow1 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow2 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow3 = TextMeshBase.CreateNew( font );
			TextMeshBase statTextShadow4 = TextMeshBase.CreateNew( font );
			
			statTextMesh.Text = goldStat;
			
			statTextShadow1.DefaultColor = Color.black;
			statTextShadow2.DefaultColor = Color.black;
			statTextShadow3.DefaultColor = Color.black;
			statTextShadow4.DefaultColor = Color.black;
			
			statTextShadow1.Text = goldStat;
			statTextShadow2.Text = goldStat;
			statTextShadow3.Text = goldStat;
			statTextShadow4.Text = goldStat;
			
			statTextContainer.AddChild( statTextMesh );
			statTextContainer.AddChild( statTextShadow1 );
			statTextContainer.AddChild( statTextShadow2 );
			statTextContainer.AddChild( statTextShadow3 );
			statTextContainer.AddChild( statTextShadow4 );
			
			statTextMesh.transform.localPosition = new Vector3( 0, statTextMesh.Height/2f, 0 );
			statTextShadow1.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, -1/30f, 0.01f);
			statTextShadow2.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(1/30f, 1/30f, 0.01f);
			statTextShadow3.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, 1/30f, 0.01f);
			statTextShadow4.transform.localPosition = statTextMesh.transform.localPosition + new Vector3(-1/30f, -1/30f, 0.01f);
			
			statTextContainer.AddAcceleration( 0, new Vector3( 0, 1f * 1.3f, 0 ) );
			statTextContainer.AddAcceleration( 0.4f, new Vector3( 0, -1 * 0.25f, 0 ) );
			
			statTextContainer.Visible = false;
			
			statTextContainer.Play( _event.delay + statDelay, true );
			
			statTextContainer.transform.position = playerGoldDisplayAnchor.CenterPointWorld + new Vector3(-1/7.5f, -1/30f, -5.1f);
		}
	}

	/// <summary>
	/// One trail per point of pietyAmount. Each is a small icon launched in a random direction at
	/// 15 units per second and sent to targetAnchor, firing a ring burst when it ends. Nothing
	/// happens for a null anchor or an amount of zero or less.
	/// </summary>
	public virtual void ProcessGameEvent( AnimPietyTrailEvent _event )
	{
		if( _event.targetAnchor != null )
		{
			for( int i = 0; i < _event.pietyAmount; i++ )
			{
				Vector3 gridOffset = GameManager.gridManager.CurrentGrid.transform.position;

				SpriteBase heartSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(48130, 0.2f + UnityEngine.Random.RandomRange(-0.02f, 0.04f), 0.2f + UnityEngine.Random.RandomRange(-0.02f, 0.04f) );
				
				// The start uses the cell centre with no grid offset added.
				Vector3 startPosition = new Vector3( _event.startPosition.x + 0.5f, _event.startPosition.y + 0.5f, -4.5f );

				float fVelocity = 1.5f;
				// A random direction inside a square, then normalised. In Unity a near-zero vector
				// normalises to zero.
				Vector3 direction = new Vector3( UnityEngine.Random.RandomRange(-1f, 1f), UnityEngine.Random.RandomRange(-1f, 1f), 0 );
				direction.Normalize();
				direction *= 10 * fVelocity;

				AnimVelocityTrail heartVelocityTrail = AnimVelocityTrail.CreateNew( 
						startPosition, direction, 					
						15f * fVelocity * 10, 
						10f * fVelocity, 5f * fVelocity,
						_event.targetAnchor, 
						heartSprite, 
						0.2f, 0.1f, UnityEngine.Random.RandomRange(0.15f, 0.25f),
						new Color(1, 1, 0.2f, 0.2f));
				
				heartVelocityTrail.snapDistance = 3f;
				heartVelocityTrail.Play( _event.delay, false );
				heartVelocityTrail.TimeToLive = 3.0f;

				Color[] tColours = { new Color(1, 0.5f, 0.5f, 0.5f), new Color(1, 0.2f, 0.2f, 0.7f), new Color(1, 0, 0, 0.7f), new Color(1, 0, 0, 0.4f), new Color(0.7f, 0, 0, 0) };
				AnimParticles healthparticles = AnimParticles.CreateNewOneShot("textures/particles/ring64", 0.15f, 0.15f, 6, 0.3f, 0.35f, 0.0f, 1, tColours, false, 
						new Vector3(0, 0, 0),
						new Vector3(1.5f, 1.5f, 1.5f),
						new Vector3(0, 0, 0),
						new Vector3(0, 0, 0),true, ParticleShaderEnum.alpha_blended, true);
				
				heartVelocityTrail.AddChild( healthparticles );
				healthparticles.transform.localPosition = new Vector3(0, 0, 0);
				
				heartVelocityTrail.AddEndFiringAnim( healthparticles );
			}
		}
	}

	/// <summary>
	/// Two brown smoke columns rise on either side of the button parent, half a unit left and
	/// right, starting 0.01 s after the delay.
	/// </summary>
	public virtual void ProcessGameEvent( AnimSetActionButtonEvent _event )
	{
		Color smokeColour = new Color(0.625f, 0.3203125f, 0.17578125f);


		Color[] smokeColours = { 
			smokeColour, 
			smokeColour, 
			smokeColour, 
			smokeColour, 
			smokeColour };
		
		AnimParticles buttonSmokeParticles = AnimParticles.CreateNewOneShot( 
				"textures/particles/smoke3", 
				0.6f, 0.6f, -0.6f, 
				0.4f, 0.7f, 1.2f, 
				100,
				smokeColours, 
				true, 
				Vector3.zero, new Vector3(1f, 1f, 0), 
				new Vector3( 0, 3, 0 ), Vector3.zero, true, true, 0f, 0f, ParticleShaderEnum.additive_soft, true );

		AnimParticles buttonSmokeParticles2 = AnimParticles.CreateNewOneShot( 
				"textures/particles/smoke3", 
				0.6f, 0.6f, -0.6f, 
				0.4f, 0.7f, 1.2f, 
				100,
				smokeColours, 
				true, 
				Vector3.zero, new Vector3(1f, 1f, 0), 
				new Vector3( 0, 3, 0 ), Vector3.zero, true, true, 0f, 0f, ParticleShaderEnum.additive_soft, true );

		// Parented to event.parent, so the positions below are relative to the button.
		_event.parent.AddChild( buttonSmokeParticles );
		_event.parent.AddChild( buttonSmokeParticles2 );


		buttonSmokeParticles.transform.localPosition = new Vector3( -0.5f, 0, 0);
		buttonSmokeParticles2.transform.localPosition = new Vector3( 0.5f, 0, 0);
		
		buttonSmokeParticles.Play( _event.delay + 0.01f, false );
		buttonSmokeParticles2.Play( _event.delay + 0.01f, false );

		if( appendNames )
		{
			buttonSmokeParticles.name += " | AnimSetActionButtonEvent";
		}

		buttonSmokeParticles.name = "AnimSetActionButtonEvent";
	}
}
