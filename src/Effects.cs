/*
 * Declares the trait and status effects as subclasses of DescribedEffect, whose constructor builds
 * each effect's full and short description from the text table with string.Format. The keys come
 * from the runtime type name, so each class's exact spelling, suffixes such as _player included,
 * is what the table must hold. Most types take only the EffectManager, the argument list
 * EffectManager.AddEffect builds with; the rest also take a value that fills {0} in their texts.
 * EffectManager finds an effect by its exact type, so every class here is a separate entry in a
 * holder's list.
 */
using UnityEngine;

// The trait and status effects that the hero classes, glyphs and items name. Each only describes
// itself, in the texts that the text table holds under its type name.

/// <summary>
/// An effect whose texts come from the text table under its type name, filled with the values
/// that it was built with.
/// </summary>
public class DescribedEffect : AppliedEffect
{
	/// <summary>
	/// GetType() here gives the subclass actually built, not DescribedEffect, even though this runs
	/// in the base constructor: building DodgeEffect with 25 looks up EffectDescription_DodgeEffect
	/// and EffectShortDescription_DodgeEffect and formats both with 25. For the one-parameter types
	/// _values is empty, so their texts must have no format items; a {0} with nothing to fill it
	/// makes string.Format throw FormatException.
	/// </summary>
	public DescribedEffect(EffectManager _effectManager, params object[] _values) : base(_effectManager)
	{
		// A literal brace in a text must be doubled as {{ or }}, since string.Format reads single
		// braces as format items; renaming a class changes the key looked up here.
		Description = string.Format(TextManager.getTextManager().GetText("EffectDescription_" + GetType().Name), _values);
		// The short text is formatted with the same values, so it can use {0} just as the full
		// one.
		ShortDescription = string.Format(TextManager.getTextManager().GetText("EffectShortDescription_" + GetType().Name), _values);
	}
}

