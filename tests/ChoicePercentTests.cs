/*
 * Starts ChoicePercent with a chosen mode, Book2 Module1, a number of unlocked Sequence steps and
 * two best scores. It then checks the step picker: labels, step markers, the slider heights that
 * pick a step, and the delayed start of the mode's game.
 */
using System;
using UnityEngine;
using Xunit;

public class ChoicePercentTests
{
	const string Board = "UI Root/Camera/BackGround/";
	const string Slider = "drag " + Board + "Select/Target ";

	/// <summary>
	/// Mode 1 shows 汉译英 and runs SequenceGame, mode 3 runs ChoiceGame, and mode 0 is used only to
	/// go back.
	/// </summary>
	static Action Chosen(int mode, int unlocked)
	{
		return () =>
		{
			PlayerPrefs.SetInt("Gamemode", mode);
			PlayerPrefs.SetString("ChoiceBook", "Book2");
			PlayerPrefs.SetString("ChoiceModule", "Module1");
			PlayerPrefs.SetInt("Book2Module1SequenceCurrentUnlockedPercent", unlocked);
			PlayerPrefs.SetInt("Book2Module130SequenceBestScore", 125);
			PlayerPrefs.SetInt("Book2Module1100ChoiceBestScore", 140);
		};
	}

	[Fact]
	public void ShowsModeModuleBookAndTheUnlockedSteps()
	{
		Game game = new Game("ChoicePercent", Chosen(1, 2));
		Assert.Equal("汉译英", game.Text(Board + "LevelBoard/ModeLabel"));
		Assert.Equal("Module1", game.Text(Board + "LevelBoard/ModuleLabel"));
		Assert.Equal("關卡選單-03", GameObject.Find(Board + "BookSprite").GetComponent<UISprite>().spriteName);
		// With 2 steps unlocked, marker 3 is shown and marker 4 is not, and the picker starts at
		// step 10.
		Assert.NotNull(GameObject.Find(Board + "Scroll View/SelectColor3"));
		Assert.Null(GameObject.Find(Board + "Scroll View/SelectColor4"));
		Assert.Equal("10", game.Text(Board + "LevelBoard/LevelLabel"));
	}

	[Fact]
	public void AllStepsMarkedOnceTheLastIsUnlocked()
	{
		Game game = new Game("ChoicePercent", Chosen(1, 10));
		Assert.NotNull(GameObject.Find(Board + "Scroll View/SelectColor10"));
	}

	[Fact]
	public void SliderHeightsGiveStepsAndTheirBestScore()
	{
		Game game = new Game("ChoicePercent", Chosen(1, 10));
		// Heights map to steps of ten: 0 gives 10, 1 gives only 90, and 1.2 reaches 100.
		string[] steps = { "0 10", "0.1 20", "0.2 30", "0.4 40", "0.5 50", "0.6 60", "0.8 70", "0.9 80", "1 90", "1.2 100" };
		foreach (string step in steps)
		{
			string[] heightAndStep = step.Split(' ');
			game.Do(Slider + heightAndStep[0]);
			Assert.Equal(heightAndStep[1], game.Text(Board + "LevelBoard/LevelLabel"));
		}
		// Height 0.2 picks step 30, whose best score of 125 comes from
		// Book2Module130SequenceBestScore.
		game.Do(Slider + "0.2");
		Assert.Equal("125", game.Text(Board + "LevelBoard/ScoreLabel"));
	}

	[Fact]
	public void PhrasesAlwaysPlayAtTheLastStep()
	{
		Game game = new Game("ChoicePercent", Chosen(3, 0));
		// Mode 3 has no slider and plays step 100, showing the 140 kept under the Choice key for
		// step 100.
		Assert.Null(GameObject.Find(Board + "Select"));
		Assert.Null(GameObject.Find(Board + "Scroll View"));
		Assert.Equal("100", game.Text(Board + "LevelBoard/LevelLabel"));
		Assert.Equal("140", game.Text(Board + "LevelBoard/ScoreLabel"));
		game.Do("tap ButtonIn", "wait 1");
		Assert.Equal(100, PlayerPrefs.GetInt("ChoicePercent"));
		Assert.True(game.Reached("ChoiceGame"));
	}

	[Fact]
	public void ButtonInSavesTheStepAndStartsTheGameASecondLater()
	{
		Game game = new Game("ChoicePercent", Chosen(1, 2));
		// The step is saved at once, but the scene changes only after a full second: not at 0.5 s,
		// then at 1 s.
		game.Do(Slider + "0.2", "tap ButtonIn", "wait 0.5");
		Assert.Equal(30, PlayerPrefs.GetInt("ChoicePercent"));
		Assert.False(game.Reached("SequenceGame"));
		game.Do("wait 0.5");
		Assert.True(game.Reached("SequenceGame"));
	}

	[Fact]
	public void BackGoesToTheModules()
	{
		Game game = new Game("ChoicePercent", Chosen(0, 0));
		game.Do("tap BackButton");
		Assert.Equal("ChoiceLevel", game.Scene);
	}
}
