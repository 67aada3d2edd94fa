/*
 * Builds the module choice board for the Locked script on UI Root. There are six modules; each has
 * an UNLOCKED board, hidden at once, over a LOCKED board. Each UNLOCKED board carries EveryButton,
 * LoadSomthing, four exercise buttons with mode, score and percent labels, and a word button. The
 * scene also holds book and stone sprites, the pay button and the back button.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The two arrays are read pairwise by index, so the b-th button gets the b-th mode text.
	/// </summary>
	static readonly string[] ExerciseButtons = { "HearingButton", "SequenceButton", "MemeroyButton", "ChoiceButton" };
	static readonly string[] ExerciseModes = { "听力", "汉译英", "配对", "短语" };

	/// <summary>
	/// Six modules, each an inactive UNLOCKED board (exercise buttons, score and step labels) over a
	/// LOCKED board; module m's pass requirements (m = 2..5) stand on the board of module m+1, which they open.
	/// </summary>
	public static void ChoiceLevelScene()
	{
		Locked locked = Build.At<Locked>("UI Root");
		locked.BoardUnlocked = new GameObject[6];
		locked.BoardLocked = new GameObject[6];
		locked.LevelPassLabel = new UILabel[8];
		for (int m = 1; m <= 6; m++)
		{
			string module = "UI Root/Scroll View/Module" + m;
			locked.BoardUnlocked[m - 1] = Build.Hidden(module + "/UNLOCKED");
			Build.At<EveryButton>(module + "/UNLOCKED");
			Build.At<LoadSomthing>(module + "/UNLOCKED");
			for (int b = 0; b < ExerciseButtons.Length; b++)
			{
				string button = module + "/UNLOCKED/" + ExerciseButtons[b];
				Build.Button(button);
				Build.Label(button + "/ModeLabel", ExerciseModes[b]);
				Build.Label(button + "/ScoreLabel", "0");
				Build.Label(button + "/LevelLabel", "0%");
			}
			Build.Button(module + "/UNLOCKED/WordButton");
			Build.Label(module + "/UNLOCKED/ScoreLabel/ScorePointsLabel", "0");
			locked.BoardLocked[m - 1] = Build.At(module + "/LOCKED");
			if (m >= 3)
			{
				// Modules 3 to 6 fill the eight slots in pairs: m = 3 writes indices 0 and 1, m =
				// 6 writes 6 and 7, and modules 1 and 2 write none.
				locked.LevelPassLabel[2 * m - 6] = Build.Label(module + "/LOCKED/LevelPassLabel1");
				locked.LevelPassLabel[2 * m - 5] = Build.Label(module + "/LOCKED/LevelPassLabel2");
			}
		}
		locked.BookSprite = Build.At<UISprite>("UI Root/Camera/BookSprite");
		locked.StoneSprite = Build.At<UISprite>("UI Root/Camera/StoneSprite");
		locked.PayButton = Build.Button("UI Root/Camera/PayButton");
		Build.Button("UI Root/Camera/BackButton", null, Build.At<ChoiceLevel_BackButton>("UI Root"), "BackButton");
	}
}
