using UnityEngine;

public static partial class Scenes
{
	/// <summary>The logo panel with its sprite, faded in and out by Logo.</summary>
	public static void LogoScene()
	{
		Logo logo = Build.At<Logo>("UI Root");
		logo.LoGoPanel = Build.At("UI Root/Camera/LoGoPanel");
		logo.LOGO = Build.At<UISprite>("UI Root/Camera/LoGoPanel/LOGO");
		logo.LOGO.color = new Color(255, 255, 255, 0);
	}
}
