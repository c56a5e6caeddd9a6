// The handlers that the hero classes register. The classes give them only their names, so they take
// no events.

public class AssassinAttackHandler : GameEventHandler { public AssassinAttackHandler() : base(20) { } }
/// <summary>
/// Like every handler in this file, passes 20 to the GameEventHandler constructor where
/// MusicHandler and SoundHandler pass 10, and adds nothing to typeList, whereas those two fill it
/// with the event types they take.
/// </summary>
public class BloodmageManaPotionHandler : GameEventHandler { public BloodmageManaPotionHandler() : base(20) { } }
/// <summary>
/// Each type here declares no ProcessGameEvent overload of its own; any it has come from
/// GameEventHandler.
/// </summary>
public class ClassAssassinHandler : GameEventHandler { public ClassAssassinHandler() : base(20) { } }
public class ClassBerserkerHandler : GameEventHandler { public ClassBerserkerHandler() : base(20) { } }
public class ClassBloodmageHandler : GameEventHandler { public ClassBloodmageHandler() : base(20) { } }
public class ClassChemistHandler : GameEventHandler { public ClassChemistHandler() : base(20) { } }
public class ClassCrusaderHandler : GameEventHandler { public ClassCrusaderHandler() : base(20) { } }
public class ClassFighterHandler : GameEventHandler { public ClassFighterHandler() : base(20) { } }
public class ClassMonkHandler : GameEventHandler { public ClassMonkHandler() : base(20) { } }
public class ClassPriestHandler : GameEventHandler { public ClassPriestHandler() : base(20) { } }
public class ClassRogueHandler : GameEventHandler { public ClassRogueHandler() : base(20) { } }
public class ClassSorcererHandler : GameEventHandler { public ClassSorcererHandler() : base(20) { } }
public class ClassThiefHandler : GameEventHandler { public ClassThiefHandler() : base(20) { } }
public class ClassTinkerHandler : GameEventHandler { public ClassTinkerHandler() : base(20) { } }
public class ClassTransmuterHandler : GameEventHandler { public ClassTransmuterHandler() : base(20) { } }
/// <summary>
/// ClassTutorialFighterHandler is a separate type from ClassFighterHandler, so the two are told
/// apart by name.
/// </summary>
public class ClassTutorialFighterHandler : GameEventHandler { public ClassTutorialFighterHandler() : base(20) { } }
public class ClassWarlordHandler : GameEventHandler { public ClassWarlordHandler() : base(20) { } }
public class ClassWizardHandler : GameEventHandler { public ClassWizardHandler() : base(20) { } }
/// <summary>
/// GoatManExperienceHandler, GorgonAttackHandler and the two Player handlers below follow the same
/// empty pattern with the same 20 passed to the base, so a change to the base constructor's
/// parameter touches every line here.
/// </summary>
public class GoatManExperienceHandler : GameEventHandler { public GoatManExperienceHandler() : base(20) { } }
public class GorgonAttackHandler : GameEventHandler { public GorgonAttackHandler() : base(20) { } }
public class PlayerDeathProtectionHandler : GameEventHandler { public PlayerDeathProtectionHandler() : base(20) { } }
public class PlayerFoodHandler : GameEventHandler { public PlayerFoodHandler() : base(20) { } }
