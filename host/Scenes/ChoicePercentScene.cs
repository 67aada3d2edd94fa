/*
 * Builds one mode's level board. ChoiceLevel_ButtonClick on UI Root gets the ButtonIn button, the
 * scroll panel with ten hidden step marks, the selector, the labels and the book sprite. DragLevel
 * on the LevelBoard gets the drag target and the score label.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The level board (mode, module, step, best score), the step marks, the slider and ButtonIn.</summary>
	public static void ChoicePercentScene()
	{
		const string board = "UI Root/Camera/BackGround";
		Build.Label(board + "/LevelBoard/ModeLabel");
		ChoiceLevel_ButtonClick click = Build.At<ChoiceLevel_ButtonClick>("UI Root");
		click.ButtonIn = Build.Button(board + "/ButtonIn");
		click.ScrollView = Build.At<UIPanel>(board + "/Scroll View");
		click.Scrollview = click.ScrollView.gameObject;
		click.SelectColor = new GameObject[10];
		// SelectColor1 to SelectColor10 land at indices 0 to 9, and each starts inactive.
		for (int i = 0; i < 10; i++) click.SelectColor[i] = Build.Hidden(board + "/Scroll View/SelectColor" + (i + 1));
		click.Select = Build.At(board + "/Select");
		click.LevelLabel = Build.Label(board + "/LevelBoard/LevelLabel");
		click.ModuleLevel = Build.Label(board + "/LevelBoard/ModuleLabel");
		click.BookSprite = Build.At<UISprite>(board + "/BookSprite");
		DragLevel drag = Build.At<DragLevel>(board + "/LevelBoard");
		drag.Target = Build.At(board + "/Select/Target");
		// Both scripts hold the very same LevelLabel, so what either one writes shows on it.
		drag.LevelLabel = click.LevelLabel;
		drag.ScoreLabel = Build.Label(board + "/LevelBoard/ScoreLabel");
		Build.Button("UI Root/Camera/BackButton", null, click, "Back");
	}
}
