using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The pairs game: four rows of an English button (even index) and a Chinese one (odd index), told apart by sprite.</summary>
	public static void MemeroyGameScene()
	{
		MemoryGame game = GameBoard<MemoryGame>(true);
		game.Buttons = new List<GameObject>();
		game.ButtonsLabel = new List<UILabel>();
		for (int i = 0; i < 8; i++)
		{
			string path = "UI Root/Camera/Top/Pairs/" + (i % 2 == 0 ? "English" : "Chinese") + (i / 2 + 1);
			GameObject button = Build.Button(path, "");
			Build.At<UISprite>(path).spriteName = i % 2 == 0 ? "english_board" : "chinese_board";
			game.Buttons.Add(button);
			game.ButtonsLabel.Add(button.GetComponentInChildren<UILabel>());
		}
	}
}
