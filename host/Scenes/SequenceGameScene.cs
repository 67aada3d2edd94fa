using UnityEngine;

public static partial class Scenes
{
	/// <summary>The spelling game: the meaning on the question sheet, the type label, letters made by SequenceWordInit.</summary>
	public static void SequenceGameScene()
	{
		GameBoard<SequenceGame>(true);
		Build.Label("UI Root/Camera/Top/QuestionSheet/QuestionLabel");
		Build.Label("UI Root/Camera/Top/TypeSheet/TypeLabel");
	}
}
