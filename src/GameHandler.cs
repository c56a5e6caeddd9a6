/*
 * Resets shared state on the InfoCarrier singleton in response to two restart events. A profile
 * restart sets the new profile name, clears save, run, loot, trophy, encouragement and codex data,
 * resets advisor tasks and input settings, and then reloads the startup scene. A run restart
 * totals the cost of Preparations. When checkMoney is set, it only opens a confirmation panel that
 * is handed the RestartRunEvent type. Otherwise it records the abandoned run as an escape, then
 * either wipes preparations and switches scene or queues a save carrying the cost.
 */
using System;
using UnityEngine;

public class GameHandler : GameEventHandler
{

    #region Constructor
    public GameHandler () : base(30)
    {
        // Each type registered here has a matching ProcessGameEvent overload below.
        this.typeList.Add(typeof(RestartWithProfileEvent));
        this.typeList.Add(typeof(RestartRunEvent));
    }
    #endregion

    #region Public Game Processes
    public virtual void ProcessGameEvent(RestartWithProfileEvent _event)
    {
		InfoCarrier.GetInfoCarrier().ProfileName = _event.profileName;

        InfoCarrier.GetInfoCarrier().ReturnedFromDungeon = false;
        InfoCarrier.GetInfoCarrier().ForceQuestRefresh = true;
        InfoCarrier.GetInfoCarrier().SaveData = null;
        InfoCarrier.GetInfoCarrier().SaveDataString = String.Empty;
        InfoCarrier.GetInfoCarrier().RunDataString = String.Empty;
		InfoCarrier.GetInfoCarrier().LootData = new LootData();
        InfoCarrier.GetInfoCarrier().MonsterTrophyValues = null;
        InfoCarrier.GetInfoCarrier().EncouragementValues = null;
        InfoCarrier.GetInfoCarrier().DungeonRunUploadQueue.Clear();

        // Slots 0 to 2 are overwritten in place, so ActiveAdvisorTasks must already hold at least
        // three entries.
        InfoCarrier.GetInfoCarrier().ActiveAdvisorTasks[0] = new KillMonsterTask(-1, 0, new TypeWrapper(typeof(Goblin)));
        InfoCarrier.GetInfoCarrier().ActiveAdvisorTasks[1] = new KillMonsterTask(-1, 0, new TypeWrapper(typeof(Goblin)));
        InfoCarrier.GetInfoCarrier().ActiveAdvisorTasks[2] = new KillMonsterTask(-1, 0, new TypeWrapper(typeof(Goblin)));

        // reset settings for this too
        InfoCarrier.GetInfoCarrier().AttackSelectMode = SelectModeEnum.Reset;
        InfoCarrier.GetInfoCarrier().EnemySelectButton = EnemySelectEnum.Reset;
        InfoCarrier.GetInfoCarrier().DragSelectMode = DragModeEnum.Reset;
        InfoCarrier.GetInfoCarrier().FilterMode = FilterModeEnum.Reset;
        InfoCarrier.GetInfoCarrier().RadialMenuMode = RadialModeEnum.Reset;

		InfoCarrier.GetInfoCarrier().CodexEntries = null;
        InfoCarrier.GetInfoCarrier().CodexEntriesNew = null;

		// The scene loads only after every reset above has run, so the startup scene starts from
		// cleared state.
		Application.LoadLevel("StartupScene");
    }
    public virtual void ProcessGameEvent(RestartRunEvent _event)
    {
        int Cost = 0;
        // For example, slots costing 10 and 25 give Cost 35. An empty Preparations list gives 0,
        // so the gold check passes whenever KingdomGold is at least zero.
        foreach (BuildingSlot BS in InfoCarrier.GetInfoCarrier().Preparations)
        {
            Cost += BS.Cost;
        }

        // SaveData is dereferenced here and below without a null check, so it must be set before
        // this event arrives.
        Debug.Log("cost/gold : " + Cost + "/" + InfoCarrier.GetInfoCarrier().SaveData.KingdomGold);
        if (_event.checkMoney)
        {
            // check we still have money to start the run?
            if (InfoCarrier.GetInfoCarrier().SaveData.KingdomGold >= Cost)
            {
                ConfirmationPanel.CreateNew(TextManager.getTextManager().GetText("System_RestartRunConfirm"), typeof(RestartRunEvent), new object[] {false,false});
            }
            // we dont
            else
            {
                // This differs from the affordable case only in its second argument, which is true
                // when gold falls short.
                ConfirmationPanel.CreateNew(TextManager.getTextManager().GetText("System_RestartRunConfirm_noMoney"), typeof(RestartRunEvent), new object[] {false,true});
            }
        }
        else
        {
            // The localized retreat heading is filled with the dungeon, race and class names and
            // queued as the run-end statistic.
            LoadingPanel.CreateNew();
            string score = String.Format(TextManager.getTextManager().GetText("Score_Heading_Retreat"),InfoCarrier.GetInfoCarrier().DungeonName,InfoCarrier.GetInfoCarrier().RaceName, InfoCarrier.GetInfoCarrier().ClassName);
            EventManager.AddEvent(new SaveStatEvent("RunEnd", score));
            InfoCarrier tmp = InfoCarrier.GetInfoCarrier();
            // The record takes RunGuid before it is cleared on the next line.
            DungeonRunSaveData tmpData = new DungeonRunSaveData(tmp.RunGuid, tmp.SaveData.UniqueSaveID);
            InfoCarrier.GetInfoCarrier().RunGuid = null;
            tmpData.Class = new TypeWrapper(tmp.ClassChoice);
            tmpData.Race = new TypeWrapper(tmp.RaceChoice);
            tmpData.Escape = true;
            tmpData.Victory = false;
            tmpData.Time = 0;
            tmpData.DungeonType = new TypeWrapper(tmp.Dungeon);
            tmpData.Badges = (int)AccoladesEnum.None;
            tmpData.DailyRun = tmp.DailyDungeon;
            tmp.DungeonRunData = tmpData;

            // The wipe path keeps a single PotionSlot and switches scene without queuing the
            // restart save. The other path hands Cost to SaveRunRestartEvent.
            if (_event.wipePreps)
            {
                InfoCarrier.GetInfoCarrier().Preparations.Clear();
                InfoCarrier.GetInfoCarrier().Preparations.Add(new PotionSlot());
                EventManager.AddEvent(new SwitchSceneEvent("GameplayScene"));
            }
            else
            {
                // save data, and switch
                EventManager.AddEvent(new SaveRunRestartEvent(InfoCarrier.GetInfoCarrier().ProfileName, Cost));
            }
        }
    }
    #endregion
}
