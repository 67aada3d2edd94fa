/*
 * Builds the word card scene. A root Board1 button with two labels is registered as the
 * Prefabs/WordMenu/Board1 prefab. Word_ButtonClick on UI Root gets the word list range, the back
 * button, the Scroll View with the word, three meanings, six examples with their Chinese lines and
 * twelve sound buttons, the WordPanel with three tabs, and the input and wrong panels. Panel and
 * sound buttons are wired to Word_ButtonClick methods by name, except CheckButton, which is only
 * stored.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The word list (Board) and the card: the Scroll View with the word, its meanings and examples,
	/// the WordPanel with its tabs, levels and tear-off button, and the InputPanel for typing the word.
	/// </summary>
	public static void WordMenuScene()
	{
		// No text is given, so Board1 gets a collider and a button but no Label child; its two
		// labels are made by name below.
		GameObject board1 = Build.Button("Board1");
		board1.GetComponent<UIButton>().normalSprite = "單字表-01";
		Build.Label("Board1/PercentLabel");
		Build.Label("Board1/Label");
		Resources.RegisterPrefab("Prefabs/WordMenu/Board1", board1);

		Word_ButtonClick word = Build.At<Word_ButtonClick>("UI Root");
		const string camera = "UI Root/Camera/";
		const string view = camera + "Scroll View/";
		const string panel = camera + "WordPanel/";
		Build.At<AudioSource>("SoundSource");
		word.Range = Build.At<BoxCollider>(camera + "Board");
		Build.At(camera + "Board/Word");
		Build.At(camera + "Board/Choice");
		word.BookSprite = Build.At<UISprite>(camera + "Book");
		word.ModuleLabel = Build.Label(camera + "ModuleLabel");
		Build.Button(camera + "BackButton", "返回", word, "BackButton");

		Build.At<UIPanel>(camera + "Scroll View");
		Build.Label(view + "WordName");
		Build.Label(view + "WordName/KKPhonetic");
		Build.Button(view + "WordName/SoundButtonA", null, word, "AudioPlay1");
		Build.Button(view + "WordName/SoundButtonB", null, word, "AudioPlay");
		word.WordNameCH = new UILabel[3];
		word.Example = new UILabel[6];
		word.ExampleCH = new UILabel[6];
		word.ExampleButton = new GameObject[12];
		word.WordNameCHPOS = new Transform[6];
		word.Example2POS = new Transform[3];
		// Each example has two sound buttons, as the word has A and B, named by clip: example n asks for 2n+3 and 2n+4.
		for (int i = 0; i < 3; i++)
		{
			string meaning = view + "WordName" + (i + 1) + "CH";
			// Meaning i+1 is the parent of both its examples, so each example label sits under
			// WordName{i+1}CH.
			word.WordNameCH[i] = Build.Label(meaning);
			word.Example2POS[i] = Build.At(view + "Layout/Example2POS" + (i + 1)).transform;
			for (int j = 0; j < 2; j++)
			{
				int n = i * 2 + j;
				string example = meaning + "/Example" + (i + 1) + (j == 0 ? "Name" : "NameCH");
				word.Example[n] = Build.Label(example);
				// Hiding CH before Build.Label adds the label to it keeps each Chinese example
				// line inactive from the start.
				Build.Hidden(example + "/CH");
				word.ExampleCH[n] = Build.Label(example + "/CH");
				// For i = 1, j = 1, n = 3, the buttons are .../WordName2CH/Example2NameCH/9 and
				// /10, stored at ExampleButton[6] and [7].
				word.ExampleButton[n * 2] = Build.Button(example + "/" + (n * 2 + 3));
				word.ExampleButton[n * 2 + 1] = Build.Button(example + "/" + (n * 2 + 4));
				word.WordNameCHPOS[n] = Build.At(view + "Layout/WordNameCHPOS" + (n + 1)).transform;
			}
		}

		word.WordPanelPercentLabel = Build.Label(panel + "PercentLabel");
		Build.Button(panel + "Mark", "撕下", word, "RipoffButton");
		Build.At<UISprite>(panel + "BackGround").spriteName = "人物介面-27";
		word.Leaves = Build.At(panel + "Leaves");
		word.WordLevel = Build.At<UISprite>(panel + "WordLevel").gameObject;
		word.ReadLevel = Build.At<UISprite>(panel + "ReadLevel").gameObject;
		GameObject[] tabs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The tabs are the objects named 1, 2 and 3 under WordPanel; each gets a collider, a
			// sprite and a child Label.
			tabs[i] = Build.At<BoxCollider>(panel + (i + 1)).gameObject;
			Build.At<UISprite>(panel + (i + 1)).spriteName = "e_type01";
			Build.Label(panel + (i + 1) + "/Label");
		}
		word.POS1 = tabs[0];
		word.POS2 = tabs[1];
		word.POS3 = tabs[2];
		word.Pos1Sprite = tabs[0].GetComponent<UISprite>();
		word.Pos2Sprite = tabs[1].GetComponent<UISprite>();
		word.Pos3Sprite = tabs[2].GetComponent<UISprite>();
		// The tab itself has no UILabel, so GetComponentInChildren returns the Label child made in
		// the loop.
		word.Pos1Label = tabs[0].GetComponentInChildren<UILabel>();
		word.Pos2Label = tabs[1].GetComponentInChildren<UILabel>();
		word.Pos3Label = tabs[2].GetComponentInChildren<UILabel>();
		// These names match the sprite set on each tab in the loop.
		word.pos1SpriteName = word.pos2SpriteName = word.pos3SpriteName = "e_type01";
		word._DropAudio = Build.At<AudioSource>(panel + "DropSound");
		word._DropAudio.clip = new AudioClip { name = "WordMenu/Drop" };

		Build.At<UISprite>(camera + "Ripoff/1");
		Build.At<UISprite>(camera + "Ripoff/2");

		word._inputWordName = Build.At<UIInput>(camera + "InputPanel/BoardName");
		word._inputWordName.label = Build.Label(camera + "InputPanel/BoardName/WordNameLabel");
		Build.Label(camera + "InputPanel/BoardNameCH/WordNameCHLabel");
		word.CheckButton = Build.Button(camera + "InputPanel/CheckButton", "确定");
		Build.Button(camera + "InputPanel/BackButton", "取消", word, "inputBackButton");

		word.WrongPanel = Build.Hidden(camera + "WrongPanel");
		Build.Label(camera + "WrongPanel/Label", "拼写错误");
		word.WrongAudioSource = Build.At<AudioSource>(camera + "WrongPanel/Sprite");
		word.WrongAudioSource.clip = new AudioClip { name = "WordMenu/Wrong" };
	}
}
