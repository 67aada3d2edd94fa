/*
 * Wires a module's mode buttons to scene changes; the buttons are found by path under the parent's
 * UNLOCKED node. The Word button opens WordMenu. Each other button reads its ModeLabel text to
 * pick a game mode and bump that mode's play count. It then records the module name and number and
 * stores the mode under Gamemode before loading ChoicePercent. Every value reaches later scenes
 * through PlayerPrefs.
 */
using UnityEngine;

public class EveryButton : MonoBehaviour {
	#region 需要設定的
	public GameObject ChoiceBuuton;
	public GameObject HearingButton;
	public GameObject MemeroyButton;
	public GameObject SequenceButton;
	public GameObject WordButton;
	public int GameMode;
	#endregion

	void Awake () {
		// The paths use this object's parent name, so each module's copy binds only to its own
		// buttons.
		SequenceButton = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/SequenceButton");
		WordButton = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/WordButton");
		ChoiceBuuton = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/ChoiceButton");
		HearingButton = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/HearingButton");
		MemeroyButton = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/MemeroyButton");
		UIEventListener.Get (ChoiceBuuton).onClick = ToNextMenu;
		UIEventListener.Get (HearingButton).onClick = ToNextMenu;
		UIEventListener.Get (MemeroyButton).onClick = ToNextMenu;
		UIEventListener.Get (SequenceButton).onClick = ToNextMenu;

		UIEventListener.Get (WordButton).onClick = ToWordMenu;

	}


	void ToWordMenu(GameObject go)
	{
		Application.LoadLevel("WordMenu");
		// The key is still written because LoadLevel returns and the method runs on. The module
		// name is the button's grandparent.
		PlayerPrefs.SetString ("ChoiceModule",go.transform.parent.parent.name);
	}

	void ToNextMenu(GameObject go)
	{
		UILabel ModeLabel =GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/"+go.name+"/ModeLabel").GetComponent<UILabel>();
		// Label text that matches no case leaves GameMode and every play count unchanged, so the
		// previous GameMode value is saved.
		switch (ModeLabel.text)
		{
		case "听力":
			GameMode = 0;
			PlayerPrefs.SetInt("HearingPlayCount",PlayerPrefs.GetInt("HearingPlayCount")+1);
			break;
		case "汉译英":
			PlayerPrefs.SetInt("SequencePlayCount",PlayerPrefs.GetInt("SequencePlayCount")+1);
			GameMode = 1;
			break;
		case "配对":
			PlayerPrefs.SetInt("MemeroyPlayCount",PlayerPrefs.GetInt("MemeroyPlayCount")+1);
			GameMode = 2;
			break;
		case "短语":
			PlayerPrefs.SetInt("ChoicePlayCount",PlayerPrefs.GetInt("ChoicePlayCount")+1);
			GameMode = 3;
			break;
		}
		PlayerPrefs.SetString ("ChoiceModule",go.transform.parent.parent.name);
		Debug.Log (go.transform.parent.parent.name);
		// For example, a button under Module3/UNLOCKED gives ChoiceModule "Module3" and
		// ChoiceModuleNum 3. Any other name leaves the stored number as it was.
		switch (go.transform.parent.parent.name)
		{
		case "Module1":
			PlayerPrefs.SetInt("ChoiceModuleNum",1);
			break;
		case "Module2":
			PlayerPrefs.SetInt("ChoiceModuleNum",2);
			break;
		case "Module3":
			PlayerPrefs.SetInt("ChoiceModuleNum",3);
			break;
		case "Module4":
			PlayerPrefs.SetInt("ChoiceModuleNum",4);
			break;
		case "Module5":
			PlayerPrefs.SetInt("ChoiceModuleNum",5);
			break;
		case "Module6":
			PlayerPrefs.SetInt("ChoiceModuleNum",6);
			break;	
		}
		ChoiceModeSave (GameMode);
		Application.LoadLevel("ChoicePercent");
	}


	void ChoiceModeSave (int CHOICEMODE)
	{
		PlayerPrefs.SetInt ("Gamemode", CHOICEMODE);
	}




	public void BackButton()
	{
		Application.LoadLevel ("SeconedMenu");
	}



}