/// <summary>
/// The one-parameter types, down to WizardMagicSenseEffect, pass only the manager, so their _values
/// array is empty. Their keys keep each name's spelling as it stands, for example
/// EffectDescription_AssasinLightFootEffect.
/// </summary>
public class AssasinLightFootEffect : DescribedEffect { public AssasinLightFootEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class AssasinPoisonEffect : DescribedEffect { public AssasinPoisonEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class AssasinSwiftHandEffect : DescribedEffect { public AssasinSwiftHandEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class BerserkerSpellkillEffect : DescribedEffect { public BerserkerSpellkillEffect(EffectManager _effectManager) : base(_effectManager) { } }
/// <summary>
/// BeserkerBloodlustEffect and BeserkerMageslayEffect are spelled apart from
/// BerserkerSpellkillEffect above, and their text keys follow each spelling exactly.
/// </summary>
public class BeserkerBloodlustEffect : DescribedEffect { public BeserkerBloodlustEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class BeserkerMageslayEffect : DescribedEffect { public BeserkerMageslayEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class BloodMageInsaneEffect : DescribedEffect { public BloodMageInsaneEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class BloodMagePowerHungryEffect : DescribedEffect { public BloodMagePowerHungryEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class BloodMageSanguineEffect : DescribedEffect { public BloodMageSanguineEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class ChemistColourantsEffect : DescribedEffect { public ChemistColourantsEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class ChemistMightStackingEffect : DescribedEffect { public ChemistMightStackingEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class ChemistPreservativesEffect : DescribedEffect { public ChemistPreservativesEffect(EffectManager _effectManager) : base(_effectManager) { } }
/// <summary>
/// CorrodedEffect and CorrosiveEffect are distinct types, so EffectManager keeps and removes them
/// independently and each has its own pair of text keys.
/// </summary>
public class CorrodedEffect : DescribedEffect { public CorrodedEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class CorrosiveEffect : DescribedEffect { public CorrosiveEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class CrusaderMartyrEffect : DescribedEffect { public CrusaderMartyrEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class CrusaderMomentumEffect : DescribedEffect { public CrusaderMomentumEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class CrusaderScarsEffect : DescribedEffect { public CrusaderScarsEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class FighterInstinctsEffect : DescribedEffect { public FighterInstinctsEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class FighterPitDogEffect : DescribedEffect { public FighterPitDogEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class FighterVeteranEffect : DescribedEffect { public FighterVeteranEffect(EffectManager _effectManager) : base(_effectManager) { } }
/// <summary>
/// FirstStrikeEffect and OnceOffFirstStrikeEffect below are separate types; adding one does not
/// combine with the other.
/// </summary>
public class FirstStrikeEffect : DescribedEffect { public FirstStrikeEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class GoatManConvertEffect : DescribedEffect { public GoatManConvertEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class GoatManDiverEffect : DescribedEffect { public GoatManDiverEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class GoatManHerbivoreEffect : DescribedEffect { public GoatManHerbivoreEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class GoatManPrototypeEffect : DescribedEffect { public GoatManPrototypeEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class GorgonAmethystStareEffect : DescribedEffect { public GorgonAmethystStareEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class GorgonAzureBodyEffect : DescribedEffect { public GorgonAzureBodyEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class GorgonConvertEffect : DescribedEffect { public GorgonConvertEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class GorgonSapphireLocksEffect : DescribedEffect { public GorgonSapphireLocksEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class HalfDragonBreathEffect : DescribedEffect { public HalfDragonBreathEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class HalfDragonConvertEffect : DescribedEffect { public HalfDragonConvertEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class HalfDragonStatureEffect : DescribedEffect { public HalfDragonStatureEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class HalfDragonTailEffect : DescribedEffect { public HalfDragonTailEffect(EffectManager _effectManager) : base(_effectManager) { } }
/// <summary>
/// The _player suffix is part of the type name and so of the keys, for example
/// EffectDescription_ImmunePoisonEffect_player.
/// </summary>
public class ImmuneCurseEffect_player : DescribedEffect { public ImmuneCurseEffect_player(EffectManager _effectManager) : base(_effectManager) { } }
public class ImmuneDeathGazeEffect_player : DescribedEffect { public ImmuneDeathGazeEffect_player(EffectManager _effectManager) : base(_effectManager) { } }
public class ImmuneManaBurnEffect_player : DescribedEffect { public ImmuneManaBurnEffect_player(EffectManager _effectManager) : base(_effectManager) { } }
public class ImmunePoisonEffect_player : DescribedEffect { public ImmunePoisonEffect_player(EffectManager _effectManager) : base(_effectManager) { } }
public class LearningEffect : DescribedEffect { public LearningEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class MagicDamageEffect : DescribedEffect { public MagicDamageEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class MightEffect : DescribedEffect { public MightEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class MonkDiamondBodyEffect : DescribedEffect { public MonkDiamondBodyEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class MonkDisciplineEffect : DescribedEffect { public MonkDisciplineEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class MonkHandToHandEffect : DescribedEffect { public MonkHandToHandEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class OnceOffFirstStrikeEffect : DescribedEffect { public OnceOffFirstStrikeEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class PetrifyExperienceEffect : DescribedEffect { public PetrifyExperienceEffect(EffectManager _effectManager) : base(_effectManager) { } }
/// <summary>
/// PoisonEnemyEffect, PoisonPlayerEffect and PoisonStackEnemyEffect are three separate entries to
/// EffectManager; removing one leaves the others.
/// </summary>
public class PoisonEnemyEffect : DescribedEffect { public PoisonEnemyEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class PoisonPlayerEffect : DescribedEffect { public PoisonPlayerEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class PoisonStackEnemyEffect : DescribedEffect { public PoisonStackEnemyEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class PriestGoodDrinkEffect : DescribedEffect { public PriestGoodDrinkEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class PriestGoodGollyEffect : DescribedEffect { public PriestGoodGollyEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class PriestGoodHealthEffect : DescribedEffect { public PriestGoodHealthEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class RatAusterityEffect : DescribedEffect { public RatAusterityEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class RatBreedingEffect : DescribedEffect { public RatBreedingEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class RatConvertEffect : DescribedEffect { public RatConvertEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class RatLoyaltyEffect : DescribedEffect { public RatLoyaltyEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class RogueDangerousEffect : DescribedEffect { public RogueDangerousEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class RogueDexterousEffect : DescribedEffect { public RogueDexterousEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class RogueEvasiveEffect : DescribedEffect { public RogueEvasiveEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class SorcererArcaneKnowledgeEffect : DescribedEffect { public SorcererArcaneKnowledgeEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class SorcererEssenseTransitEffect : DescribedEffect { public SorcererEssenseTransitEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class SorcererManaShieldEffect : DescribedEffect { public SorcererManaShieldEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class StoneSkinEffect : DescribedEffect { public StoneSkinEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class ThiefHoarderEffect : DescribedEffect { public ThiefHoarderEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class ThiefStabberEffect : DescribedEffect { public ThiefStabberEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class ThiefSurvivorEffect : DescribedEffect { public ThiefSurvivorEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class TinkerMacguyverEffect : DescribedEffect { public TinkerMacguyverEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class TinkerMerchantEffect : DescribedEffect { public TinkerMerchantEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class TinkerNegotiatorEffect : DescribedEffect { public TinkerNegotiatorEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class TransmuterDungeonLoreEffect : DescribedEffect { public TransmuterDungeonLoreEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class TransmuterFocusEffect : DescribedEffect { public TransmuterFocusEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class TransmuterSpiritSwordEffect : DescribedEffect { public TransmuterSpiritSwordEffect(EffectManager _effectManager) : base(_effectManager) { } }
/// <summary>
/// UndeadEffect and VampireUndeadEffect are different types, so CheckEffect for one does not find
/// the other.
/// </summary>
public class UndeadEffect : DescribedEffect { public UndeadEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class VampireConvertEffect : DescribedEffect { public VampireConvertEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class VampireDamnedEffect : DescribedEffect { public VampireDamnedEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class VampireThirstEffect : DescribedEffect { public VampireThirstEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class VampireUndeadEffect : DescribedEffect { public VampireUndeadEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class WarlordCourageousEffect : DescribedEffect { public WarlordCourageousEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class WarlordDefiantEffect : DescribedEffect { public WarlordDefiantEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class WarlordDeterminedEffect : DescribedEffect { public WarlordDeterminedEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class WizardMagicAffinityEffect : DescribedEffect { public WizardMagicAffinityEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class WizardMagicAttunementEffect : DescribedEffect { public WizardMagicAttunementEffect(EffectManager _effectManager) : base(_effectManager) { } }
public class WizardMagicSenseEffect : DescribedEffect { public WizardMagicSenseEffect(EffectManager _effectManager) : base(_effectManager) { } }

/// <summary>
/// These five take an int that becomes the only format value: DeathGazeStrikeEffect_player built
/// with 30 fills {0} in both texts with 30. Their constructors need two arguments, so a call with
/// only the manager does not fit them; a caller can build one with its value and pass it to
/// EffectManager.AddEffectInstance.
/// </summary>
public class DeathGazeStrikeEffect_player : DescribedEffect { public DeathGazeStrikeEffect_player(EffectManager _effectManager, int _percent) : base(_effectManager, _percent) { } }
/// <summary>
/// DodgeEffect built with 25 formats both texts with 25; the class itself stores the chance in no
/// field.
/// </summary>
public class DodgeEffect : DescribedEffect { public DodgeEffect(EffectManager _effectManager, int _chance) : base(_effectManager, _chance) { } }
public class KnockBackEffect : DescribedEffect { public KnockBackEffect(EffectManager _effectManager, int _chance) : base(_effectManager, _chance) { } }
/// <summary>
/// PlayerLifeStealEffect and PoisonStackStrikeEffect take an amount rather than a chance but work
/// the same way: the int only fills {0}.
/// </summary>
public class PlayerLifeStealEffect : DescribedEffect { public PlayerLifeStealEffect(EffectManager _effectManager, int _amount) : base(_effectManager, _amount) { } }
public class PoisonStackStrikeEffect : DescribedEffect { public PoisonStackStrikeEffect(EffectManager _effectManager, int _amount) : base(_effectManager, _amount) { } }

public class SanguineEffect : DescribedEffect
{
	/// <summary>
	/// Holds the same value that fills {0}; as a float it is formatted with the current culture, so
	/// 0.5 can read 0,5 where a comma is the decimal separator.
	/// </summary>
	public float amount;

