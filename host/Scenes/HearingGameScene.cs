using UnityEngine;

public static partial class Scenes
{
	/// <summary>The hearing game: the type label that spells the word, letters made by HearingWordInit, a hear-again button.</summary>
	public static void HearingGameScene()
	{
		HearGame game = GameBoard<HearGame>(true);
		Build.Label("UI Root/Camera/Top/TypeSheet/TypeLabel");
		Build.Button("UI Root/Camera/Top/SoundButton", "Sound", game, "SoundAgain");
		Build.At<AudioSource>("BeginAudioSource");
	}
}
