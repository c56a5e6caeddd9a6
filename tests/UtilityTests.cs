/*
 * These tests exercise stand-alone helpers one at a time with direct calls. Only the hex converter
 * and swipe tests load the startup scene, because their results arrive as events that a Recorder
 * collects after a frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The instance builder, queues, chooser, hex converter, flags, swipes and modes.
public class UtilityTests : GameTest
{
	[Fact]
	public void InstanceBuilderMakesEventsAndReturnsNullOnFailure()
	{
		SwitchSceneEvent built = (SwitchSceneEvent)InstanceBuilder.Build(typeof(SwitchSceneEvent), new object[] { "StartupScene" });
		Assert.Equal("StartupScene", built.sceneName);
		Assert.IsType<QuitGameEvent>(InstanceBuilder.Build<QuitGameEvent>());

		// A wrong argument type, missing arguments, a null type and a null argument each give null
		// instead of throwing.
		Assert.Null(InstanceBuilder.Build(typeof(SwitchSceneEvent), new object[] { 5 }));
		Assert.Null(InstanceBuilder.Build(typeof(SwitchSceneEvent)));
		Assert.Null(InstanceBuilder.Build(null, new object[] { }));
		Assert.Null(InstanceBuilder.Build(typeof(SwitchSceneEvent), new object[] { null }));
	}

	[Fact]
	public void PriorityQueuesPopInTheirOrder()
	{
		PriorityQueue<int> up = new PriorityQueue<int>();
		ReversePriorityQueue<int> down = new ReversePriorityQueue<int>();
		// Recorder(i) has priority i, and this queue with HandlerComparer pops the highest
		// priority first.
		ReverseComparerPriorityQueue<GameEventHandler> handlers = new ReverseComparerPriorityQueue<GameEventHandler>(new HandlerComparer());
		foreach (int i in new[] { 5, 1, 4, 2, 3 })
		{
			up.Push(i);
			down.Push(i);
			handlers.Push(new Recorder(i));
		}

		List<int> ups = new List<int>(), downs = new List<int>(), priorities = new List<int>();
		while (up.Count > 0)
		{
			ups.Add(up.Pop());
			downs.Add(down.Pop());
			priorities.Add(handlers.Pop().Priority);
		}
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, ups);
		Assert.Equal(new[] { 5, 4, 3, 2, 1 }, downs);
		Assert.Equal(new[] { 5, 4, 3, 2, 1 }, priorities);
	}

	[Fact]
	public void ProbabilityChooserFavoursTheFirstEntries()
	{
		// A fixed seed keeps the counts the same on every run.
		UnityEngine.Random.InitState(7);
		int[] counts = new int[4];
		// 16000 draws with odds of 7, 5, 3 and 1 in 16 give expected counts of 7000, 5000, 3000
		// and 1000; the ranges allow for spread around them.
		for (int i = 0; i < 16000; i++)
		{
			ProbabilityChooser chooser = new ProbabilityChooser(new object[] { 0, 1, 2, 3 }, true, RandomType.Standard);
			counts[(int)chooser.MakeChoice()]++;
		}
		// Odds of 7, 5, 3 and 1 in 16.
		Assert.InRange(counts[0], 6600, 7400);
		Assert.InRange(counts[1], 4600, 5400);
		Assert.InRange(counts[2], 2700, 3300);
		Assert.InRange(counts[3], 800, 1200);
	}

	[Fact]
	public void ChooserWithoutRepeatsUsesEachEntryOnceAndBuildsTypes()
	{
		// Types given as entries come back as built instances; without repeats, two draws use both
		// entries and a third gives null.
		ProbabilityChooser chooser = new ProbabilityChooser(new[] { typeof(QuitGameEvent), typeof(LogoutGameEvent) }, false, RandomType.Standard);
		object first = chooser.MakeChoice();
		object second = chooser.MakeChoice();

		Assert.NotEqual(first.GetType(), second.GetType());
		Assert.IsAssignableFrom<GameEvent>(first);
		Assert.Null(chooser.MakeChoice());
	}

	[Fact]
	public void HexConverterRoundTripsAndRejectsBadInput()
	{
		Load("StartupScene");
		Recorder recorder = Recorder.Add(typeof(SaveStatEvent));

		// Lowercase hex is accepted, while output is uppercase.
		Assert.Equal(new byte[] { 0x0A, 0xFF }, MyBitConverter.HexStringToBytes("0aFF"));
		Assert.Equal("0AFF", MyBitConverter.ByteArrayToHexString(new byte[] { 0x0A, 0xFF }));
		Assert.Throws<ArgumentNullException>(() => MyBitConverter.HexStringToBytes(null));
		// An odd-length string throws, but one with non-hex characters returns null and reports a
		// "Warning" SaveStatEvent that arrives after a frame.
		Assert.Throws<ArgumentOutOfRangeException>(() => MyBitConverter.HexStringToBytes("abc"));

		Assert.Null(MyBitConverter.HexStringToBytes("zz"));
		Engine.RunFrame();
		Assert.Equal("Warning", ((SaveStatEvent)Assert.Single(recorder.events)).statName);
	}

	[Fact]
	public void FlagsCombineCompareAndSwap()
	{
		// a holds flags 1 and 2, and b holds flag 2. CompareFlagsAnd is true when every flag of
		// the argument is set, and CompareFlagsOr is true when any is shared.
		FlagsBase a = new FlagsBase();
		FlagsBase b = new FlagsBase();
		a.SetFlag(1, true);
		a.SetFlag(2, true);
		b.SetFlag(2, true);
		FlagsBase copy = new FlagsBase(a);

		Assert.True(a.CompareFlagsAnd(b));
		Assert.False(b.CompareFlagsAnd(a));
		Assert.True(a.CompareFlagsOr(b));
		Assert.False(a.CompareFlagsOr(new FlagsBase()));
		Assert.False(a.CheckFlag(-1));

		// {1,2} AND {2} gives {2}, equal to b; removing b from a leaves {1}; b OR a gives {1,2}.
		copy.CombineFlagsAnd(b);
		Assert.True(copy.CompareFlags(b));
		a.RemoveFlags(b);
		Assert.True(a.CheckFlag(1) && !a.CheckFlag(2));
		b.CombineFlagsOr(a);
		Assert.True(b.CheckFlag(1) && b.CheckFlag(2));

		// Swapping 1 and 3 turns {1,2} into {2,3}; swapping 2 and 3 while both are set changes
		// nothing.
		b.SwapFlags(1, 3);
		Assert.False(b.CheckFlag(1));
		Assert.True(b.CheckFlag(3));
		b.SwapFlags(2, 3);
		Assert.True(b.CheckFlag(2) && b.CheckFlag(3));
		b.ClearFlags();
		Assert.False(b.CheckFlag(1));
	}

	[Fact]
	public void SwipeDetectorSendsQuickLongSwipesOnly()
	{
		Load("StartupScene");
		Recorder recorder = Recorder.Add(typeof(TouchSwipeEvent));
		SwipeDetector swipe = new SwipeDetector();

		// A swipe of 300 pixels over 10 frames is sent, a 50-pixel swipe is too short, and a
		// 300-pixel swipe over 90 frames is too slow, so only the first becomes an event.
		Swipe(swipe, new Vector3(300, 0, 0), 10);
		Swipe(swipe, new Vector3(50, 0, 0), 10);
		Swipe(swipe, new Vector3(0, -300, 0), 90);
		Engine.RunFrame();

		TouchSwipeEvent e = (TouchSwipeEvent)Assert.Single(recorder.events);
		Assert.Equal(1, e.direction.x, 3);
		Assert.Equal(300, e.distance, 3);
	}

	/// <summary>
	/// The helper presses at (100,100) and updates the detector, waits the given frames, then
	/// moves, releases and updates again.
	/// </summary>
	private static void Swipe(SwipeDetector _swipe, Vector3 _move, int _frames)
	{
		Input.mousePosition = new Vector3(100, 100, 0);
		Input.PressMouse(0);
		_swipe.Update();
		Engine.RunFrames(_frames);
		Input.mousePosition += _move;
		Input.ReleaseMouse(0);
		_swipe.Update();
		Engine.RunFrame();
	}

	[Fact]
	public void ControlModesStayOppositeAndTouchEventsAreKnown()
	{
		// Setting either control mode clears the other.
		Controls.MouseMode = true;
		Assert.False(Controls.TouchMode);
		Controls.TouchMode = true;
		Assert.False(Controls.MouseMode);

		Assert.True(InputEventType.TouchDoubleTap.IsTouchEvent());
		Assert.False(InputEventType.MouseRelease.IsTouchEvent());
	}
}