	public SanguineEffect(EffectManager _effectManager, float _amount) : base(_effectManager, _amount)
	{
		amount = _amount;
	}
}

/// <summary>
/// Base of the resistances: a share in percent, and the hero's cap that it was built with.
/// </summary>
public class ResistEffect : DescribedEffect
{
	/// <summary>
	/// A ResistEffect built with 15 and 50 formats its texts with 15 alone and keeps 50 in
	/// maxResistance.
	/// </summary>
	public float resist;
	public int maxResistance;

	/// <summary>
	/// Only _resist is passed on to DescribedEffect, so the texts can use {0} but not {1}; a {1}
	/// would throw FormatException.
	/// </summary>
	public ResistEffect(EffectManager _effectManager, float _resist, int _maxResistance) : base(_effectManager, _resist)
	{
		resist = _resist;
		maxResistance = _maxResistance;
	}
}

/// <summary>
/// MagicResistEffect and PhysicalResistEffect are separate entries to EffectManager, which matches
/// exact types, so GetEffect(typeof(ResistEffect)) finds neither and their texts sit under their
/// own names, not under ResistEffect.
/// </summary>
public class MagicResistEffect : ResistEffect { public MagicResistEffect(EffectManager _effectManager, float _resist, int _maxResistance) : base(_effectManager, _resist, _maxResistance) { } }

/// <summary>
/// Built with the same three arguments as MagicResistEffect; the two differ only in type name and
/// so in the keys they look up.
/// </summary>
public class PhysicalResistEffect : ResistEffect { public PhysicalResistEffect(EffectManager _effectManager, float _resist, int _maxResistance) : base(_effectManager, _resist, _maxResistance) { } }
