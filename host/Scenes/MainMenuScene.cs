/*
 * Builds the login and sign-up menu for MainMenu_ButtonClick on UI Root: login and sign-up
 * buttons, ID and password inputs, the enter-game button, and the loading panel. A sign-up panel
 * holds three inputs, five popup lists, and OK and cancel buttons. The login controls' colliders
 * go to the menu and the sign-up ones to HttpDataAPI on its own root object; all of them are read
 * off objects that Build.Button or the two helpers below gave a collider. A collider-backed
 * background carries MainMenuMouseDown, pointed at the menu and the camera.
 */
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The login and sign-up menu: buttons, ID inputs, the sign-up panel with its popup lists, the loading panel.</summary>
	public static void MainMenuScene()
	{
		const string ui = "UI Root/Camera/";
		MainMenu_ButtonClick menu = Build.At<MainMenu_ButtonClick>("UI Root");
		// UpdateEvent raises its static event every frame while this scene is loaded.
		Build.At<UpdateEvent>("UI Root");
		Camera camera = Build.At<Camera>("UI Root/Camera");

		menu.ButtonPanel = Build.At(ui + "ButtonPanel");
		menu.ButtonIn = Build.Button(ui + "ButtonPanel/ButtonIn", "登入");
		menu.ButtonInSprite = Build.At<UISprite>(ui + "ButtonPanel/ButtonIn");
		// Build.Button already made this child label, so At returns it instead of adding a second
		// one; the same holds for the other button labels.
		menu.ButtonInLabel = Build.At<UILabel>(ui + "ButtonPanel/ButtonIn/Label");
		menu.ButtonSignUp = Build.Button(ui + "ButtonPanel/ButtonSignUp", "注册");
		menu.ButtonSignUpSprite = Build.At<UISprite>(ui + "ButtonPanel/ButtonSignUp");
		menu.ButtonSignUpLabel = Build.At<UILabel>(ui + "ButtonPanel/ButtonSignUp/Label");

		menu.IDPanel = Build.At(ui + "IDPanel");
		menu.IDSprite = Build.At<UISprite>(ui + "IDPanel/ID");
		menu.IDLabel = Build.Label(ui + "IDPanel/ID/Label", "帐号");
		menu.InputIDLabel = AccountInput(ui + "IDPanel/ID/InputIDLabel");
		menu.PasswordsSprite = Build.At<UISprite>(ui + "IDPanel/Passwords");
		menu.PasswordsLabel = Build.Label(ui + "IDPanel/Passwords/Label", "密码");
		menu.InputPassWordLabel = AccountInput(ui + "IDPanel/Passwords/InputPassWordLabel");

		menu.InGameButton = Build.Button(ui + "InGameButton", "进入游戏");
		menu.InGameButtonSprite = Build.At<UISprite>(ui + "InGameButton");
		menu.InGameButtonLabel = Build.At<UILabel>(ui + "InGameButton/Label");

		menu.SignPanel = Build.At(ui + "SignPanel");
		menu.SignIDLabel = AccountInput(ui + "SignPanel/SignIDLabel");
		menu.SignPassWordLabel = AccountInput(ui + "SignPanel/SignPassWordLabel");
		menu.SignNameLabel = AccountInput(ui + "SignPanel/SignNameLabel");
		menu.PopupListProvince = AccountPopup(ui + "SignPanel/PopupListProvince", "SignProvinceLabel", out menu.SignProvinceLabel);
		menu.PopupListCity = AccountPopup(ui + "SignPanel/PopupListCity", "SignCityLabel", out menu.SignCityLabel);
		menu.PopupListSchool = AccountPopup(ui + "SignPanel/PopupListSchool", "SignSchoolLabel", out menu.SignSchoolLabel);
		menu.PopupListClass = AccountPopup(ui + "SignPanel/PopupListClass", "SignClassLabel", out menu.SignClassLabel);
		menu.PopupListChildrenClass = AccountPopup(ui + "SignPanel/PopupListChildrenClass", "SignChildrenClassLabel", out menu.SignChildrenClassLabel);
		menu.ButtonSignOK = Build.Button(ui + "SignPanel/ButtonSignOK", "确定");
		menu.ButtonSignCanel = Build.Button(ui + "SignPanel/ButtonSignCanel", "取消");

		menu.LoadingPanel = Build.At(ui + "LoadingPanel");
		menu.LoadingLabel = Build.Label(ui + "LoadingPanel/LoadingLabel");
		menu._Audio = Build.At<AudioSource>("UI Root");
		// Each of these four objects got its BoxCollider from Build.Button or AccountInput.
		menu.ButtonBoxCollider = new[] { menu.ButtonIn.GetComponent<BoxCollider>(), menu.ButtonSignUp.GetComponent<BoxCollider>(), menu.InputIDLabel.GetComponent<BoxCollider>(), menu.InputPassWordLabel.GetComponent<BoxCollider>() };

		HttpDataAPI api = Build.At<HttpDataAPI>("HttpDataAPI");
		api.SignBoxCollider = new[] { menu.ButtonSignOK, menu.ButtonSignCanel, menu.PopupListProvince.gameObject, menu.PopupListCity.gameObject, menu.PopupListSchool.gameObject,
			menu.PopupListClass.gameObject, menu.PopupListChildrenClass.gameObject, menu.SignIDLabel.gameObject, menu.SignPassWordLabel.gameObject, menu.SignNameLabel.gameObject }
			.Select(go => go.GetComponent<BoxCollider>()).ToArray();

		MainMenuMouseDown background = Build.At<MainMenuMouseDown>(ui + "Background");
		Build.At<BoxCollider>(ui + "Background");
		background._MainMenu = menu;
		menu.isOver = true;
		background.GParents = camera.transform;
		background.thisCamera = camera;
		Resources.RegisterPrefab("Prefabs/ClickEffect", Build.At<UISprite>("ClickEffect").gameObject);
	}

	/// <summary>A label typed into: its own input and collider.</summary>
	static UILabel AccountInput(string path)
	{
		// Build.Label's default text is empty, so every account input starts blank.
		UILabel label = Build.Label(path);
		Build.At<BoxCollider>(path);
		// The input is pointed at the same label that is returned, so the label stored on the menu
		// shows what is typed.
		Build.At<UIInput>(path).label = label;
		return label;
	}

	/// <summary>A popup list with a collider, showing its selection on its label as the inspector wires it.</summary>
	static UIPopupList AccountPopup(string path, string labelName, out UILabel label)
	{
		UIPopupList popup = Build.At<UIPopupList>(path);
		Build.At<BoxCollider>(path);
		// C# does not allow an out parameter inside an anonymous method, so the label is copied
		// into the local shown, which the delegate captures.
		UILabel shown = label = Build.Label(path + "/" + labelName);
		// Each onChange copies popup.value to the label, so a selection made by the host's select
		// command shows on that label too.
		EventDelegate.Add(popup.onChange, delegate { shown.text = popup.value; });
		return popup;
	}
}
