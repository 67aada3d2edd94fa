using UnityEngine;

public static partial class Scenes
{
	/// <summary>The two book buttons and the back button, wired by ChoiceBook.</summary>
	public static void ChoiceBookScene()
	{
		global::ChoiceBook choice = Build.At<global::ChoiceBook>("UI Root");
		choice.Book = new[] { Build.Button("UI Root/Camera/Book1", "BOOK 1"), Build.Button("UI Root/Camera/Book2", "BOOK 2") };
		choice.BackButton = Build.Button("UI Root/Camera/BackButton");
	}
}
