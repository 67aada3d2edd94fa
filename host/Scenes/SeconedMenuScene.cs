/*
 * Builds the player menu for SeconedMenu_ButtonClick on UI Root: total score, ID and four skill
 * labels, and four labelled buttons. It also has an inactive loading panel and an inactive
 * change-device board whose yes and cancel buttons are wired to the menu. HttpDataAPI on its own
 * root gets the four buttons' colliders, and a collider-backed background with MouseDown gets the
 * camera.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The player menu: score, skill percentages and name; next, ranking, back, change device with its board.</summary>
	public static void SeconedMenuScene()
	{
		const string ui = "UI Root/Camera/";
		SeconedMenu_ButtonClick menu = Build.At<SeconedMenu_ButtonClick>("UI Root");
		Build.At<UpdateEvent>("UI Root");
		Camera camera = Build.At<Camera>("UI Root/Camera");

		menu.TotalScoreLabel = Build.Label(ui + "TotalScoreLabel");
		menu.IDLabel = Build.Label(ui + "IDLabel");
		menu.EnergyChoiceLabel = Build.Label(ui + "EnergyChoiceLabel");
		menu.EnergySequenceLabel = Build.Label(ui + "EnergySequenceLabel");
		menu.EnergyMemeroyLabel = Build.Label(ui + "EnergyMemeroyLabel");
		menu.EnergyHearingLabel = Build.Label(ui + "EnergyHearingLabel");
		menu.GOBACK = Build.Button(ui + "GOBACK", "返回");
		menu.GONEXT = Build.Button(ui + "GONEXT", "下一步");
		menu.GORANK = Build.Button(ui + "GORANK", "排行榜");
		menu.CHANGEDEVICES = Build.Button(ui + "CHANGEDEVICES", "更换设备");

		menu.LoadingPanel = Build.Hidden(ui + "LoadingPanel");
		menu.LadoingLabel = Build.Label(ui + "LoadingPanel/LadoingLabel");
		// The board's label and buttons are made under it after it is hidden; Host.Resolve finds
		// only active objects and labels, so they cannot be tapped until the board is shown.
		menu.ChangeDevicesBoard = Build.Hidden(ui + "ChangeDevicesBoard");
		Build.Label(ui + "ChangeDevicesBoard/Label", "确定更换设备?");
		Build.Button(ui + "ChangeDevicesBoard/YesButton", "确定", menu, "ChangeDevicesYesButton");
		Build.Button(ui + "ChangeDevicesBoard/CanelButton", "取消", menu, "ChangeDevicesCanelButton");

		HttpDataAPI api = Build.At<HttpDataAPI>("HttpDataAPI");
		// Each of these colliders exists because Build.Button added one.
		api.GOBACK = menu.GOBACK.GetComponent<BoxCollider>();
		api.GONEXT = menu.GONEXT.GetComponent<BoxCollider>();
		api.GORANK = menu.GORANK.GetComponent<BoxCollider>();
		api.CHANGEDEVICES = menu.CHANGEDEVICES.GetComponent<BoxCollider>();

		MouseDown background = Build.At<MouseDown>(ui + "Background");
		Build.At<BoxCollider>(ui + "Background");
		background.GParents = camera.transform;
		background.thisCamera = camera;
		Resources.RegisterPrefab("Prefabs/ClickEffect", Build.At<UISprite>("ClickEffect").gameObject);
	}
}
