/*
 * Sets up the level-selection screen for the game mode and book module saved in PlayerPrefs. Awake
 * turns the stored Gamemode index into a mode label, and then into the GameMode string that later
 * forms PlayerPrefs keys and the scene name. Start hides the level list in "Choice" mode;
 * otherwise it shows the markers unlocked for that mode, then sets the book sprite and module
 * text. Clicking ButtonIn stores the chosen level in ChoicePercent and loads GameMode + "Game" one
 * second later. DragLevel reads GameMode through the static Instance, so this Awake must run
 * before DragLevel uses it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChoiceLevel_ButtonClick : MonoBehaviour {
	public int ChoiceMode;
	public GameObject ButtonIn;
    public GameObject Scrollview;
    public GameObject Select;
    public UILabel ModeLevel;
	public UILabel LevelLabel;
	public UILabel ModuleLevel;
	public UISprite BookSprite;

	public GameObject[] SelectColor;
	public UIPanel ScrollView;
	public string GameMode;
	public static ChoiceLevel_ButtonClick Instance; 

	void Awake(){
		Instance = this;
		// Cleared on each visit; ToGameMenu writes the chosen level later.
		PlayerPrefs.SetInt("ChoicePercent",0);
		ChoiceMode = PlayerPrefs.GetInt("Gamemode");
		ModeLevel = GameObject.Find("UI Root/Camera/BackGround/LevelBoard/ModeLabel").GetComponent<UILabel>();

		switch(ChoiceMode){
		case(0):
			ModeLevel.text = "听力";
			break;
		case(1):
			ModeLevel.text = "汉译英";
			break;
		case(2):
			ModeLevel.text = "配对";
			break;
		case(3):
			ModeLevel.text = "短语";
			break;
		}


        

		// GameMode is taken from the label text, not from the index. An index outside 0–3 leaves
		// the label text unchanged, so GameMode is set only if that text already matches one of
		// these cases.
		switch(ModeLevel.text){
		case("听力"):
			GameMode = "Hearing";
			break;
		case("汉译英"):
			GameMode = "Sequence";
			break;
		case("配对"):
			GameMode = "Memeroy";
			break;
		case("短语"):
			GameMode = "Choice";
			break;
		}

		UIEventListener.Get(ButtonIn).onClick = ToGameMenu;
	}


	void Start () {
        if (Instance.GameMode == "Choice")
        {
            Scrollview.SetActive(false);
            Select.SetActive(false);
        }
        else {
            Scrollview.SetActive(true);
            Select.SetActive(true);
           
            // The key joins book, module, GameMode and "CurrentUnlockedPercent". A stored 2 runs
            // the loop for i = 0..2: it shows three markers, grows clip y by 3 × 23 = 69 and grows
            // w by 61 + 59 + 57 = 177. A value of 10 or more caps it at ten markers (y +230, w
            // +520).
            if(PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+ PlayerPrefs.GetString("ChoiceModule") + GameMode + "CurrentUnlockedPercent") < 10){
                for (int i = 0; i < PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + GameMode + "CurrentUnlockedPercent") + 1; i++)
                {
                    SelectColor[i].SetActive(true);
                    ScrollView.clipRange = new Vector4(ScrollView.clipRange.x, ScrollView.clipRange.y + 23f, ScrollView.clipRange.z, ScrollView.clipRange.w + (61 - i * 2));
                }
            }else{
                for(int i = 0; i < 10; i ++){
                    SelectColor[i].SetActive(true);
                    ScrollView.clipRange = new Vector4(ScrollView.clipRange.x, ScrollView.clipRange.y + 23f, ScrollView.clipRange.z, ScrollView.clipRange.w + (61 - i * 2));
                }
            }
        }
        SwitchBook(PlayerPrefs.GetString("ChoiceBook"));
        ModuleLevel.text = PlayerPrefs.GetString("ChoiceModule");
	}

	void SwitchBook(string Book){
		switch (Book)
		{
		case("Book1"):
			BookSprite.spriteName = "關卡選單-02";
			break;
		case("Book2"):
			BookSprite.spriteName = "關卡選單-03";
			break;
		case("Book3"):
			 BookSprite.spriteName = "關卡選單-04";
			break;
		case("Book4"):
			BookSprite.spriteName = "關卡選單-05";
			break;
		case("Book5"):
			BookSprite.spriteName = "關卡選單-06";
			break;
		}
	}

	private IEnumerator GoToNext () {
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel (GameMode + "Game");
	}
		
	void ToGameMenu (GameObject go) {
        // int.Parse throws if the label text is not an integer, and then GoToNext never starts.
        PlayerPrefs.SetInt("ChoicePercent", int.Parse(LevelLabel.text));
		StartCoroutine("GoToNext");
	}

	public void Back () {
		Application.LoadLevel ("ChoiceLevel");
	}
}
