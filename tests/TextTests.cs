using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

// The text table, names, measuring and wrapping, colour codes and hidden strings.
public class TextTests : GameTest
{
	private static TextManager Text
	{
		get { return TextManager.getTextManager(); }
	}

	private class TestRace : PlayerRace
	{
		public TestRace(string _key) { nameListKey = _key; }
	}

	[Fact]
	public void TextTableGivesTheKeysTextAndEmptyForUnknownKeys()
	{
		Assert.Equal("Volume: {0}%", Text.GetText("System_Volume"));
		Assert.Equal("OK", TextManager.Text("System_Button_OK"));
		Assert.Equal(string.Empty, Text.GetText("No_Such_Key"));
	}

	[Fact]
	public void ShopAndCharacterNamesComeFromTheirLists()
	{
		string[] first = { "Olde", "Grand", "Humble", "Lucky", "Dusty", "Golden" };
		string shop = Text.GetShopName();
		Assert.Contains(shop.Split(' ')[0], first);
		string potionShop = Text.GetPotionShopName();
		Assert.Contains(potionShop.Substring(potionShop.IndexOf(' ') + 1), new[] { "Apothecary", "Brewery", "Tonics", "Elixirs", "Remedies" });

		string name = Text.GetCharacterName(new ClassWizard(), new TestRace("shopNameList1"), true);
		string[] parts = name.Split(' ');
		Assert.Contains(parts[0], new[] { "Sigrid", "Delphine", "Una", "Runa" });
		Assert.Contains(parts[1], first);
		Assert.Contains(Text.GetCharacterName(new ClassWizard(), new PlayerRace(), true).Split(' ')[1], new[] { "Ashford", "Blackwood", "Hale", "Marsh", "Thorne", "Wick" });

		// A list that does not exist gives an empty name; the Gorgon has no female list and uses its male one.
		Assert.Contains(Text.GetCharacterName(new ClassGorgon(), new TestRace("none"), true), new[] { "Ivo ", "Viktor ", "Norbert ", "Ulric " });
	}

	[Fact]
	public void WidthSkipsColourCodesAndWrappingKeepsLinesInside()
	{
		Font font = Text.GetFont("fonts/Arial 20");
		float a = Text.StringWidth("a", font);
		Assert.True(a > 0);
		Assert.Equal(2 * a, Text.StringWidth("a!#g#!b", font), 3);

		List<string> lines = Text.GetWrappedStrings("one two three four", 9.5f * a, font);
		Assert.Equal(new[] { "one two", "three", "four" }, lines);
		Assert.Equal(new[] { "ab", "cd" }, Text.GetWrappedStrings("ab\ncd", 10 * a, font));
		Assert.Equal(new[] { " " }, Text.GetWrappedStrings(string.Empty, 10, font));
		// A word wider than a line is split; a first word that fills the line leaves an empty line.
		Assert.Equal(new[] { "", "abcd", "ef x" }, Text.GetWrappedStrings("abcdef x", 4.5f * a, font));
		// Narrower than any letter, each piece keeps one letter.
		List<string> narrow = null;
		Thread wrap = new Thread(() => narrow = Text.GetWrappedStrings("ab c", -1, font)) { IsBackground = true };
		wrap.Start();
		Assert.True(wrap.Join(5000));
		Assert.Equal(new[] { "", "a", "b", "c" }, narrow);
	}

	[Fact]
	public void ColourCodesAndHiddenStrings()
	{
		Assert.Equal(Color.red, Text.ParseColor("a"));
		Assert.Equal(new Color(0.24f, 0.12f, 0f, 0.5f), Text.ParseColor("0.24,0.12,0,0.5"));
		Assert.Equal(new Color(1f, 0.5f, 0f), Text.ParseColor("1,0.5,0"));
		Assert.Equal("??? ??\n?", TextManager.ConvertToHiddenString("abc de\nf"));

		TextMeshBase mesh = TextMeshBase.CreateNew("fonts/Arial 20");
		mesh.Text = "!#g#!New!";
		Assert.Equal("New!", mesh.TextMesh.text);
		Assert.Equal(Color.green, mesh.TextMesh.color);
	}
}
