/*
 * The fireball glyph is a 6-mana spell aimed at an enemy or a blank cell. Its tooltip text fills
 * in a damage figure scaled by the owner's level. Hovering over an enemy simulates the mana spend
 * and the cast, and also queues the next-fireball event. Because spendManaImmediately is false,
 * GlyphItem only checks mana when the glyph is used.
 */
using UnityEngine;

public class FireballGlyph : GlyphItem
{
	public FireballGlyph() : base(0, 100, 6, typeof(LoadFireballGlyphEvent), TextManager.getTextManager().GetText("InvItemName_FireballGlyph"), "G_Fireball")
	{
		spendManaImmediately = false;
		description = TextManager.getTextManager().GetText("InvItemDescription_FireballGlyph");
		explanation = TextManager.getTextManager().GetText("InvItemExplanation_FireballGlyph");
		longDescription = TextManager.getTextManager().GetText("InvItemLongDesc_FireballGlyph");
		spriteNumber = 1034;
		useType = InventoryItemUseInfo.EnemyOrBlank;
	}

	/// <summary>
	/// The damage shown is 4 with no owner. With an owner it is owner.Level times 4 when no
	/// GlyphCastHandler is registered, or owner.Level times fireballDamagePerLevel when one is. For
	/// example, a level-3 owner with no handler sees 12.
	/// </summary>
	public override string Explanation
	{
		get
		{
			if (owner == null)
			{
				return string.Format(explanation, 4);
			}

			GameEventHandler handler = EventManager.GetHandlerByType(typeof(GlyphCastHandler));

			if (handler == null)
			{
				return string.Format(explanation, owner.Level * 4);
			}
			else
			{
				GlyphCastHandler castHandler = (GlyphCastHandler)handler;
				return string.Format(explanation, owner.Level * castHandler.fireballDamagePerLevel);
			}
		}
	}
	
	public override void DoEnemyPrediction(PlayerObject _player, EnemyBase _enemy)
	{
		base.DoEnemyPrediction(_player, _enemy);
		
		// One AttackInfoObject goes to both the simulated cast and the next-fireball event, so
		// both refer to the same attack record.
		AttackInfoObject temp = new AttackInfoObject(_player, _enemy);
		
		// spend mana event, fireball event
		EventManager.AddSimulatedEvent(new SpendManaEvent(_player, GameManager.player.CalcManaCost(ManaCost), new FireballGlyphCastEvent(_player, this, _enemy, temp), new NotEnoughManaEvent(_player, this)));
		
		//next fireball prediction event
		EventManager.AddEvent(new SimulateNextFireballEvent(_player, _enemy, this, temp));
	}
}
