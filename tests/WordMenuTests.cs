/*
 * Opens the WordMenu scene for a book and module seeded in PlayerPrefs. It checks the word and
 * phrase lists, the word card with its part-of-speech tabs and sound clips, and tearing an entry
 * off by typing it. Labels and Sprite read the list buttons back. Torn entries persist as
 * slash-ended button names under one Rip key per list, read by Saved. Host.Start reloads the scene
 * on the same saved data to show what persists. Module9 covers short lists and words with several
 * parts of speech.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WordMenuTests
{
	const string View = "UI Root/Camera/Scroll View/";
	const string Input = "UI Root/Camera/InputPanel/BoardName";
	/// <summary>
	/// The button sprite of a torn-off entry; untouched entries use 單字表-01.
	/// </summary>
	const string Torn = "單字表-02";
	/// <summary>
	/// The card's tab buttons are children named 1, 2 and 3.
	/// </summary>
	const string Tabs = "UI Root/Camera/WordPanel/";

	static Game Open(Action saved = null)
	{
		return new Game("WordMenu", () =>
		{
			PlayerPrefs.SetString("ChoiceBook", "Book1");
			PlayerPrefs.SetString("ChoiceModule", "Module1");
			if (saved != null) saved();
		});
	}

	/// <summary>Test lists (tests/Resources): light (n., adj.) first, back (n., adv., adj.), park, kite last; the phrase "all right" as adj. then adv.</summary>
	static Game OpenModule9()
	{
		return Open(() => PlayerPrefs.SetString("ChoiceModule", "Module9"));
	}

	static string[] Labels(string list)
	{
		Transform parent = GameObject.Find("UI Root/Camera/Board/" + list).transform;
		// Each list child holds a Label, and children are read in hierarchy order.
		return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).Find("Label").GetComponent<UILabel>().text).ToArray();
	}

	/// <summary>
	/// The normal sprite tells a torn button from an untouched one.
	/// </summary>
	static string Sprite(string path) { return GameObject.Find(path).GetComponent<UIButton>().normalSprite; }

	/// <summary>
	/// The key joins book, module, Rip and Word or Choice, e.g. Book1Module1RipWord.
	/// </summary>
	static string Saved(string kind) { return PlayerPrefs.GetString("Book1Module1Rip" + kind); }

	[Fact]
	public void ListShowsOneButtonPerWordThenThePhrases()
	{
		Game game = Open();
		string[] words = Labels("Word");
		Assert.Equal(20, words.Length);
		Assert.Equal(new[] { "school", "teacher", "study", "class" }, words.Take(4));
		Assert.Equal("answer", words.Last());
		// The phrases form a separate Choice list.
		Assert.Equal(new[] { "good morning", "look at", "sit down", "stand up", "put up your hand", "be late for", "in class", "at school" }, Labels("Choice"));
		Assert.Equal("Module1", game.Text("UI Root/Camera/ModuleLabel"));
	}

	[Fact]
	public void StepPercentsRiseByTenEveryTwoWords()
	{
		Game game = Open();
		Transform list = GameObject.Find("UI Root/Camera/Board/Word").transform;
		string[] percents = Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).Find("PercentLabel").GetComponent<UILabel>().text).ToArray();
		// Two words per 10% step: i = 0 and 1 give 10%, i = 2 and 3 give 20%, and i = 19 gives
		// 100%.
		Assert.Equal(Enumerable.Range(0, 20).Select(i => (i / 2 + 1) * 10 + "%"), percents);
		// Phrases have no step.
		Assert.Equal("", game.Text("UI Root/Camera/Board/Choice/0/PercentLabel"));
		game.Do("tap study");
		// study is the third word, index 2, so its card shows 20%.
		Assert.Equal("20%", game.Text("UI Root/Camera/WordPanel/PercentLabel"));
	}

	[Fact]
	public void SavedMarksAreRestoredOnTheirButtons()
	{
		Game game = Open(() =>
		{
			// Buttons 2 and 20 are torn and button 0 is not.
			PlayerPrefs.SetString("Book1Module1RipWord", "2/20/");
			PlayerPrefs.SetString("Book1Module1RipChoice", "0/");
		});
		Assert.Equal(Torn, Sprite("UI Root/Camera/Board/Word/2"));
		Assert.Equal(Torn, Sprite("UI Root/Camera/Board/Word/20"));
		Assert.Equal("單字表-01", Sprite("UI Root/Camera/Board/Word/0"));
		Assert.Equal(Torn, Sprite("UI Root/Camera/Board/Choice/0"));
		Assert.Equal("單字表-01", Sprite("UI Root/Camera/Board/Choice/2"));
		game.Do("tap study");
		Assert.Null(GameObject.Find("UI Root/Camera/WordPanel/Mark"));
	}

	[Fact]
	public void CardShowsTheWordAndPlaysItsSounds()
	{
		Game game = Open();
		game.Do("tap school");
		Assert.Equal("school", game.Text(View + "WordName"));
		Assert.Equal("[skul]", game.Text(View + "WordName/KKPhonetic"));
		Assert.Equal("学校", game.Text(View + "WordName1CH"));
		Assert.Equal("I go to school at seven.\n\n我七点去上学。", game.Text(View + "WordName1CH/Example1Name"));
		Assert.Equal("Our school is big.\n\n我们的学校很大。", game.Text(View + "WordName1CH/Example1NameCH"));
		// school has one meaning, so there is no second meaning block and only one tab.
		Assert.Null(GameObject.Find(View + "WordName2CH"));
		Assert.Equal("未命名-1-04", GameObject.Find("UI Root/Camera/WordPanel/ReadLevel").GetComponent<UISprite>().spriteName);
		Assert.Equal("人物介面-38", GameObject.Find("UI Root/Camera/WordPanel/WordLevel").GetComponent<UISprite>().spriteName);
		Assert.Equal("n.", game.Text("UI Root/Camera/WordPanel/1/Label"));
		Assert.Null(GameObject.Find("UI Root/Camera/WordPanel/2"));
		game.Do(
			"tap " + View + "WordName/SoundButtonA",
			"tap " + View + "WordName/SoundButtonB",
			"tap " + View + "WordName1CH/Example1NameCH/6");
		// Sound buttons A and B play clips 1 and 2, and the example child named 6 plays clip 6.
		Assert.Contains("[sound] Book1Module1/school1\n[sound] Book1Module1/school2\n", game.Log);
		Assert.Contains("[sound] Book1Module1/school6\n", game.Log);
	}

	[Fact]
	public void EachTabShowsItsPartOfSpeechAndItsClips()
	{
		Game game = Open();
		game.Do("tap study");
		Assert.Equal("n.", game.Text("UI Root/Camera/WordPanel/1/Label"));
		Assert.Equal("v.", game.Text("UI Root/Camera/WordPanel/2/Label"));
		Assert.Equal("书房", game.Text(View + "WordName1CH"));
		// The n. entry of study has only one example.
		Assert.Null(GameObject.Find(View + "WordName1CH/Example1NameCH"));
		game.Do("tap " + View + "WordName1CH/Example1Name/3", "tap v.");
		Assert.Equal("学习；研究", game.Text(View + "WordName1CH"));
		Assert.Equal("He studies hard.\n\n他学习很努力。", game.Text(View + "WordName1CH/Example1NameCH"));
		game.Do("tap " + View + "WordName1CH/Example1NameCH/5", "tap n.");
		Assert.Equal("书房", game.Text(View + "WordName1CH"));
		game.Do("tap 返回", "tap school", "tap " + View + "WordName1CH/Example1Name/3");
		// Child 3 of an example plays a clip other than 3 on study's card but clip 3 on school's,
		// so the clip number is not the button name alone.
		Assert.Contains("[sound] Book1Module1/study17\n", game.Log);
		Assert.Contains("[sound] Book1Module1/study5\n", game.Log);
		Assert.Contains("[sound] Book1Module1/school3\n", game.Log);
	}

	[Fact]
	public void TypingTheWordTearsTheCardOffForGood()
	{
		Game game = Open();
		game.Do("tap school", "tap 撕下");
		Assert.Equal("学校", game.Text("UI Root/Camera/InputPanel/BoardNameCH/WordNameCHLabel"));
		// The typed text matches despite its capital letter.
		game.Do("type " + Input + " School", "tap 确定", "wait 1.5");
		// school is button 0 and is saved as its name plus a slash.
		Assert.Equal("0/", Saved("Word"));
		Assert.Contains("[sound] WordMenu/Drop", game.Log);
		// The 1.5 s wait lets the card drop and close.
		Assert.Null(GameObject.Find("UI Root/Camera/WordPanel"));
		Assert.Equal(Torn, Sprite("UI Root/Camera/Board/Word/0"));
		// Reloading on the same saved data still shows it torn.
		game.Host.Start("WordMenu");
		Assert.Equal(Torn, Sprite("UI Root/Camera/Board/Word/0"));
		Assert.Equal("", Saved("Choice"));
	}

	[Fact]
	public void AWrongWordShowsTheWarningAndSavesNothing()
	{
		Game game = Open();
		game.Do("tap teacher", "tap 撕下", "type " + Input + " teecher", "tap 确定");
		// The warning label shows, then the Wrong clip plays, then a vibrate, in that order.
		Assert.Equal("拼写错误", game.Text("UI Root/Camera/WrongPanel/Label"));
		Assert.Contains("[sound] WordMenu/Wrong\n[device] vibrate", game.Log);
		game.Do("wait 1.5");
		// The warning clears after 1.5 s while the input stays open for another try.
		Assert.Null(GameObject.Find("UI Root/Camera/WrongPanel"));
		Assert.NotNull(GameObject.Find(Input));
		Assert.Equal("", Saved("Word"));
		game.Do("tap 取消", "tap 返回");
		// Cancel and back leave teacher's button untorn.
		Assert.Equal("單字表-01", Sprite("UI Root/Camera/Board/Word/1"));
	}

	[Fact]
	public void APhraseIsCheckedAndSavedApart()
	{
		Game game = Open();
		// A prefix of the phrase is rejected.
		game.Do("tap look at", "tap 撕下", "type " + Input + " look", "tap 确定", "wait 1");
		Assert.Contains("[sound] WordMenu/Wrong", game.Log);
		Assert.Equal("", Saved("Choice"));
		// Retyped in the same open input, the full phrase is accepted.
		game.Do("type " + Input + " look at", "tap 确定", "wait 1.5");
		// look at is Choice button 1, so it is saved under Choice only.
		Assert.Equal("1/", Saved("Choice"));
		Assert.Equal("", Saved("Word"));
		Assert.Equal(Torn, Sprite("UI Root/Camera/Board/Choice/1"));
		// Word button 1 has the same name but stays untorn.
		Assert.Equal("單字表-01", Sprite("UI Root/Camera/Board/Word/1"));
	}

	[Fact]
	public void BackClosesTheCardThenLeavesForChoiceLevel()
	{
		Game game = Open();
		game.Do("tap good morning", "tap 返回");
		// The first back closes only the card.
		Assert.Null(GameObject.Find("UI Root/Camera/Scroll View"));
		Assert.NotNull(GameObject.Find("UI Root/Camera/Board/Choice/0"));
		Assert.False(game.Reached("ChoiceLevel"));
		game.Do("tap 返回");
		// With no card open, back leaves for ChoiceLevel.
		Assert.True(game.Reached("ChoiceLevel"));
	}

	[Fact]
	public void SpaceClearsTheModulesTornOffWords()
	{
		Game game = Open(() =>
		{
			PlayerPrefs.SetString("Book1Module1RipWord", "0/4/");
			PlayerPrefs.SetString("Book1Module1RipChoice", "3/");
		});
		// Space clears the module's torn words but keeps its torn phrases.
		game.Do("key space");
		Assert.Equal("", Saved("Word"));
		Assert.Equal("3/", Saved("Choice"));
		game.Host.Start("WordMenu");
		Assert.Equal("單字表-01", Sprite("UI Root/Camera/Board/Word/4"));
		Assert.Equal(Torn, Sprite("UI Root/Camera/Board/Choice/3"));
	}

	[Fact]
	public void ASinglePartOfSpeechTabDoesNothingAfterATwoPartCard()
	{
		Game game = Open();
		// After study's two-tab card, tab 1 on teacher's card still shows teacher's meaning.
		game.Do("tap study", "tap 返回", "tap teacher", "tap " + Tabs + "1");
		Assert.Equal("老师；教师", game.Text(View + "WordName1CH"));
		// Tab 1 on a phrase card after a two-tab card logs no exception.
		game.Do("tap 返回", "tap study", "tap 返回", "tap look at", "tap " + Tabs + "1");
		Assert.DoesNotContain("Exception", game.Log);
	}

	[Fact]
	public void TheFirstWordShowsAllItsPartsOfSpeech()
	{
		Game game = OpenModule9();
		game.Do("tap light");
		Assert.Equal("adj.", game.Text(Tabs + "1/Label"));
		// Tab 1 is adj., with sprite e_type03, and the card opens on that tab.
		Assert.Equal("e_type03", GameObject.Find(Tabs + "1").GetComponent<UISprite>().spriteName);
		Assert.Equal("n.", game.Text(Tabs + "2/Label"));
		Assert.Equal("明亮的", game.Text(View + "WordName1CH"));
		game.Do("tap n.");
		// Tapping n. swaps in that meaning.
		Assert.Equal("光", game.Text(View + "WordName1CH"));
	}

	[Fact]
	public void TheThirdTabIsHiddenOnTheLastWordAndOnPhrases()
	{
		Game game = OpenModule9();
		game.Do("tap back");
		// back gets a third tab.
		Assert.Equal("adj.", game.Text(Tabs + "3/Label"));
		game.Do("tap 返回", "tap kite");
		// kite, the last word, has no third tab even right after back's three.
		Assert.Null(GameObject.Find(Tabs + "3"));
		game.Do("tap 返回", "tap back", "tap 返回", "tap UI Root/Camera/Board/Choice/0");
		// The phrase card has none either, even after back.
		Assert.Null(GameObject.Find(Tabs + "3"));
	}

	[Fact]
	public void APhrasesTabsShowItsOwnEntries()
	{
		Game game = OpenModule9();
		game.Do("tap UI Root/Camera/Board/Choice/0", "tap adv.");
		// Each of the phrase's tabs shows its own meaning.
		Assert.Equal("顺利地", game.Text(View + "WordName1CH"));
		game.Do("tap adj.");
		Assert.Equal("好的；健康的", game.Text(View + "WordName1CH"));
	}
}
