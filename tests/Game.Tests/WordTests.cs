/*
 * Checks the word helpers: which words CheckWord accepts and the count it keeps, and the list
 * shapes that GetAnagram, GetChestWord and GetTrapWord return. It also checks that the tool scenes
 * write their output files. The draw test repeats 200 times, so that random draws of any shape are
 * likely to be met.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class WordTests
{
	[Fact]
	public void CheckWordTakesListedWordsOfThreeToSevenLetters()
	{
		if (Play.Isolated(this)) return;
		Assert.True(WordListManager.CheckWord("Apple"));
		// & counts as a letter, so "E&AL" and "&it" are accepted.
		Assert.True(WordListManager.CheckWord("E&AL"));
		Assert.True(WordListManager.CheckWord("&it"));
		Assert.False(WordListManager.CheckWord("xqzv"));
		// A listed word is still rejected at two letters or at eight.
		Assert.False(WordListManager.CheckWord("at"));
		Assert.False(WordListManager.CheckWord("abandons"));
		// After these calls, with three words accepted, the counter pair must be exactly 3 and
		// 100.
		Assert.Equal(new int[] { 3, 100 }, MiscValues.GetWordsCreated());
	}

	[Fact]
	public void DrawsHaveTheShapesTheirCallersIndex()
	{
		if (Play.Isolated(this)) return;
		for (int i = 0; i < 200; i++)
		{
			List<string> anagram = WordListManager.GetAnagram();
			Assert.Equal(9, anagram.Count);
			// Sorting both sets of characters shows that the first seven entries rearrange the
			// lower-cased word at index 7.
			char[] shuffled = string.Concat(anagram.GetRange(0, 7)).ToCharArray(), word = anagram[7].ToLower().ToCharArray();
			Array.Sort(shuffled);
			Array.Sort(word);
			Assert.Equal(new string(word), new string(shuffled));
			Assert.True(WordListManager.CheckWord(anagram[7]));
			Assert.InRange(anagram[8].Length, 20, 200);

			List<string> chest = WordListManager.GetChestWord();
			Assert.Equal(6, chest.Count);
			// The first five entries must join into a listed word made only of lower-case letters.
			Assert.True(WordListManager.CheckWord(string.Concat(chest.GetRange(0, 5))));
			Assert.Matches("^[a-z]{5}$", string.Concat(chest.GetRange(0, 5)));

			// The trap word is four characters, each an upper-case letter or &.
			Assert.Matches("^[A-Z&]{4}$", string.Concat(WordListManager.GetTrapWord()));
		}
	}

	[Fact]
	public void ToolsWriteTheirFilesFromTheShippedInputs()
	{
		if (Play.Isolated(this)) return;
		new Play("WordChecker");
		// The checker must leave its output file empty apart from whitespace.
		Assert.Equal("", File.ReadAllText("c:\\Welvera's Stuff\\WordList.txt").Trim());

		new Play("WordListSplitter");
		for (int n = 3; n <= 7; n++)
			Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "WordList", "WordList_Z_" + n + ".txt")), File.ReadAllText("c:\\Welvera's Stuff\\WordList_Z_" + n + ".txt").Trim());

		// The one-second wait lets the creator run before its file is read.
		new Play("DefinitionFileCreator").Run("wait 1");
		Assert.Contains("Zealous@a. ", File.ReadAllText("c:\\Welvera's Stuff\\WordList.txt"));
	}
}
