/*
 * Builds the upsell screen scene in code. Awake replaces the InfoCarrier component with a fresh
 * one in demo mode and creates render, event, animation and sound managers. It then registers
 * handlers, lays out sprites from the score atlas and a Play! button, and queues volume and
 * paper-shuffle sound events. Releasing the button queues deletion of the demo profile and a
 * switch to the startup scene. UpdateEncouragementData keeps the highest value seen per key in the
 * carrier and ignores tutorial dungeons.
 */
using UnityEngine;

public class UpsellScreenManager : MonoBehaviour
{
    public static EventManager eventManager;
    public static AnimationManager animationManager = null;
    public static SoundManager soundManager = null;
    public static InfoCarrier infoCarrier = null;

    void Awake()
    {
        // Destroy removes only the InfoCarrier component, not its GameObject. A new carrier object
        // is then created every time, with profile default and demo mode on.
        infoCarrier = (InfoCarrier)(GameObject.Find("InfoCarrier").GetComponent(typeof(InfoCarrier)));
        if (infoCarrier != null)
            Object.Destroy(infoCarrier);
        infoCarrier = (InfoCarrier)(new GameObject() { name = "InfoCarrier" }).AddComponent(typeof(InfoCarrier));
        infoCarrier.ProfileName = "default";
        infoCarrier.DemoMode = true;

        new GameObject() { name = "RenderManager" }.AddComponent(typeof(RenderManager));
        GameObject eventObject = new GameObject();
        eventObject.name = "EventManager";
        // Each manager gets its own named GameObject, and the component reference is kept in a
        // static field.
        eventManager = (EventManager)eventObject.AddComponent(typeof(EventManager));

        GameObject animationObject = new GameObject();
        animationObject.name = "AnimationManager";
        animationManager = (AnimationManager)animationObject.AddComponent(typeof(AnimationManager));
        GameObject soundObject = new GameObject();
        soundObject.name = "SoundManager";
        soundManager = (SoundManager)soundObject.AddComponent(typeof(SoundManager));
        AddUpsellHandlers();

        SpriteLoader spriteLoader = SpriteLoader.GetSpriteLoader();
        // The width is computed as 20 * (40 / 30), about 26.67, beside a height of 20.
        SpriteBase description = spriteLoader.CreateBorderedSprite("textures/UI/panels/ScoreAtlas", 
            new Vector4(639, 2, 816, 102), 20f * (40f / 30f), 20f, 0, 0, false);
        description.transform.localPosition = new Vector3(0f, 0f, 2f);

        SpriteBase thanks = spriteLoader.CreateBorderedSprite("textures/UI/panels/ScoreAtlas", 
            new Vector4(278, 282, 856, 856), 19.2666667f, 19.1333333f, 0, 0, false);
        thanks.transform.localPosition = new Vector3(4f, 0.7f, 1.9f);


        SpriteBase passSprite = spriteLoader.CreateSprite("textures/UI/panels/ScoreAtlas", new Vector4(107, 201, 547, 268), 14.6666667f, 2.2333333f);
        passSprite.transform.localPosition = new Vector3(21f, -0.14f, -2f);
        
        PaperTextButton newProfileButton = PaperTextButton.CreateNew(3.5f, 1f, "Play!", 1);
        newProfileButton.Visible = true;
        // The x position subtracts the button's width from 26.1666667, so if Width is 3.5 the
        // button sits at about 22.67.
        newProfileButton.transform.position = new Vector3(26.1666667f - newProfileButton.Width, .5f, -2.5f);

        // Both events are attached to the same MouseRelease: DeleteProfileEvent with demo is added
        // first, then SwitchSceneEvent with StartupScene.
        newProfileButton.AddEvent(InputEventType.MouseRelease, typeof(DeleteProfileEvent), new object[] { "demo" });
        newProfileButton.AddEvent(InputEventType.MouseRelease, typeof(SwitchSceneEvent), new object[] { "StartupScene" });

        // These queue the carrier's stored master and effects volumes; the music volume event is
        // queued only when a music manager exists.
        EventManager.AddEvent(new VolumeSetEvent(infoCarrier.VolumeMaster));
        EventManager.AddEvent(new EffectsVolumeSetEvent(infoCarrier.EffectsVolumeMaster));
        if (MusicManager.GetMusicManager() != null)
            EventManager.AddEvent(new MusicSetGlobalVolumeEvent(MusicManager.GetMusicManager().Volume));
        // Four paper-shuffle events are queued with the arguments 0, 0.3, 0.5 and 0.8.
        EventManager.AddEvent(new AudioPaperShuffleEvent(0f));
        EventManager.AddEvent(new AudioPaperShuffleEvent(0.3f));
        EventManager.AddEvent(new AudioPaperShuffleEvent(0.5f));
        EventManager.AddEvent(new AudioPaperShuffleEvent(0.8f));
    }

    /// <summary>
    /// Registers the handlers this scene uses before any of the events queued later in Awake.
    /// </summary>
    private void AddUpsellHandlers()
    {
        EventManager.AddHandler(new SaveLoadHandler());
        EventManager.AddHandler(new SystemHandler());
        EventManager.AddHandler(new MouseOverHandler());
        EventManager.AddHandler(new StatsHandler());
        EventManager.AddHandler(new AnimationHandler());
        EventManager.AddHandler(new SoundHandler());

        // Placed at the end of the queue, so it comes after any events already waiting.
        EventManager.AddEventAtEndOfQueue(new UIHideLoadingPanelEvent());
    }

    /// <summary>
    /// Stores _value under _key only when the key is new or the value is larger; with 5 stored, a
    /// value of 3 leaves 5 and a value of 8 stores 8.
    /// </summary>
    public void UpdateEncouragementData(string _key, int _value)
    {
        // Skipped when the carrier's dungeon is one of the five tutorial dungeon types; a null
        // dungeon passes this check.
        if (infoCarrier.Dungeon != typeof(TutorialDungeonLiveFire) &&
            infoCarrier.Dungeon != typeof(TutorialDungeon01) &&
            infoCarrier.Dungeon != typeof(TutorialDungeon02) &&
            infoCarrier.Dungeon != typeof(TutorialDungeon03) &&
            infoCarrier.Dungeon != typeof(TutorialDungeon04))
        {
            if (infoCarrier.EncouragementValues.ContainsKey(_key))
            {
                if (_value > infoCarrier.EncouragementValues[_key])
                {
                    infoCarrier.EncouragementValues[_key] = _value;
                }
            }
            else
            {
                infoCarrier.EncouragementValues.Add(_key, _value);
            }
        }
    }

    void Update()
    {
    }
}
