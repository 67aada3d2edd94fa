/*
 * Opens Book1 or Book2 from ChoiceBook with chosen PlayerPrefs and checks the module list
 * ChoiceLevel builds from them. It covers which modules are open, the requirement texts on locked
 * ones, per-mode steps and scores, and the keys each button writes before the next scene.
 */
using UnityEngine;
using Xunit;

public class ChoiceLevelTests
{
	const string Modules = "UI Root/Scroll View/";

	/// <summary>
	/// A module counts as open when its UNLOCKED child is found; GameObject.Find returns only
	/// active objects.
	/// </summary>
	static bool Open(int module) { return GameObject.Find(Modules + "Module" + module + "/UNLOCKED") != null; }

	[Fact]
	public void NewPlayerSeesModuleOneOpenAndTheRequirements()
	{
		Game game = new Game("ChoiceBook");
		game.Do("tap Book1");
		Assert.True(Open(1));
		Assert.False(Open(2));
		Assert.NotNull(GameObject.Find(Modules + "Module2/LOCKED"));
		Assert.Equal("0%", game.Text(Modules + "Module1/UNLOCKED/HearingButton/LevelLabel"));
		Assert.Equal("0", game.Text(Modules + "Module1/UNLOCKED/ScoreLabel/ScorePointsLabel"));
		Assert.Equal("BOOK 1-Module2 配对完成度达到30%", game.Text(Modules + "Module3/LOCKED/LevelPassLabel1"));
		Assert.Equal("BOOK 1-Module5 听力完成度达到50%", game.Text(Modules + "Module6/LOCKED/LevelPassLabel2"));
		Assert.Equal("關卡選單-02", GameObject.Find("UI Root/Camera/BookSprite").GetComponent<UISprite>().spriteName);
		// Opening Book1 also leaves Book2ModuleLOCKED at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Book2ModuleLOCKED"));
	}

	[Fact]
	public void PaidBookOpensTheSecondModuleOfThatBookOnly()
	{
		Game game = new Game("ChoiceBook", () => PlayerPrefs.SetInt("PayBook1", 1));
		game.Do("tap Book1");
		Assert.True(Open(1) && Open(2));
		Assert.False(Open(3));
		Assert.Equal(1, PlayerPrefs.GetInt("Book2ModuleLOCKED"));
		// Going back into Book2 shows that paying for Book1 opens nothing there.
		game.Do("tap BackButton", "tap Book2");
		Assert.False(Open(2));
	}

	[Fact]
	public void PayButtonAsksBillingAndOpensNothing()
	{
		Game game = new Game("ChoiceBook");
		// Going back and into Book1 again rebuilds the list, so a module opened by the failed
		// payment would show.
		game.Do("tap Book1", "tap PayButton", "tap BackButton", "tap Book1");
		Assert.Contains("[billing] Book1 (6): the payment was not made", game.Log);
		Assert.Equal(0, PlayerPrefs.GetInt("PayBook1"));
		Assert.False(Open(2));
	}

	[Fact]
	public void ScoresAndStepsComeFromSavedKeys()
	{
		Game game = new Game("ChoiceBook", () =>
		{
			// Best-score keys join book, module, step and mode: Book1Module1 with step 20 and
			// Hearing gives Book1Module120HearingBestScore.
			PlayerPrefs.SetInt("Book1Module1HearingCurrentUnlockedPercent", 3);
			PlayerPrefs.SetInt("Book1Module110HearingBestScore", 120);
			PlayerPrefs.SetInt("Book1Module120HearingBestScore", 130);
			PlayerPrefs.SetInt("Book1Module130HearingBestScore", 140);
			PlayerPrefs.SetInt("Book1Module140HearingBestScore", 999);
			PlayerPrefs.SetInt("Book1Module1ChoiceCurrentUnlockedPercent", 10);
			PlayerPrefs.SetInt("Book1Module1100ChoiceBestScore", 150);
			PlayerPrefs.SetInt("Book1Module110MemeroyBestScore", 500);
		});
		game.Do("tap Book1");
		string module = Modules + "Module1/UNLOCKED/";
		// 3 unlocked Hearing steps show as 30%. The score adds steps 10, 20 and 30, 120 + 130 +
		// 140 = 390, and leaves out the 999 of locked step 40.
		Assert.Equal("30%", game.Text(module + "HearingButton/LevelLabel"));
		Assert.Equal("390", game.Text(module + "HearingButton/ScoreLabel"));
		// Choice has all 10 steps unlocked, so it shows 100% and its step-100 score of 150.
		Assert.Equal("100%", game.Text(module + "ChoiceButton/LevelLabel"));
		Assert.Equal("150", game.Text(module + "ChoiceButton/ScoreLabel"));
		// Memeroy has no step unlocked, so its 500 at step 10 counts as 0.
		Assert.Equal("0", game.Text(module + "MemeroyButton/ScoreLabel"));
		// 540 = 390 + 150 + 0, and the same total is also saved under the module's key.
		Assert.Equal("540", game.Text(module + "ScoreLabel/ScorePointsLabel"));
		Assert.Equal(540, PlayerPrefs.GetInt("Book1Module1TotalScore"));
	}

	[Fact]
	public void ExerciseButtonCountsAPlayAndOpensTheSteps()
	{
		Game game = new Game("ChoiceBook");
		// 配对 is the Memeroy mode, which is Gamemode 2.
		game.Do("tap Book1", "tap 配对");
		Assert.Equal("ChoicePercent", game.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("MemeroyPlayCount"));
		Assert.Equal(2, PlayerPrefs.GetInt("Gamemode"));
		Assert.Equal("Module1", PlayerPrefs.GetString("ChoiceModule"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChoiceModuleNum"));
	}

	[Fact]
	public void EachModeCountsItsOwnPlaysInTheModuleTapped()
	{
		Game game = new Game("ChoiceBook", () => PlayerPrefs.SetInt("PayBook1", 1));
		// Module 2 is open because Book1 is paid; each tap counts one play of the mode tapped.
		game.Do("tap Book1", "tap " + Modules + "Module2/UNLOCKED/HearingButton", "tap BackButton",
			"tap " + Modules + "Module2/UNLOCKED/HearingButton", "tap BackButton", "tap 短语");
		Assert.Equal(2, PlayerPrefs.GetInt("HearingPlayCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChoicePlayCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("SequencePlayCount"));
		// After the final 短语 tap, Gamemode is 3 and ChoiceModuleNum is 1; 短语 counts as a Choice
		// play and labels the mode on ChoicePercent.
		Assert.Equal(3, PlayerPrefs.GetInt("Gamemode"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChoiceModuleNum"));
		Assert.Equal("短语", game.Text("UI Root/Camera/BackGround/LevelBoard/ModeLabel"));
	}

	[Fact]
	public void WordButtonSavesTheModuleAndOpensWordStudy()
	{
		Game game = new Game("ChoiceBook");
		game.Do("tap Book1", "tap WordButton");
		Assert.True(game.Reached("WordMenu"));
		Assert.Equal("Module1", PlayerPrefs.GetString("ChoiceModule"));
		// Word study stores the module but sets Gamemode 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Gamemode"));
	}

	[Fact]
	public void BackGoesToTheBooks()
	{
		Game game = new Game("ChoiceBook");
		game.Do("tap Book1", "tap BackButton");
		Assert.Equal("ChoiceBook", game.Scene);
		// Back clears the chosen book.
		Assert.Equal("", PlayerPrefs.GetString("ChoiceBook"));
	}
}
