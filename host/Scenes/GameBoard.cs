using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The layout the four games share: the top bar (score, combo, time line, pause), the countdown,
	/// the explanation with its start button, the pause and end boards, the wrong panel, the unlock
	/// panel with its backdrop (UnlockedOver hides both on the next tap),
	/// the sound sources and the prefabs. The game's script sits on UI Root; its inspector fields
	/// are wired by name, as far as the script has them.
	/// </summary>
	static T GameBoard<T>(bool nextButton) where T : MonoBehaviour, new()
	{
		T game = Build.At<T>("UI Root");
		Wire(game, "_UICamera", Build.At<Camera>("UI Root/Camera"));
		Wire(game, "EffectParent", Build.At("UI Root/Camera/Effects").transform);

		const string top = "UI Root/Camera/Top";
		Build.Label(top + "/ScoreSheet/ScoreLabel", "0");
		Build.Label(top + "/ScoreSheet/PointLabel");
		Build.At(top + "/TimeSheet/TimeLine").transform.localScale = new Vector3(377.4f, 1, 1);
		Wire(game, "_ComboSprite1", Build.At<UISprite>(top + "/ComboSheet/Combo/9/1").gameObject);
		Build.At<UISprite>(top + "/ComboSheet/Combo/99/1");
		Build.At<UISprite>(top + "/ComboSheet/Combo/99/10");
		Build.Button(top + "/PauseButton", "Pause", game, "PauseGame");

		Build.Label("UI Root/Camera/GameStart/BackGround/Number", "3");
		Build.Button("UI Root/Camera/GameExplan/StartButton", "Start", game, "GameStartButton");
		Build.At<AudioSource>("UI Root/Camera/WrongPanel/Sprite");

		const string pause = "UI Root/Camera/GamePausePanel";
		Build.Button(pause + "/ContinueButton", "Continue", game, "ContinueGame");
		Build.Button(pause + "/RestartButton", "Restart", game, "ReStart");
		Build.Button(pause + "/MenuButton", "Menu", game, "ToMenu");

		const string end = "UI Root/Camera/GameEndPanel/EndBoard";
		Build.At<UISprite>(end + "/Victory");
		Build.Label(end + "/PassPointsLabel");
		Build.Label(end + "/ResultPointsLabel");
		Build.Button(end + "/RestartButton", "Restart", game, "ReStart");
		Build.Button(end + "/MenuButton", "Menu", game, "ToMenu");
		if (nextButton) Wire(game, "NextGameButton", Build.Button(end + "/NextButton", "Next", game, "NextLevel"));
		AudioSource victory = Build.At<AudioSource>(end + "/VictoryAudio");
		Wire(game, "VitoryAudio", victory);
		Wire(game, "VictoryAudio", victory);

		foreach (string part in new[] { "Book", "Module", "Mode", "Percent" })
		{
			Wire(game, "Pause" + (part == "Percent" ? "CurrentPercent" : part), Build.Label(pause + "/" + part + "Label"));
			Wire(game, "Start" + part, Build.Label("UI Root/Camera/GameExplan/" + part + "Label"));
		}
		Wire(game, "EndBook", Build.Label(end + "/BookLabel"));
		Wire(game, "EndModule", Build.Label(end + "/ModuleLabel"));
		Wire(game, "EndMode", Build.Label(end + "/ModeLabel"));
		Wire(game, "EndPercent", Build.Label(end + "/LevelLabel"));

		UISprite unlocked = Build.At<UISprite>("UI Root/Camera/UnlockedPanel/Unlocked");
		Wire(game, "Unlocked", unlocked.gameObject);
		Wire(game, "UnlockedSprite", unlocked);
		Wire(game, "UnlockedLevelLabel", Build.Label("UI Root/Camera/UnlockedPanel/Unlocked/LevelLabel"));
		Wire(game, "UnlockedAudio", Build.At<AudioSource>("UI Root/Camera/UnlockedPanel/UnlockedAudio"));
		UnlockedOver over = Build.At<UnlockedOver>("UI Root/Camera");
		over.UnlockedPanel = Build.At("UI Root/Camera/UnlockedPanel");
		over._BlackBack = Build.At("UI Root/Camera/UnlockedPanel/BlackBack");

		Build.At<AudioSource>("SoundSource");
		Build.At<AudioSource>("ButtonSource");

		Resources.RegisterPrefab("Prefabs/ChoiceButton", Build.Button("ChoiceButton", ""));
		Resources.RegisterPrefab("Prefabs/SequenceLetters", Build.Button("SequenceLetters", ""));
		for (int i = 1; i <= 6; i++) Resources.RegisterPrefab("Prefabs/ComboEffect" + i, Build.At("ComboEffect" + i));
		return game;
	}

	/// <summary>Sets the script's inspector field of that name, if it has one.</summary>
	static void Wire(MonoBehaviour script, string field, object value)
	{
		System.Reflection.FieldInfo f = script.GetType().GetField(field);
		if (f != null) f.SetValue(script, value);
	}
}
