/*
 * Drives each of the four game scenes on fresh saved data and checks scores, combo tiers, pass
 * tokens, best scores, unlocks and the pause clock. Open seeds PlayerPrefs as the level chooser
 * would before the scene loads, and Play then taps Start and waits out the countdown. Hit and Miss
 * each make one right or wrong move in whichever scene is loaded, reading the answer from that
 * scene's own objects. PassRound and Finish run a round to its end board. Results are read back
 * from labels, sprites and PlayerPrefs keys built from book, module, percent and mode.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamesTests
{
	/// <summary>
	/// Hierarchy paths; Top and End end in a slash so child names can be appended to them.
	/// </summary>
	const string Top = "UI Root/Camera/Top/", End = "UI Root/Camera/GameEndPanel/EndBoard/", Unlock = "UI Root/Camera/UnlockedPanel";
	/// <summary>
	/// One scene per game mode, indexed by the value stored as Gamemode: 0 HearingGame, 1
	/// SequenceGame, 2 MemeroyGame, 3 ChoiceGame.
	/// </summary>
	static readonly string[] ByMode = { "HearingGame", "SequenceGame", "MemeroyGame", "ChoiceGame" };

	/// <summary>The game scene as ChoicePercent leaves it: Book1, the module, the mode and the step chosen.</summary>
	static Game Open(int mode, int percent, Action saved = null, string module = "Module1")
	{
		// The lambda runs after the saved data is wiped but before the scene starts, so the scene
		// reads these keys as it loads.
		return new Game(ByMode[mode], () =>
		{
			PlayerPrefs.SetString("ChoiceBook", "Book1");
			PlayerPrefs.SetString("ChoiceModule", module);
			// Takes the seventh character as the module number: "Module1"[6] is '1', which gives
			// 1; only single-digit module names work here.
			PlayerPrefs.SetInt("ChoiceModuleNum", module[6] - '0');
			PlayerPrefs.SetInt("Gamemode", mode);
			PlayerPrefs.SetInt("ChoicePercent", percent);
			// A test's own keys are set last, so they can override the defaults above.
			if (saved != null) saved();
		});
	}

	/// <summary>Opened, started and through the countdown.</summary>
	static Game Play(int mode, int percent, Action saved = null, string module = "Module1")
	{
		Game game = Open(mode, percent, saved, module);
		// 3.7 s covers the countdown: the first test sees "2" at 1 s, "Ready" at 2.5 s and a
		// question at 3.7 s.
		game.Do("tap Start", "wait 3.7");
		return game;
	}

	static bool Shown(string path) { return GameObject.Find(path) != null; }

	static int Score(Game game) { return int.Parse(game.Text(Top + "ScoreSheet/ScoreLabel")); }

	/// <summary>
	/// Polls in 0.1 s steps up to 700 times, which is 70 s of game time and longer than a 60 s
	/// round. On timeout it returns quietly and leaves the failure to the next assertion.
	/// </summary>
	static void Until(Game game, Func<bool> done) { for (int i = 0; i < 700 && !done(); i++) game.Do("wait 0.1"); }

	/// <summary>
	/// Picks only letter tiles, by their parent's clone name, so other labels under Top are
	/// skipped.
	/// </summary>
	static UILabel[] Letters() { return GameObject.Find("UI Root/Camera/Top").GetComponentsInChildren<UILabel>().Where(l => l.transform.parent.name == "SequenceLetters(Clone)").ToArray(); }

	/// <summary>
	/// Valid only in the hearing and sequence scenes; in any other scene it reads the sequence
	/// instance.
	/// </summary>
	static string Word(Game game) { return game.Scene == "HearingGame" ? HearingWordInit.Instance.Word : SequenceWordInit.Instance.Word; }

	static string Typed(Game game) { return game.Text(Top + "TypeSheet/TypeLabel"); }

	/// <summary>The next letter, once all of the word's letters are out.</summary>
	static char NextLetter(Game game)
	{
		// Letters come out over time, so this waits until one tile is out for each letter still to
		// type. For "class" with "cl" typed, that is three tiles.
		Until(game, () => Letters().Length == Word(game).Length - Typed(game).Length);
		// The typed label holds the correct prefix, so its length indexes the next letter.
		return Word(game)[Typed(game).Length];
	}

	/// <summary>Memory's buttons of one side that can be tapped now.</summary>
	static GameObject[] Side(int odd)
	{
		// Even indices (odd 0) form one side and odd indices the other. A button counts only when
		// it is active in the hierarchy and has a click handler, so hidden or matched buttons are
		// skipped.
		return MemoryGame.Instance.Buttons.Where((b, i) => i % 2 == odd && b.activeInHierarchy && b.GetComponent<UIEventListener>()?.onClick != null).ToArray();
	}

	static string LabelOf(GameObject go) { return go.GetComponentInChildren<UILabel>().text; }

	/// <summary>One right move of a player who knows the answer (the phrase, the next letter, a pair); the points it scored.</summary>
	static int Hit(Game game)
	{
		// The score is read before and after the move, so the return is that move's points, combo
		// bonus included.
		int before = Score(game);
		if (game.Scene == "ChoiceGame") game.Do("tap " + GameObject.Find("UI Root").GetComponent<ChoiceGame>().answerIs);
		else if (game.Scene != "MemeroyGame") game.Do("tap " + NextLetter(game));
		else
		{
			// Buttons are hidden for a while after a round deals, so this waits until one on the
			// even side can be tapped.
			Until(game, () => Side(0).Length > 0);
			GameObject english = Side(0)[0];
			// A pair's two buttons share a GameObject name, so the odd-side partner is found by
			// name and both are tapped by their labels.
			game.Do("tap " + LabelOf(english), "tap " + LabelOf(Side(1).First(b => b.name == english.name)));
		}
		return Score(game) - before;
	}

	/// <summary>One wrong move: another phrase, a letter out of turn, or two buttons of different pairs.</summary>
	static void Miss(Game game)
	{
		if (game.Scene == "ChoiceGame")
		{
			string answer = GameObject.Find("UI Root").GetComponent<ChoiceGame>().answerIs;
			// Taps the first button whose label differs from the answer.
			game.Do("tap " + GameObject.Find("UI Root").GetComponent<ChoiceGame>().button.Select(LabelOf).First(t => t != answer));
		}
		else if (game.Scene != "MemeroyGame")
		{
			char next = NextLetter(game);
			// Finds a tile whose text differs from the needed letter. There is none when every
			// remaining tile is that letter, for example with one letter left.
			UILabel other = Letters().FirstOrDefault(l => l.text != next.ToString());
			if (other != null) game.Do("tap " + other.text);
			else
			{
				// With no wrong tile to tap, this types one correct letter and retries; that step
				// scores and may finish the word.
				Hit(game);
				Miss(game);
			}
		}
		else
		{
			Until(game, () => Side(0).Length > 0);
			// A wrong pair needs an odd-side button with another name, and with one pair left
			// there is none.
			GameObject english = Side(0)[0], chinese = Side(1).FirstOrDefault(b => b.name != english.name);
			if (chinese != null) game.Do("tap " + LabelOf(english), "tap " + LabelOf(chinese));
			else
			{
				// Completes the last pair so a new round of four deals, then retries; callers see
				// those extra points.
				Hit(game);
				Miss(game);
			}
		}
	}

	/// <summary>Right moves up to the pass mark, then the end of the 60 s and the end board's animations.</summary>
	static void PassRound(Game game)
	{
		while (Score(game) < 120) Hit(game);
		// Hits stop at 120 or just over, but the clock still runs to its end before the board
		// shows.
		Finish(game);
	}

	static void Finish(Game game)
	{
		// The Victory object shows for both outcomes; tests tell them apart by its sprite name,
		// victory or fall.
		Until(game, () => Shown(End + "Victory"));
		// Leaves 3 s for the board's animations before results are read.
		game.Do("wait 3");
		// Any exception the engine logged during the round fails the test here.
		Assert.DoesNotContain("Exception", game.Log);
	}

	/// <summary>Right letters to the end of the word.</summary>
	static void Spell(Game game)
	{
		// A do-while, so at least one letter is tapped. The typed label empties once the word is
		// done and the next word starts.
		do Hit(game);
		while (Typed(game) != string.Empty);
	}

	/// <summary>
	/// Tokens are a mode letter, the percent and "P/", appended one per pass, e.g. "M30P/C100P/".
	/// </summary>
	static string Pass(string module = "Module1") { return PlayerPrefs.GetString("Book1" + module + "Pass"); }

	[Fact]
	public void PhraseGameCountsDownAsksMeaningsAndPassesAt120()
	{
		// Opened but not played, so the countdown labels can be checked along the way.
		Game game = Open(3, 100);
		game.Do("tap Start", "wait 1");
		Assert.Equal("2", game.Text("UI Root/Camera/GameStart/BackGround/Number"));
		game.Do("wait 1.5");
		Assert.Equal("Ready", game.Text("UI Root/Camera/GameStart/BackGround/Number"));
		game.Do("wait 1.2");
		string answer = GameObject.Find("UI Root").GetComponent<ChoiceGame>().answerIs;
		ExamWord asked = GetExamData.Instance.GetExam("Book1Module1", GameMode.Choice).ExamData.First(w => w.English == answer);
		// The question shows only the first meaning, the text before the full-width semicolon.
		Assert.Equal(asked.Chinese1.Split('；')[0], game.Text(Top + "QuestionSheet/QuestionLabel"));
		string[] phrases = GameObject.Find("UI Root").GetComponent<ChoiceGame>().button.Select(LabelOf).ToArray();
		Assert.Equal(4, phrases.Distinct().Count());
		Assert.Contains(answer, phrases);
		// A first right phrase scores 4, the lowest tier.
		Assert.Equal(4, Hit(game));
		Miss(game);
		Assert.True(Shown("UI Root/Camera/WrongPanel"));
		// A miss hides the combo display.
		Assert.False(Shown(Top + "ComboSheet"));
		PassRound(game);
		Assert.Equal("victory", GameObject.Find(End + "Victory").GetComponent<UISprite>().spriteName);
		Assert.False(Shown(End + "NextButton"));
		Assert.Equal("C100P/", Pass());
		// The best-score key joins book, module, percent and mode: Book1Module1 + 100 + Choice.
		Assert.Equal(Score(game), PlayerPrefs.GetInt("Book1Module1100ChoiceBestScore"));
		Assert.Equal(game.Text(End + "ResultPointsLabel"), Score(game).ToString());
		// Passing at 100% leaves 10 stored here; the hearing test sees 1 after passing at 10%.
		Assert.Equal(10, PlayerPrefs.GetInt("Book1Module1ChoiceCurrentUnlockedPercent"));
	}

	[Fact]
	public void HearingGamePlaysTheWordAndSpellsItFromLetters()
	{
		Game game = Play(0, 10);
		string word = Word(game);
		// The word's clip with suffix 2 plays when the word comes up.
		Assert.Contains("[sound] Book1Module1/" + word + "2", game.Log);
		Miss(game);
		Assert.True(Shown("UI Root/Camera/WrongPanel"));
		// The tiles hold exactly the word's letters, in any order.
		Assert.Equal(word.OrderBy(c => c), Letters().SelectMany(l => l.text).OrderBy(c => c));
		// This scores only 1 because the miss before reset the combo.
		Assert.Equal(1, Hit(game));
		Assert.Equal(word.Substring(0, 1), Typed(game));
		Spell(game);
		// Finishing a word moves on to another word, whose clip plays too.
		Assert.NotEqual(word, Word(game));
		Assert.Contains("[sound] Book1Module1/" + Word(game) + "2", game.Log);
		PassRound(game);
		Assert.Equal("victory", GameObject.Find(End + "Victory").GetComponent<UISprite>().spriteName);
		// Next is offered below 100%.
		Assert.True(Shown(End + "NextButton"));
		Assert.Equal("H10P/", Pass());
		Assert.Equal(Score(game), PlayerPrefs.GetInt("Book1Module110HearingBestScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Book1Module1HearingCurrentUnlockedPercent"));
	}

	[Fact]
	public void SpellingGameShowsTheMeaningAndGoesOnToTheNextStep()
	{
		Game game = Play(1, 10);
		// At 10% the step holds the module's first two words, school and teacher.
		Assert.Equal(Word(game) == "school" ? "学校" : "老师", game.Text(Top + "QuestionSheet/QuestionLabel"));
		Miss(game);
		Assert.True(Shown("UI Root/Camera/WrongPanel"));
		PassRound(game);
		Assert.Contains("[sound] CommonSound/中翻英拼字完成", game.Log);
		Assert.Equal("S10P/", Pass());
		Assert.Equal(Score(game), PlayerPrefs.GetInt("Book1Module110SequenceBestScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Book1Module1SequenceCurrentUnlockedPercent"));
		// Next raises ChoicePercent by one step, from 10 to 20, and shows that step's intro.
		game.Do("tap Next");
		Assert.Equal(20, PlayerPrefs.GetInt("ChoicePercent"));
		Assert.Equal("20%", game.Text("UI Root/Camera/GameExplan/PercentLabel"));
	}

	[Fact]
	public void PairsGameShowsHidesAndMatchesFourPairsARound()
	{
		Game game = Play(2, 20);
		// Four pairs deal as eight visible buttons, which are hidden again within a second.
		Assert.Equal(8, MemoryGame.Instance.Buttons.Count(b => b.activeSelf));
		game.Do("wait 1");
		Assert.Equal(0, MemoryGame.Instance.Buttons.Count(b => b.activeSelf));
		Miss(game);
		Assert.True(Shown("UI Root/Camera/WrongPanel"));
		Assert.Equal(0, Score(game));
		Assert.Equal(3, Hit(game));
		// A matched pair's two buttons go away, leaving six.
		Assert.Equal(6, MemoryGame.Instance.Buttons.Count(b => b.activeSelf));
		for (int i = 0; i < 3; i++) Hit(game);
		// After the fourth pair the sound plays and a fresh round of eight deals.
		Assert.Contains("[sound] CommonSound/英翻中四組結束", game.Log);
		Assert.Equal(8, MemoryGame.Instance.Buttons.Count(b => b.activeSelf));
		PassRound(game);
		Assert.Equal("M20P/", Pass());
		Assert.Equal(Score(game), PlayerPrefs.GetInt("Book1Module120MemeroyBestScore"));
	}

	[Fact]
	public void PauseStopsTheClockRestartCountsAFinishedRoundMenuLeaves()
	{
		Game game = Play(2, 20);
		// The time line shrinks from 377.4 by 6.29 per second, and 377.4 / 6.29 = 60, so this
		// yields elapsed seconds of the round.
		Func<double> ticks = () => Math.Round((377.4f - GameObject.Find(Top + "TimeSheet/TimeLine").transform.localScale.x) / 6.29f);
		game.Do("tap Pause", "wait 5");
		// Five paused seconds leave the clock at zero.
		Assert.Equal(0, ticks());
		game.Do("tap Continue", "wait 2", "tap Pause", "tap Continue", "wait 10");
		// 2 + 10 running seconds; the instant pause and continue adds nothing.
		Assert.Equal(12, ticks());
		game.Do("tap Pause", "tap Restart");
		// Restarting from the pause menu does not count a play.
		Assert.Equal(0, PlayerPrefs.GetInt("MemeroyPlayCount"));
		Assert.True(Shown("UI Root/Camera/GameExplan"));
		game.Do("tap Start", "wait 3.7");
		// With no moves made, the round runs out below the pass mark.
		Finish(game);
		Assert.Equal("fall", GameObject.Find(End + "Victory").GetComponent<UISprite>().spriteName);
		Assert.False(Shown(End + "NextButton"));
		Assert.Equal(string.Empty, Pass());
		game.Do("tap Restart");
		// Restarting from the end board counts the finished round.
		Assert.Equal(1, PlayerPrefs.GetInt("MemeroyPlayCount"));
		game.Do("tap Pause", "tap Menu");
		Assert.True(game.Reached("ChoiceLevel"));
	}

	[Fact]
	public void PassingTheNewestModuleOpensTheNextOnlyForAPaidBook()
	{
		// A paid book with Module2 as the newest module and its pairs token already saved; passing
		// the phrase game at 100% adds the second token.
		Game game = Play(3, 100, () => { PlayerPrefs.SetInt("PayBook1", 1); PlayerPrefs.SetInt("Book1ModuleLOCKED", 2); PlayerPrefs.SetString("Book1Module2Pass", "M30P/"); }, "Module2");
		PassRound(game);
		Assert.True(Shown(Unlock));
		// The panel names the module just opened, and the saved newest module becomes 3.
		Assert.Equal("Module3", game.Text(Unlock + "/Unlocked/LevelLabel"));
		Assert.Equal(3, PlayerPrefs.GetInt("Book1ModuleLOCKED"));
		Assert.True(Shown(Unlock + "/BlackBack"));
		// A bare tap with no target dismisses the panel and its black backing.
		game.Do("tap");
		Assert.False(Shown(Unlock) || GameObject.Find("UI Root/Camera").GetComponent<UnlockedOver>()._BlackBack.activeSelf);

		// Unpaid, and Module2 is not the newest, so the token still appends but nothing unlocks.
		game = Play(3, 100, () => { PlayerPrefs.SetInt("Book1ModuleLOCKED", 1); PlayerPrefs.SetString("Book1Module2Pass", "M30P/"); }, "Module2");
		PassRound(game);
		Assert.Equal("M30P/C100P/", Pass("Module2"));
		Assert.False(Shown(Unlock));
		Assert.Equal(1, PlayerPrefs.GetInt("Book1ModuleLOCKED"));
	}

	[Fact]
	public void ComboTiersOfEachGame()
	{
		// Points per consecutive right move, by mode. The letter games give 1 for six hits, then 2
		// for six, then 3. Pairs and phrases start at 3 and 4 and rise by that amount every three
		// hits.
		int[][] tiers =
		{
			new[] { 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 3 },
			new[] { 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 3 },
			new[] { 3, 3, 3, 6, 6, 6, 9 },
			new[] { 4, 4, 4, 8, 8, 8, 12 },
		};
		for (int mode = 0; mode < 4; mode++)
		{
			Game game = Play(mode, 20);
			// Select is lazy; Assert.Equal enumerates it, which makes the hits in order before the
			// miss below.
			Assert.Equal(tiers[mode], tiers[mode].Select(t => Hit(game)));
			// A miss resets the combo, so the next hit scores the first tier again.
			Miss(game);
			Assert.Equal(tiers[mode][0], Hit(game));
		}
	}

	[Fact]
	public void AStepAsksItsNewestWordsFirst()
	{
		// 20 distinct words make steps of two: at 20% class and study (its second entry) are new.
		Game game = Play(0, 20);
		string first = Word(game);
		Spell(game);
		Assert.Equal(new[] { "class", "study" }, new[] { first, Word(game) }.OrderBy(w => w));
		Spell(game);
		// The third word may also come from the step below.
		Assert.Contains(Word(game), new[] { "school", "teacher", "study", "class" });

		game = Play(1, 20);
		string meaning = game.Text(Top + "QuestionSheet/QuestionLabel");
		Spell(game);
		Assert.Equal(new[] { "书房", "班级" }, new[] { meaning, game.Text(Top + "QuestionSheet/QuestionLabel") }.OrderBy(w => w));

		game = Play(2, 20);
		// The even-indexed labels are one side of each pair.
		string[] round = MemoryGame.Instance.ButtonsLabel.Where((l, i) => i % 2 == 0).Select(l => l.text).ToArray();
		Assert.Contains("class", round);
		Assert.Contains("study", round);
		Assert.Empty(round.Except(new[] { "school", "teacher", "study", "class" }));
	}

	[Fact]
	public void AModuleOfFewerThanTenWordsAsksItsLastWordAt100()
	{
		// The test module (tests/Resources): light, back, park, kite; a step of one word.
		for (int mode = 0; mode < 3; mode++)
		{
			// Module9 has fewer than ten words, so at 100% its step is its last word.
			Game game = Play(mode, 100, null, "Module9");
			Assert.DoesNotContain("Exception", game.Log);
			// In the pairs scene, kite may be any of the dealt labels.
			Assert.Contains("kite", mode == 2 ? MemoryGame.Instance.ButtonsLabel.Select(l => l.text).ToArray() : new[] { Word(game) });
		}
	}

	[Fact]
	public void PassTokenWrittenOnceAndNoNextStepAt100()
	{
		Game game = Play(0, 100, () => PlayerPrefs.SetString("Book1Module1Pass", "H100P/"));
		// At 100% the step holds the last two of the 20 words.
		Assert.Contains(Word(game), new[] { "answer", "listen" });
		PassRound(game);
		// Passing again leaves the saved token as it was, with no second copy appended.
		Assert.Equal("H100P/", Pass());
		Assert.False(Shown(End + "NextButton"));
	}

	[Fact]
	public void BestScoreKeptOnlyWhenHigher()
	{
		Game game = Play(1, 10, () => PlayerPrefs.SetInt("Book1Module110SequenceBestScore", 999));
		PassRound(game);
		// A lower score leaves the stored best untouched.
		Assert.Equal(999, PlayerPrefs.GetInt("Book1Module110SequenceBestScore"));
	}

	[Fact]
	public void NextStepUnlockedOnlyFromTheStepJustBelow()
	{
		Game game = Play(2, 20, () => PlayerPrefs.SetInt("Book1Module1MemeroyCurrentUnlockedPercent", 1));
		PassRound(game);
		// With step 1 unlocked, passing step 2 moves the unlock to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("Book1Module1MemeroyCurrentUnlockedPercent"));
		game = Play(2, 30, () => PlayerPrefs.SetInt("Book1Module1MemeroyCurrentUnlockedPercent", 1));
		PassRound(game);
		Assert.Equal("M30P/", Pass());
		// Passing 30% with only step 1 unlocked saves the token but leaves the unlock at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Book1Module1MemeroyCurrentUnlockedPercent"));
	}

	[Fact]
	public void UnlockNeedsBothTokensInTheNewestModule()
	{
		Action paid = () => { PlayerPrefs.SetInt("PayBook1", 1); PlayerPrefs.SetInt("Book1ModuleLOCKED", 2); };
		Game game = Play(3, 100, paid, "Module2");
		PassRound(game);
		// Without the pairs token, only the phrase token is saved and nothing opens.
		Assert.Equal("C100P/", Pass("Module2"));
		Assert.False(Shown(Unlock));
		game = Play(3, 100, () => { paid(); PlayerPrefs.SetInt("Book1ModuleLOCKED", 3); PlayerPrefs.SetString("Book1Module2Pass", "M30P/"); }, "Module2");
		PassRound(game);
		Assert.False(Shown(Unlock));
		// Module2 is not the newest here, so nothing opens and the stored module stays 3.
		Assert.Equal(3, PlayerPrefs.GetInt("Book1ModuleLOCKED"));
	}
}
