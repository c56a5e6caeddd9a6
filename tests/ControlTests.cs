/*
 * Tests of interface controls: the effect button, the enemy drawer toggle button, the ghost
 * button, the codex badge and the toast manager. Each test except the badge test starts its own
 * fighter game. Mouse input comes from Unity mouse messages sent with Engine.SendMessage or from
 * Scenes.Click. A private marker event wired to MouseRelease, together with a Recorder, counts the
 * presses that get through. Children looks only at direct children, in transform order, and the
 * index-based checks rely on that order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The interface controls in a started gameplay scene: effect button, enemy drawer toggle
// button, ghost button, the codex "New!" badge and the toast manager.
public class ControlTests : GameTest
{
	/// <summary>
	/// Empty marker event, used only to count presses that reach the Recorder.
	/// </summary>
	private class PressedEvent : GameEvent
	{
	}

	/// <summary>
	/// Direct children only; components deeper in the tree are not returned.
	/// </summary>
	private static List<T> Children<T>(Component _parent) where T : Component
	{
		return _parent.transform.Cast<Transform>().Select(t => t.GetComponent<T>()).Where(c => c != null).ToList();
	}

	#region Effect button
	[Fact]
	public void EffectButtonShowsTheEffectsBorderIconTooltipAndCornerText()
	{
		PlayerObject player = GameplayTests.Play(typeof(ClassFighter));
		MagicResistBoonEffect boon = new MagicResistBoonEffect(player.Effects, -15);

		EffectButton button = EffectButton.CreateNew(boon);
		Engine.RunFrame();

		// The border is the one child sprite at z -0.002.
		SpriteBase border = Children<SpriteBase>(button).Single(s => s.LocalPosition.z == -0.002f);
		// The expected number is 47104 ORed with the quest band flag.
		Assert.Equal(47104 | Item.AffixSetBand.QUEST, border.spriteNumber);
		Assert.True(border.Visible);
		Assert.Equal(boon.SpriteNum, button.IconSprite.spriteNumber);
		Assert.Equal(boon.Description, button.ToolTip);
		List<TextMeshBase> corner = Children<TextMeshBase>(button.IconSprite);
		Assert.All(corner, t => Assert.Equal("-15", t.Text));
		Assert.All(corner, t => Assert.True(t.Visible));
		// One white label over two black copies, all showing the same value.
		Assert.Equal(new[] { Color.white, Color.black, Color.black }, corner.Select(t => t.DefaultColor));
		// Right-aligned: the label's left x is 2/3 minus its width minus 1/30, so a width of 0.2
		// would put it at about 0.433.
		Assert.Equal(2.0f / 3 - corner[0].Width - 1.0f / 30, corner[0].LocalPosition.x, 4);

		button.SetEffect(new LearningEffect(player.Effects));
		// With this effect set, the border and the corner labels are hidden.
		Assert.False(border.Visible);
		Assert.All(corner, t => Assert.False(t.Visible));
	}
	#endregion

	#region Enemy drawer toggle button
	/// <summary>
	/// Keeps the state sprites in the order they were added, leaving out the overlay icon.
	/// </summary>
	private static List<SpriteBase> StateSprites(EnemyDrawerToggleButton _drawer)
	{
		return Children<SpriteBase>(_drawer).Where(s => s != _drawer.OverlayIcon).ToList();
	}

	/// <summary>
	/// Single throws unless exactly one state sprite is visible, so every check through Shown also
	/// proves that only one look is showing.
	/// </summary>
	private static SpriteBase Shown(EnemyDrawerToggleButton _drawer)
	{
		return StateSprites(_drawer).Single(s => s.Visible);
	}

	[Fact]
	public void DrawerButtonShowsItsIconAndCharges()
	{
		GameplayTests.Play(typeof(ClassFighter));
		EnemyDrawerToggleButton drawer = EnemyDrawerToggleButton.CreateNew(0);
		drawer.OverlayIcon = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(6144);
		drawer.Charges = 3;
		Engine.RunFrame();

		Assert.Equal(79872, Shown(drawer).spriteNumber);
		// The charge count is a text child of the overlay icon.
		Assert.Equal("3", Children<TextMeshBase>(drawer.OverlayIcon).Single().TextMesh.text);
		drawer.Charges = 0;
		Engine.RunFrame();
		// At zero charges the text child is removed rather than showing "0".
		Assert.Empty(Children<TextMeshBase>(drawer.OverlayIcon));
	}

	[Fact]
	public void DrawerVariantPicksItsSprites()
	{
		GameplayTests.Play(typeof(ClassFighter));
		EnemyDrawerToggleButton drawer = EnemyDrawerToggleButton.CreateNew(2);

		// Clicked, mouse-over, normal, toggle, mouse-over toggle and disabled, in the order added.
		Assert.Equal(new[] { 79877, 79880, 79874, 79877, 79880, 79883 }, StateSprites(drawer).Select(s => s.spriteNumber));
		// The toggle sprite and the disabled sprite each carry a single panel child from this
		// texture.
		Assert.Equal("textures/UI/panels/EnemySelectedPanel", Children<SpriteBase>(StateSprites(drawer)[3]).Single().texturePath);
		Assert.Equal("textures/UI/panels/EnemySelectedPanel", Children<SpriteBase>(StateSprites(drawer)[5]).Single().texturePath);

		HashSet<int> variants = new HashSet<int>();
		for (int i = 0; i < 30; i++)
		{
			// The normal sprite, at index 2, is the base number plus the variant, so subtracting
			// the base gives 0, 1 or 2.
			variants.Add(StateSprites(EnemyDrawerToggleButton.CreateNew())[2].spriteNumber - 79872);
		}
		// If an argumentless CreateNew picked uniformly, the chance that 30 builds miss some
		// variant would be about 3 × (2/3)^30, roughly 0.00002.
		Assert.Equal(new[] { 0, 1, 2 }, variants.OrderBy(v => v));
	}

	[Fact]
	public void DrawerDropsInputWhileNotClickableOrMovedOutAndSwitchesItsLooks()
	{
		GameplayTests.Play(typeof(ClassFighter));
		EnemyDrawerToggleButton drawer = EnemyDrawerToggleButton.CreateNew(1);
		drawer.OverlayIcon = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber(6144);
		drawer.AddEvent(InputEventType.MouseRelease, typeof(PressedEvent), new object[0]);
		Recorder pressed = Recorder.Add(typeof(PressedEvent));
		Engine.RunFrame();

		drawer.Clickable = false;
		Scenes.Click(drawer.name);
		// A button that is not clickable drops the click, so nothing is recorded.
		Assert.Empty(pressed.events);

		drawer.Clickable = true;
		Engine.SendMessage(drawer.gameObject, "OnMouseDown");
		Engine.SendMessage(drawer.gameObject, "OnMouseExit");
		Engine.SendMessage(drawer.gameObject, "OnMouseUp");
		Engine.RunFrame();
		// A press that leaves the button before release is not counted.
		Assert.Empty(pressed.events);
		// 79873 is variant 1's normal sprite, following the base plus variant pattern shown in the
		// variant test.
		Assert.Equal(79873, Shown(drawer).spriteNumber);

		// A counted click toggles the button on; away from the pointer it rests on its bordered
		// toggle sprite.
		Scenes.Click(drawer.name);
		Engine.SendMessage(drawer.gameObject, "OnMouseExit");
		Assert.Single(pressed.events);
		// 79876 is variant 1's toggle sprite, one below variant 2's 79877, and it carries its
		// panel child.
		Assert.Equal(79876, Shown(drawer).spriteNumber);
		Assert.Equal(1, Shown(drawer).transform.childCount);

		drawer.ButtonEnabled = false;
		// Disabled, the button shows its disabled sprite and dims the overlay to 0.3 grey.
		Assert.Equal(79882, Shown(drawer).spriteNumber);
		Assert.Equal(new Color(0.3f, 0.3f, 0.3f), drawer.OverlayIcon.renderer.material.color);
		Scenes.Click(drawer.name);
		// The click while disabled is dropped, so the count stays at one.
		Assert.Single(pressed.events);

		drawer.ButtonEnabled = true;
		Assert.Equal(79876, Shown(drawer).spriteNumber);
		Assert.Equal(Color.white, drawer.OverlayIcon.renderer.material.color);

		// Shown as unusable, the button rests on its not-usable sprite once toggled off.
		drawer.ShowAsUnusable();
		Scenes.Click(drawer.name);
		Engine.SendMessage(drawer.gameObject, "OnMouseExit");
		// The click is counted even though the button is shown as unusable.
		Assert.Equal(2, pressed.events.Count);
		Assert.Equal(79882, Shown(drawer).spriteNumber);
	}
	#endregion

	#region Ghost button
	[Fact]
	public void GhostButtonOnlyShowsAndHidesTooltips()
	{
		GameplayTests.Play(typeof(ClassFighter));
		GhostButton ghost = GhostButton.CreateNew(2, 1);
		ghost.ToolTip = "A quiet corner";
		ghost.transform.position = new Vector3(3, 4, 0);
		ghost.AddEvent(InputEventType.MouseRelease, typeof(PressedEvent), new object[0]);
		Recorder pressed = Recorder.Add(typeof(PressedEvent));
		// The sizes given to CreateNew become the collider mesh's bounds and the button's Width.
		Assert.Equal(new Vector3(2, 1, 0), ghost.GetComponent<MeshCollider>().sharedMesh.bounds.size);
		Assert.Equal(2, ghost.Width);

		Engine.SendMessage(ghost.gameObject, "OnMouseEnter");
		Engine.RunFrame();
		TextMeshBase tooltip = GameObject.Find("Tooltip").GetComponent<TextMeshBase>();
		Assert.Equal("A quiet corner", tooltip.Text);
		Assert.True(tooltip.Visible);
		// The test expects the tooltip one unit above the ghost and one unit nearer the camera in
		// z.
		Assert.Equal(new Vector3(3, 5, -1), tooltip.transform.position);

		Scenes.Click("GhostButton");
		// Although a MouseRelease event is wired, a click on the ghost raises nothing.
		Assert.Empty(pressed.events);

		EventManager.AddSimulatedEvent(new HideMouseOverButtonEvent());
		Engine.SendMessage(ghost.gameObject, "OnMouseExit");
		Engine.RunFrame();
		Assert.False(tooltip.Visible);
		// The exit consumes the queued simulated hide event, leaving the list empty.
		Assert.Empty(EventManager.SimulatedEvents);

		// A window tooltip is shown in place of the text.
		InfoPanelBase window = new GameObject("Window").AddComponent<InfoPanelBase>();
		window.Visible = false;
		ghost.WindowToolip = window;
		Engine.SendMessage(ghost.gameObject, "OnMouseEnter");
		Engine.RunFrame();
		Assert.True(window.Visible);
		Assert.False(tooltip.Visible);
		Engine.SendMessage(ghost.gameObject, "OnMouseExit");
		Engine.RunFrame();
		Assert.False(window.Visible);
	}
	#endregion

	#region Codex badge
	[Fact]
	public void NewBadgeIsARedLabelOverEightOutlineCopies()
	{
		DDGameObject badge = CodexBasePanel.GetNewSymbol();

		List<TextMeshBase> labels = Children<TextMeshBase>(badge);
		// One front label plus eight copies, all reading "New!".
		Assert.Equal(9, labels.Count);
		Assert.All(labels, l => Assert.Equal("New!", l.TextMesh.text));
		Assert.Equal(Color.red, labels[0].TextMesh.color);
		Assert.Equal(-0.1f, labels[0].LocalPosition.z);
		// The copies sit at z -0.05 behind the red front label at -0.1, at eight distinct offsets
		// that leave out the centre.
		Assert.Equal(8, labels.Skip(1).Select(l => l.LocalPosition).Where(p => p.z == -0.05f && p != new Vector3(0, 0, -0.05f)).Distinct().Count());
		Assert.Equal(labels[0].Width, badge.Width);
		// The badge takes its size from the front label.
		Assert.Equal(labels[0].Height, badge.Height);
	}
	#endregion

	#region Toasts
	private static ToastManager Toasts
	{
		// Looked up by name on each read, so it returns the manager in whatever scene is current.
		get { return GameObject.Find("ToastManager").GetComponent<ToastManager>(); }
	}

	/// <summary>
	/// Frames enough for a toast to travel from where waiting toasts are parked to the screen.
	/// </summary>
	private static void LetToastsArrive()
	{
		// Seventy frames is the span these tests wait for a toast to reach its place.
		Engine.RunFrames(70);
	}

	[Fact]
	public void ToastComesInUnderAFadeCoverAndAKeyDismissesIt()
	{
		GameplayTests.Play(typeof(ClassFighter));
		Recorder ended = Recorder.Add(typeof(UIAnimationEndedEvent));
		ToastPanelBase toast = ToastPanelBase.CreateNew(Toasts, "Well met", 0);
		Engine.RunFrame();
		Assert.True(Toasts.ShowingToasts);
		Assert.Equal("PaperShuffle", SoundManager.GetSoundManager().LastSound);
		// Creating the toast plays its sound and puts a fog cover at (-6, 0, -9).
		Assert.Equal(new Vector3(-6, 0, -9), GameObject.Find("textures/Fog").transform.position);

		LetToastsArrive();
		// Once it arrives, the toast's top edge sits at y 10: its centre is 10 minus half its
		// height.
		Assert.Equal(10 - toast.Height / 2, toast.transform.position.y, 4);

		Scenes.PressKey();
		Assert.False(Toasts.ShowingToasts);
		Assert.True(toast == null);
		// A key press removes the toast, the fog and the showing flag at once.
		Assert.Null(GameObject.Find("textures/Fog"));
		Engine.RunFrame();
		// The ended event only arrives in the following frame.
		Assert.Single(ended.events);
	}

	[Fact]
	public void ToastsGoByBiasThenArrivalAndAKeyActsOnlyOnAnArrivedFrontToast()
	{
		GameplayTests.Play(typeof(ClassFighter));
		ToastPanelBase first = ToastPanelBase.CreateNew(Toasts, "first", 10);
		ToastPanelBase urgent = ToastPanelBase.CreateNew(Toasts, "urgent", 0);
		ToastPanelBase second = ToastPanelBase.CreateNew(Toasts, "second", 10);
		// The toast with bias 0 goes first and is given a positive target, while both bias-10
		// toasts wait at -20.
		Assert.True(urgent.TargetYPos > 0);
		Assert.Equal(-20, first.TargetYPos);
		Assert.Equal(-20, second.TargetYPos);

		// Still on its way in, the front toast ignores the key.
		Engine.RunFrame();
		Scenes.PressKey();
		// A single frame is not enough for the toast to arrive, so the key does nothing.
		Assert.True(urgent != null);

		// Lower bias goes first, and among equal biases the earlier toast goes first.
		ToastPanelBase[] order = { urgent, first, second };
		for (int i = 0; i < order.Length; i++)
		{
			LetToastsArrive();
			Assert.True(order[i].TargetYPos > 0);
			Scenes.PressKey();
			// Each key press destroys only the front toast once it has arrived, and the next one
			// is then given a positive target.
			Assert.True(order[i] == null);
		}
		Assert.False(Toasts.ShowingToasts);
	}
	#endregion
}
