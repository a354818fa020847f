/*
 * Drives battles through typed commands: ToBattle builds the Play session and goes through the
 * menus into a level, and NextBattle steps until the game reports PreBattle and starts the fight.
 * The board is read by reflection on BoardManager's private TilesArray and ActiveTiles. Find and
 * Extend search the 5 by 5 grid for paths of adjacent tiles and check each against per-letter word
 * list files, which are cached in the static words dictionary. Type sends a path as key presses
 * and Tap clicks tiles by their clickable index. Every test calls ToBattle first, because it
 * creates play and subscribes the MonsterAttack counter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Battles on the word board, played through the Farmlands scene with typed commands.
public class BoardTests
{
	/// <summary>
	/// The session created by ToBattle; every helper that runs commands uses it, so none of them
	/// works before ToBattle.
	/// </summary>
	Play play;
	/// <summary>
	/// Counts MonsterAttack events raised after ToBattle subscribed, so attacks before that point
	/// are not counted.
	/// </summary>
	int iMonsterAttacks;
	/// <summary>
	/// Word lists keyed by upper-case first letter and length, e.g. "C_3"; static, so each file is
	/// read from disk once per process and then shared by all tests.
	/// </summary>
	static Dictionary<string, HashSet<string>> words = new Dictionary<string, HashSet<string>>();

	// New Game, the level, the first heroes, Start, Start, then on to the first battle; returns what was shown.
	string ToBattle(bool bPro, string sLevel = "The Farmlands", int iHeroes = 1)
	{
		play = new Play();
		play.Run("wait 0.1");
		if (bPro)
		{
			play.Run("click Options", "wait 0.1");
			// The Difficulty label is found among the controls last drawn; the click lands 40 px
			// right of screen centre and 52 px below that label, which is the setting the Pro
			// tests pass true for.
			GUIControl label = Engine.LastControls.Find(c => c.sText == "Difficulty");
			play.Run("clickat " + (Screen.width / 2 + 40) + " " + (label.rect.y + 52), "click Back", "wait 0.1");
		}
		play.NewRun(sLevel, iHeroes);
		play.Run("wait 0.4", "click Start");
		// Subscribed after the run has started, so only attacks from the following battles reach
		// iMonsterAttacks.
		EventHandler.MonsterAttack += delegate(string s, int i) { iMonsterAttacks++; };
		return NextBattle();
	}

	// Runs on to the next battle and fights it, clicking through the lessons; returns what was shown.
	string NextBattle()
	{
		// Waits up to 120 half-second steps for PreBattle; if the state never comes, the Start the
		// Fight assertion below fails.
		for (int i = 0; i < 120 && !GameManager.AreWeIn("PreBattle"); i++) play.Run("wait 0.5");
		// Lessons are clicked through first, so the screen captured after them is the one that
		// should hold Start the Fight.
		string sShown = Lessons() + Shown();
		Assert.Contains("Button \"Start the Fight\"", sShown);
		play.Run("click Start the Fight", "wait 0.1");
		// Lessons shown once the fight starts are appended, so callers can search the returned
		// text for lesson wording.
		return sShown + Lessons();
	}

	/// <summary>
	/// Clicks Next for as long as a Next button is shown and gathers what each page showed before
	/// its click; returns empty when no lesson is up.
	/// </summary>
	string Lessons()
	{
		string sShown = string.Empty;
		while (Shown().Contains("Button \"Next\""))
			sShown += play.Run("show", "click Next", "wait 0.1");
		return sShown;
	}

	string Shown() { return play.Run("show"); }

	/// <summary>
	/// Reads a private instance field, by name, from the BoardManager component on the scene object
	/// named BoardManager; a missing object or field ends in an exception rather than a default.
	/// </summary>
	static T Field<T>(string sName) { return (T)typeof(BoardManager).GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameObject.Find("BoardManager").GetComponent<BoardManager>()); }
	/// <summary>
	/// Indexed [x, y]; Extend treats it as 5 by 5.
	/// </summary>
	static BattleTileData[,] Tiles() { return Field<BattleTileData[,]>("TilesArray"); }
	/// <summary>
	/// The selected tiles in the order they were picked, so tests compare it with paths in order.
	/// </summary>
	static List<Vector2> Selected() { return Field<List<Vector2>>("ActiveTiles"); }
	static BattleTileData Tile(Vector2 v) { return Tiles()[(int)v.x, (int)v.y]; }
	static int MonsterHP() { return MonsterManager.GetCurrentMonster().iCurrentHP; }

	/// <summary>
	/// Exact match only, so Count("PMASkill") leaves out "PMASkill-Bonus" tiles.
	/// </summary>
	static int Count(string sType)
	{
		int i = 0;
		foreach (BattleTileData BTD in Tiles()) if (BTD.sSkillTile == sType) i++;
		return i;
	}

	/// <summary>
	/// Concatenates every tile letter in the array's enumeration order; used only to tell whether
	/// two boards are equal.
	/// </summary>
	static string Letters()
	{
		string s = string.Empty;
		foreach (BattleTileData BTD in Tiles()) s += BTD.sTileLetter;
		return s;
	}

	static bool IsWord(string w)
	{
		// '&' maps to the Q list, any other first letter to its upper case, then the length: "cat"
		// gives "C_3".
		string sList = (w[0] == '&' ? "Q" : w.Substring(0, 1).ToUpper()) + "_" + w.Length;
		// Split on '\n' only; the set is stored so a later call for the same list skips the file.
		if (!words.ContainsKey(sList)) words[sList] = new HashSet<string>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/WordList/WordList_" + sList + ".txt")).Split('\n'));
		return words[sList].Contains(w);
	}

	// A path the keyboard takes (the first free neighbour with each letter) spelling a word, or a non-word, of
	// iLength letters through a tile whose type starts with sType; null when there is none.
	static List<Vector2> Find(int iLength, bool bWord, string sType)
	{
		// Extend fills path in place and removes its own tiles again on failure, so a failed
		// search returns null, never a partial path.
		List<Vector2> path = new List<Vector2>();
		return Extend(path, iLength, bWord, sType) ? path : null;
	}

	/// <summary>
	/// Depth-first search; at full length the path passes only if at least one tile's type starts
	/// with sType and its word test equals bWord. An empty sType matches every tile, since every
	/// string starts with "".
	/// </summary>
	static bool Extend(List<Vector2> path, int iLength, bool bWord, string sType)
	{
		if (path.Count == iLength)
		{
			string w = string.Empty;
			bool bType = false;
			foreach (Vector2 v in path)
			{
				w += Tile(v).sTileLetter;
				bType |= Tile(v).sSkillTile.StartsWith(sType);
			}
			return bType && IsWord(w) == bWord;
		}
		// Letters already tried at this depth are skipped: the keyboard takes the first free
		// neighbour carrying a letter, so only that tile (first in x-then-y order) is a path the
		// keys would really follow.
		List<string> tried = new List<string>();
		for (int x = 0; x < 5; x++)
			for (int y = 0; y < 5; y++)
			{
				Vector2 v = new Vector2(x, y);
				// With an empty path a tile is its own last tile, so any of the 25 tiles can start
				// a path.
				Vector2 last = path.Count == 0 ? v : path[path.Count - 1];
				// Skips tiles already on the path and tiles more than one step away in x or in y;
				// diagonal steps count as adjacent.
				if (path.Contains(v) || Math.Abs(last.x - x) > 1 || Math.Abs(last.y - y) > 1 || tried.Contains(Tile(v).sTileLetter)) continue;
				tried.Add(Tile(v).sTileLetter);
				path.Add(v);
				if (Extend(path, iLength, bWord, sType)) return true;
				// Backtracks so the path is unchanged when this branch fails.
				path.RemoveAt(path.Count - 1);
			}
		return false;
	}

	// A word through a tile of that type, shuffling the board until there is one.
	List<Vector2> FindWord(int iMinLength, string sType)
	{
		// Each of up to 50 boards is searched for lengths iMinLength through 6, shortest first; a
		// LeftShift press reshuffles before the next try.
		for (int i = 0; i < 50; i++)
		{
			for (int n = iMinLength; n <= 6; n++)
			{
				List<Vector2> path = Find(n, true, sType);
				if (path != null) return path;
			}
			play.Run("key LeftShift", "wait 0.1");
		}
		throw new Exception("no word on the board");
	}

	/// <summary>
	/// At least three letters, through any tile whose type starts with "PM".
	/// </summary>
	List<Vector2> FindWord() { return FindWord(3, "PM"); }

	void Type(List<Vector2> path)
	{
		// '&' tiles are typed with the Q key, other letters with their upper-case key.
		foreach (Vector2 v in path) play.Run("key " + (Tile(v).sTileLetter == "&" ? "Q" : Tile(v).sTileLetter.ToUpper()));
	}

	/// <summary>
	/// The one-based index of the tile's object in Engine.Clickables(), with a leading space so
	/// numbers can be appended to "tap" and "drag".
	/// </summary>
	string TileNumber(Vector2 v) { return " " + (Engine.Clickables().IndexOf(Tile(v).Tile) + 1); }

	void Tap(params Vector2[] path)
	{
		foreach (Vector2 v in path) play.Run("tap" + TileNumber(v));
	}

	// Spells words until the monster falls; returns the lessons shown.
	string WinBattle()
	{
		string sLessons = string.Empty;
		// No round limit of its own; if no word turns up, FindWord throws after 50 shuffles and
		// ends the loop.
		while (GameManager.AreWeIn("Battle"))
		{
			Type(FindWord());
			play.Run("key Return", "wait 2");
			sLessons += Lessons();
		}
		return sLessons;
	}

	// Beats the two practice dummies that open a first Farmlands run and fights the next monster.
	string ToRealMonster()
	{
		// Each won battle needs Continue after a 3 s wait before NextBattle can reach the next
		// PreBattle.
		string sLessons = WinBattle();
		play.Run("wait 3", "click Continue");
		sLessons += NextBattle() + WinBattle();
		play.Run("wait 3", "click Continue");
		return sLessons + NextBattle();
	}

	// Pro: no words until the monster brings a hero down.
	void ToLastStand()
	{
		// Waits up to 120 steps of 5 s for LastStand, then 2 s more before clearing the lessons.
		for (int i = 0; i < 120 && !GameManager.AreWeIn("LastStand"); i++) play.Run("wait 5");
		play.Run("wait 2");
		Lessons();
	}

	[Fact]
	public void ValidWordMakesItsHeroAttack()
	{
		if (Play.Isolated(this)) return;
		Assert.Contains("Label \"Practice Dummy\"", ToBattle(false) + Shown());
		int iHP = MonsterHP(), iMana = PartyManager.GetPartyMemberData(0).iMana;
		// The first hero has as many PMASkill tiles on the board as it has mana.
		Assert.Equal(iMana, Count("PMASkill"));
		List<Vector2> path = FindWord();
		Type(path);
		// Typing only selects the path, in order; nothing is submitted until Return.
		Assert.Equal(path, Selected());
		string sOut = play.Run("key Return", "wait 0.1") + Lessons();
		// Zen: no new word until the monster has had its turn, one a word
		Type(FindWord());
		Assert.Empty(Selected());
		// The 3 s wait lets the cast and the monster's reply play out, and exactly one monster
		// attack has been counted by then.
		sOut += play.Run("wait 3");
		Assert.Contains(PartyManager.GetPartyMemberData(0).HeroName + " IS CASTING", sOut);
		Assert.True(MonsterHP() < iHP);
		Assert.Equal(1, iMonsterAttacks);
	}

	[Fact]
	public void InvalidWordIsRejected()
	{
		if (Play.Isolated(this)) return;
		ToBattle(false);
		List<AudioClip> sounds = new List<AudioClip>();
		EventHandler.PlaySound += delegate(AudioClip clip, float fV, float fP) { sounds.Add(clip); };
		int iHP = MonsterHP();
		string sLetters = Letters();
		// Empty sType accepts any tile, so this is any 3-tile non-word the keyboard could reach.
		Tap(Find(3, false, string.Empty).ToArray());
		Assert.Equal(3, Selected().Count);
		play.Run("click Submit", "wait 3");
		Assert.Empty(Selected());
		// A rejected word keeps the letters, the monster's HP and the attack count unchanged, and
		// the last sound played is the reject effect.
		Assert.Equal(sLetters, Letters());
		Assert.Equal(iHP, MonsterHP());
		Assert.Equal(0, iMonsterAttacks);
		Assert.Equal("SFXRejectWord", sounds[sounds.Count - 1].name);
	}

	[Fact]
	public void ProMonsterAttacksInRealTime()
	{
		if (Play.Isolated(this)) return;
		ToBattle(true);
		// In Pro the monster attacks within 5 s while no word has been sent.
		play.Run("wait 5");
		Assert.True(iMonsterAttacks > 0);
		Type(FindWord());
		play.Run("key Return", "wait 0.1");
		Lessons();
		List<Vector2> path = FindWord();
		Type(path);
		// Unlike the Zen check, a new word can be typed straight after submitting one.
		Assert.Equal(path, Selected());
	}

	[Fact]
	public void WonBattleCountsUpAndContinues()
	{
		if (Play.Isolated(this)) return;
		ToBattle(false);
		WinBattle();
		Assert.True(GameManager.AreWeIn("PostBattle"));
		string sShown = play.Run("wait 3", "show");
		Assert.Contains("Label \"Victory\"", sShown);
		string sLetters = Letters();
		play.Run("click Continue");
		Assert.True(GameManager.AreWeIn("Running"));
		NextBattle();
		// The next battle deals a different board, compared by letters.
		Assert.NotEqual(sLetters, Letters());
		Type(FindWord());
		Assert.Contains("IS CASTING", play.Run("key Return", "wait 2"));
	}

	[Fact]
	public void AnagramInTheLastStandHealsAndTheBattleGoesOn()
	{
		if (Play.Isolated(this)) return;
		// Raises the dungeon unlock so The Depths can be started with three heroes.
		SaveData.SetDungeonUnlock(6);
		ToBattle(true, "The Depths", 3);
		ToLastStand();
		string sLetters = Letters();
		Tap(new Vector2(0, 0));
		Assert.Empty(Selected());
		play.Run("click I'm Ready", "wait 0.1");
		object lastStand = GameObject.Find("LastStandManager").GetComponent<LastStandManager>();
		Func<string, object> field = s => typeof(LastStandManager).GetField(s, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lastStand);
		string sAnagram = (string)field("sTheAnagram");
		// A tile picked before a shuffle and one after: tapping the first sends both back to the row.
		play.Run("key " + char.ToUpper(sAnagram[0]), "key LeftShift", "key " + char.ToUpper(sAnagram[1]));
		// The list is read once and checked after the tap, so the assertion relies on the manager
		// emptying this same list.
		List<LastStandTileData> picked = (List<LastStandTileData>)field("SelectedTiles");
		play.Run("tap " + (Engine.Clickables().IndexOf(picked[0].Tile) + 1));
		Assert.Empty(picked);
		// After the tap all seven tiles are back in the row, none left missing.
		Assert.Equal(7, Array.FindAll((LastStandTileData[])field("TilesArray"), t => t.Tile != null).Length);
		foreach (char c in sAnagram)
			play.Run("key " + char.ToUpper(c));
		play.Run("click Submit", "wait 0.5");
		Assert.Contains("You found the anagram", Shown());
		play.Run("click Continue");
		for (int i = 0; i < 20 && !GameManager.AreWeIn("Battle"); i++) play.Run("wait 0.5");
		Assert.Equal(3, PartyManager.GetPartySize());
		// The party keeps all three heroes and the board comes back with the letters it had before
		// the Last Stand.
		Assert.Equal(sLetters, Letters());
		Type(FindWord());
		Assert.Contains("IS CASTING", play.Run("key Return", "wait 2"));
	}

	[Fact]
	public void LostLastStandEndsTheGameAndRestartReplaysTheLevel()
	{
		if (Play.Isolated(this)) return;
		ToBattle(true);
		ToRealMonster();
		ToLastStand();
		// 31 s without a word lets the Last Stand run out.
		play.Run("click I'm Ready", "wait 31");
		Assert.Contains("No word found", Shown());
		// the lost hero's skill tiles turn plain
		play.Run("click Continue", "wait 1");
		Assert.Equal(0, Count("PMASkill"));
		play.Run("wait 2");
		Lessons();
		// The one-hero party is lost, so after the lessons the state is GameOver.
		Assert.True(GameManager.AreWeIn("GameOver"));
		play.Run("click Restart", "wait 0.5");
		Assert.Equal("Farmlands", Application.loadedLevelName);
		// Restart reloads the Farmlands with one hero, whose skill tiles again match its mana once
		// the battle starts.
		Assert.Equal(1, PartyManager.GetPartySize());
		play.Run("click Start");
		NextBattle();
		Assert.Equal(PartyManager.GetPartyMemberData(0).iMana, Count("PMASkill"));
	}

	[Fact]
	public void BattleLessonsFollowTheFirstBattles()
	{
		if (Play.Isolated(this)) return;
		string sLessons = ToBattle(false);
		// Progress is 1 once the first battle has started and 3 after the two dummies and the real
		// monster's battle.
		Assert.Equal(1, SaveData.iBattleTutorialProgress);
		sLessons += ToRealMonster();
		foreach (string s in new string[] { "Greetings!", "Great!", "Yikes!" }) Assert.Contains("\"" + s + "\"", sLessons);
		Assert.Equal(3, SaveData.iBattleTutorialProgress);
	}

	[Fact]
	public void OnlyAdjacentTilesJoinTheWord()
	{
		if (Play.Isolated(this)) return;
		ToBattle(false);
		Tap(new Vector2(0, 0), new Vector2(1, 1), new Vector2(3, 3));
		// (3, 3) is not next to (1, 1), so tapping it starts a new word holding only itself.
		Assert.Equal(new List<Vector2> { new Vector2(3, 3) }, Selected());
		// The drag reaches (2, 3) two columns away from (0, 1), so only the first two tiles join.
		play.Run("drag" + TileNumber(new Vector2(0, 0)) + TileNumber(new Vector2(0, 1)) + TileNumber(new Vector2(2, 3)));
		Assert.Equal(new List<Vector2> { new Vector2(0, 0), new Vector2(0, 1) }, Selected());
	}

	[Fact]
	public void AWordHoldsAtMostSevenTiles()
	{
		if (Play.Isolated(this)) return;
		ToBattle(false);
		// x = i / 5 and y = i for i < 5, else 9 - i: (0,0)..(0,4), then (1,4), (1,3), (1,2); eight
		// adjacent taps, of which only seven are kept.
		for (int i = 0; i < 8; i++) Tap(new Vector2(i / 5, i < 5 ? i : 9 - i));
		Assert.Equal(7, Selected().Count);
	}

	[Fact]
	public void ASelectedTileCutsTheWordBack()
	{
		if (Play.Isolated(this)) return;
		ToBattle(false);
		// Tapping (0, 1) again cuts the word back to end at it, leaving (0,0) and (0,1).
		Tap(new Vector2(0, 0), new Vector2(0, 1), new Vector2(0, 2), new Vector2(0, 3), new Vector2(0, 1));
		Assert.Equal(new List<Vector2> { new Vector2(0, 0), new Vector2(0, 1) }, Selected());
		// dragging back onto the tile before the last takes the last one off
		play.Run("drag" + TileNumber(new Vector2(0, 2)) + TileNumber(new Vector2(0, 1)));
		Assert.Equal(new List<Vector2> { new Vector2(0, 0), new Vector2(0, 1) }, Selected());
	}

	[Fact]
	public void RefillDropsTheTilesAboveAndKeepsTheSkillTiles()
	{
		if (Play.Isolated(this)) return;
		SaveData.SetDungeonUnlock(6);
		ToBattle(false, "The Depths", 3);
		List<Vector2> path = FindWord();
		// Clone copies the array's entries, so before keeps the old arrangement when TilesArray is
		// rearranged.
		BattleTileData[,] before = (BattleTileData[,])Tiles().Clone();
		Type(path);
		play.Run("key Return", "wait 1");
		for (int x = 0; x < 5; x++)
		{
			List<GameObject> column = new List<GameObject>(), used = new List<GameObject>();
			// Expected column: unused tiles keep their order at the low y, used tiles move to the
			// end in their old order; with y = 1 used, the order is 0, 2, 3, 4, 1.
			for (int y = 0; y < 5; y++) (path.Contains(new Vector2(x, y)) ? used : column).Add(before[x, y].Tile);
			column.AddRange(used);
			for (int y = 0; y < 5; y++) Assert.Same(column[y], Tiles()[x, y].Tile);
		}
		// Builds "PMASkill", "PMBSkill" and "PMCSkill" for heroes 0 to 2; each count equals that
		// hero's mana.
		for (int i = 0; i < 3; i++) Assert.Equal(PartyManager.GetPartyMemberData(i).iMana, Count("PM" + "ABC"[i] + "Skill"));
	}

	[Fact]
	public void LongWordGivesABonusTileThatCountsTwice()
	{
		if (Play.Isolated(this)) return;
		ToBattle(false);
		Type(FindWord(5, "PM"));
		play.Run("key Return", "wait 2");
		Lessons();
		// A word of five or more letters leaves exactly one bonus tile while the plain count still
		// matches the mana.
		Assert.Equal(1, Count("PMASkill-Bonus"));
		Assert.Equal(PartyManager.GetPartyMemberData(0).iMana, Count("PMASkill"));
		List<Vector2> path = FindWord(3, "PMASkill-Bonus");
		int iCount = 0;
		// Plain tiles add 1, the bonus tile adds 2: one plain tile plus the bonus gives 3,
		// expected as "attacks 3 0 0".
		foreach (Vector2 v in path) iCount += Tile(v).sSkillTile == "PMASkill" ? 1 : Tile(v).sSkillTile == "PMASkill-Bonus" ? 2 : 0;
		Type(path);
		Assert.Contains("attacks " + iCount + " 0 0", play.Run("key Return"));
	}
}
