using UnityEngine;

public static partial class Scenes
{
	/// <summary>The phrase game: a meaning on the question sheet, four phrase buttons made by the script.</summary>
	public static void ChoiceGameScene()
	{
		GameBoard<ChoiceGame>(false);
		Build.Label("UI Root/Camera/Top/QuestionSheet/QuestionLabel");
	}
}
