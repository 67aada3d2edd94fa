/*
 * Builds the vocabulary board for the book and module stored in PlayerPrefs under "ChoiceBook" and
 * "ChoiceModule". Awake loads a KK phonetic text file and two exam lists from GetExamData: the
 * sequence list of words and the choice list. Start creates one board button for each new word and
 * one for each choice entry, and names every button with its entry index. Clicking a button fills
 * the shared card through WordPanelButton or ChoicePanelButton. These set ButtonID, AnswerWord,
 * WordORChoice, SoundAdd and the exampleTemp and wordTemp caches, which ChangePos, Typesetting,
 * Check and the sound handlers read afterwards. When the typed word matches in Check, the button
 * index is appended to a PlayerPrefs list and RipoffTime plays the tear-off animation.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class Word_ButtonClick : MonoBehaviour {

    #region 類別參考
    /// <summary>
    /// Sequence-mode exam for the chosen book and module. Word buttons are named with indexes into
    /// its ExamData, and textTemp is read with the same indexes.
    /// </summary>
    ExamJson _ExamJsonWord;
    /// <summary>
    /// Choice-mode exam. Each choice button's name is the index of its entry in this list's
    /// ExamData.
    /// </summary>
    ExamJson _ExamJsonChoice;
    #endregion

    #region 單字/選擇題清單
    /// <summary>
    /// Holds one slot for each entry of the word exam, in entry order. A slot holds the button made
    /// for that index, or null when the entry repeats the previous English word. Because of this,
    /// the indexes stored in PlayerPrefs can be used directly as list positions.
    /// </summary>
    public List<GameObject> _WordButton = new List<GameObject>();    //單字列表Button
    /// <summary>
    /// Holds one button per choice entry, at the same index as the entry.
    /// </summary>
    public List<GameObject> _ChoiceButton = new List<GameObject>();  //選擇題列表Button
    #endregion

    #region 單字/選擇題 主要物件
    /// <summary>
    /// Position of the next button to create. Awake sets the start, and each button moves it down
    /// by 0.2, first through the word list and then on through the choice list.
    /// </summary>
    private Vector2 BoardPos;
    /// <summary>
    /// Index of the entry that opened the card, parsed from the clicked button's name. ChangePos
    /// reads the entries at this index and at the one or two indexes after it.
    /// </summary>
    private int ButtonID;
    public BoxCollider Range;
    public GameObject WordPanel;
    public GameObject Board;
    public AudioSource _AudioSource;
    public AudioSource _DropAudio;
    /// <summary>
    /// The last English word seen while scanning the word exam. Start uses it to skip an entry
    /// whose word equals the one just before it.
    /// </summary>
    string WordTemp = string.Empty;
    /// <summary>
    /// Holds "Word" or "Choice", set by the two panel handlers. Check uses it to choose the
    /// PlayerPrefs key, and ChangePos uses it to choose the exam list.
    /// </summary>
    public string WordORChoice = string.Empty;
    #endregion

    #region 單字資料物件
    private UILabel WordName;
    private UILabel WordName1CH;
    private UILabel Example1;
    private UILabel Example1CH;
    private UILabel KKPhonetic;
    private UILabel PercentLabel;
    private UILabel inputWordName;
    private UILabel inputWordNameCH;
    public GameObject Ripoff1;
    public GameObject Ripoff2;
    public GameObject WordLevel;
    public GameObject ReadLevel;
    public GameObject MarkButton;
    public GameObject SoundButton;
    public GameObject SoundButton1;
    public GameObject InputPanel;
    public GameObject ScrollView;
    public GameObject POS1;
    public GameObject POS2;
    public GameObject POS3;
    public UISprite BackGround;
    public UIInput _inputWordName;
    /// <summary>
    /// Expected answer for the open card. Check compares it with the lower-cased input and clears
    /// it after a correct answer.
    /// </summary>
    string AnswerWord;
    bool Bingo;
    bool inputOK;
    public GameObject CheckButton;
    public GameObject ButtonTemp;
    Vector2 POSPOS;
    public UISprite Pos1Sprite;
    public UISprite Pos2Sprite;
    public UISprite Pos3Sprite;
    public UILabel Pos1Label;
    public UILabel Pos2Label;
    public UILabel Pos3Label;
    public UILabel WordPanelPercentLabel;
    public UILabel ModuleLabel;
    /// <summary>
    /// Six example labels. Label i shows example i+1, a blank line, then that example's Chinese
    /// translation.
    /// </summary>
    public UILabel[] Example;
    public UILabel[] ExampleCH;
    /// <summary>
    /// The three Chinese meaning labels on the card. Typesetting moves labels 1 and 2 according to
    /// the heights of the examples above them.
    /// </summary>
    public UILabel[] WordNameCH;
    /// <summary>
    /// Example sound buttons. ExampleSound parses each button's name as an integer, so these names
    /// must be numeric.
    /// </summary>
    public GameObject[] ExampleButton;
    /// <summary>
    /// Offset added to the example button number to form the audio clip name. It is 0 for the
    /// clicked entry, 14 for the entry after it and 28 for the entry two after, as set by the panel
    /// handlers and ChangePos.
    /// </summary>
    public int SoundAdd = 0;
    int WordCoune;
    /// <summary>
    /// Number of distinct consecutive English words in the word exam. Start counts it and uses it
    /// to size the percentage groups.
    /// </summary>
    int thisModuleWordCount = 0;
    /// <summary>
    /// English text of the six examples of the entry on display. An empty slot hides its label, and
    /// Typesetting reads it to decide the layout.
    /// </summary>
    string[] exampleTemp = new string[6];    // 暫存例句
    /// <summary>
    /// Chinese meanings of the entry on display. An empty slot hides its label, and Typesetting
    /// skips that meaning group.
    /// </summary>
    string[] wordTemp = new string[3];       // 暫存單字中文
    /// <summary>
    /// Base sprite names of the part-of-speech tabs. The selected tab shows the base name, and each
    /// other tab shows the base name with "a" appended.
    /// </summary>
    public string pos1SpriteName;
    public string pos2SpriteName;
    public string pos3SpriteName;
    #endregion

    #region 落葉物件(單字)
    public GameObject Leaves;
    #endregion

    #region 錯誤警告物件
    public GameObject WrongPanel;
    public AudioSource WrongAudioSource;
    #endregion

    #region KK音標陣列
    int lineCount;
    TextAsset KKResources;
    /// <summary>
    /// Lines of the KK file, filled in order by KK. WordPanelButton indexes this list with
    /// ButtonID, so line n belongs to word entry n.
    /// </summary>
    public List<string> textTemp = new List<string>();
    public List<string> KKWord = new List<string>();
    #endregion

    #region 單字間距敘述
    // 單字與單字間距為 0.2f
    #endregion

    #region 例句物件
    // 定位
    public Transform[] WordNameCHPOS;
    /// <summary>
    /// Anchor positions for the second example of each meaning group. Typesetting offsets from
    /// these according to the height of the first example.
    /// </summary>
    public Transform[] Example2POS;
    #endregion

    #region 書本轉換
    public UISprite BookSprite;
    #endregion




    /// <summary>
    /// Runs before Start. Start's loops read the exam lists and textTemp, so KK and GetExam must
    /// already have run, and the UI lookups here must find their objects before those objects are
    /// hidden.
    /// </summary>
    void Awake()
    {
        #region 讀取KK音標檔案
        // The book name and module name are joined into one key. That key names the KK asset, the
        // exam and, with a suffix, the PlayerPrefs entries for torn items.
        KK(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule"));
        #endregion

        #region 讀取單字檔案
        _ExamJsonWord = GetExamData.Instance.GetExam(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule"), GameMode.Squence);
        _ExamJsonChoice = GetExamData.Instance.GetExam(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule"), GameMode.Choice);
        #endregion

        #region 抓取UI物件
        // These scene paths must exist and be active now. GameObject.Find does not return inactive
        // objects, which is why the panels are hidden only after they are found.
        WordPanel = GameObject.Find("UI Root/Camera/WordPanel");
        Board = GameObject.Find("UI Root/Camera/Board");
        _AudioSource = GameObject.Find("SoundSource").GetComponent<AudioSource>();
        WordName = GameObject.Find("UI Root/Camera/Scroll View/WordName").GetComponent<UILabel>();
        WordName1CH = GameObject.Find("UI Root/Camera/Scroll View/WordName1CH").GetComponent<UILabel>();
        Example1 = GameObject.Find("UI Root/Camera/Scroll View/WordName1CH/Example1Name").GetComponent<UILabel>();
        Example1CH = GameObject.Find("UI Root/Camera/Scroll View/WordName1CH/Example1NameCH").GetComponent<UILabel>();
        KKPhonetic = GameObject.Find("UI Root/Camera/Scroll View/WordName/KKPhonetic").GetComponent<UILabel>();
        PercentLabel = GameObject.Find("UI Root/Camera/WordPanel/PercentLabel").GetComponent<UILabel>();
        Ripoff1 = GameObject.Find("UI Root/Camera/Ripoff/1");
        Ripoff2 = GameObject.Find("UI Root/Camera/Ripoff/2");
        InputPanel = GameObject.Find("UI Root/Camera/InputPanel");
        inputWordName = GameObject.Find("UI Root/Camera/InputPanel/BoardName/WordNameLabel").GetComponent<UILabel>();
        inputWordNameCH = GameObject.Find("UI Root/Camera/InputPanel/BoardNameCH/WordNameCHLabel").GetComponent<UILabel>();
        MarkButton = GameObject.Find("UI Root/Camera/WordPanel/Mark");
        BackGround = GameObject.Find("UI Root/Camera/WordPanel/BackGround").GetComponent<UISprite>();
        SoundButton = GameObject.Find("UI Root/Camera/Scroll View/WordName/SoundButtonA");
        SoundButton1 = GameObject.Find("UI Root/Camera/Scroll View/WordName/SoundButtonB");
        ScrollView = GameObject.Find("UI Root/Camera/Scroll View");
        // The card, the word panel and the input panel start hidden, so only the board is visible
        // until a button is clicked.
        ScrollView.SetActive(false);
        WordPanel.SetActive(false);
        InputPanel.SetActive(false);
        Ripoff1.GetComponent<UISprite>().enabled = false;
        Ripoff2.GetComponent<UISprite>().enabled = false;
        #endregion

        // Starting position of the first board button. Each later button is placed 0.2 below the
        // one before it.
        BoardPos = new Vector2(0f, 0.7111537f);
    }


	/// <summary>
	/// Builds both button lists and restores their torn state. The first loop counts distinct
	/// words, and the second creates buttons and assigns their percentage labels.
	/// </summary>
	void Start () {
        // Percentage assigned to the word buttons. It starts at 10 and rises by 10 after each full
        // group, up to 100.
        int PercentNumber = 10;
        int AddPercent = 0;
        // 計算本關單字數
        for (int i = 0; i < GetExamData.ExamJsonCount; i++)
        {
            // Counts a word only when it differs from the previous entry. Entries for the same
            // word with different parts of speech must be adjacent to count once.
            if (WordTemp != _ExamJsonWord.ExamData[i].English)
            {
                WordTemp = _ExamJsonWord.ExamData[i].English;
                thisModuleWordCount += 1;
            }
        }

        // Splits the words into ten groups, rounding the group size up. For example, 23 words give
        // 2.3, rounded up to 3, so words 1–3 get 10%, words 4–6 get 20%, and words 22–23 get 80%.
        float PercentAdd = thisModuleWordCount / 10f;      // 單字數除10
        double GroupSize = System.Math.Ceiling(PercentAdd);
        AddPercent = 0;

        // Cleared so the second pass sees the first entry as a new word.
        WordTemp = string.Empty;
        for (int i = 0; i < GetExamData.ExamJsonCount; i++)
        {
            // Once a group is full, the next button moves to the next percentage step. The check
            // keeps the value at 100 or below.
            if (AddPercent == GroupSize)
            {
                if (PercentNumber < 100)
                {
                    PercentNumber += 10;
                }
                AddPercent = 0;
            }
            GameObject go = null;
            // For example, entries "run v.", "run n.", "walk v." produce buttons named "0" and
            // "2", and a null slot at index 1.
            if (WordTemp != _ExamJsonWord.ExamData[i].English)    // 判斷若單字與暫存單字相同，則不實體化按鈕
            {
                
                // The same prefab is used for word and choice buttons. Its scale is set explicitly
                // after parenting.
                go = Instantiate(Resources.Load("Prefabs/WordMenu/Board1"), BoardPos, transform.rotation) as GameObject;
                go.transform.parent = GameObject.Find("UI Root/Camera/Board/Word").transform;
                go.transform.localScale = new Vector3(0.04000139f, 0.005670724f, 0f);
                // The button is named with the entry index, so a click can parse it back into
                // ButtonID.
                go.name = i.ToString();
                UILabel goPercentLabel = go.GetComponentInChildren<UILabel>();
                goPercentLabel.text = PercentNumber.ToString() + "%";
                goPercentLabel.gameObject.active = false;
                UILabel goWordLabel = go.GetComponentInChildren<UILabel>();
                goWordLabel.GetComponentInChildren<UILabel>().text = _ExamJsonWord.ExamData[i].English;
                goPercentLabel.gameObject.active = true;
                WordTemp = _ExamJsonWord.ExamData[i].English;
                
                // Only new words get a click handler. Repeated entries are reached through the
                // part-of-speech tabs instead.
                UIEventListener.Get(go).onClick = WordPanelButton;
                BoardPos = new Vector2(0f,BoardPos.y - 0.2f);
                AddPercent += 1;
            
            }
            // Adds null for repeated entries, so positions in _WordButton stay equal to ExamData
            // indexes.
            _WordButton.Add(go);
            // This is set again on every pass, so the check button keeps Check as its click
            // handler.
            UIEventListener.Get(CheckButton).onClick = Check;
        }

        // 用PlayerPrefs來儲存撕毀狀態
        string RipWord = PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "RipWord");
        // The torn list is stored as indexes, each followed by "/". For example, "0/5/" splits
        // into "0", "5" and "", and the loop bound of Length - 1 skips the trailing empty piece.
        string[] RipWordArr = RipWord.Split('/');
        if (RipWord != string.Empty)
        {
            for (int i = 0; i < RipWordArr.Length - 1; i++)
            {
                // Torn buttons use the "單字表-02" sprite. WordPanelButton and ChoicePanelButton
                // check for this sprite to hide the mark button.
                _WordButton[int.Parse(RipWordArr[i])].GetComponent<UIButton>().normalSprite = "單字表-02";
            }
        }
        WordCoune = _ExamJsonWord.ExamData.Count;

        #region 選擇題列表
        // 選擇題列表
        for (int i = 0; i < _ExamJsonChoice.ExamData.Count; i++)
        {
            // Choice buttons continue from the BoardPos left by the word list, but are parented
            // under the Choice board instead of the Word board.
            GameObject go = Instantiate(Resources.Load("Prefabs/WordMenu/Board1"), BoardPos, transform.rotation) as GameObject;
            go.transform.parent = GameObject.Find("UI Root/Camera/Board/Choice").transform;
            go.transform.localScale = new Vector3(0.04000139f, 0.005670724f, 0f);
            go.name = i.ToString();
            UILabel goPercentLabel = go.GetComponentInChildren<UILabel>();
            // Choice buttons show no percentage.
            goPercentLabel.text = string.Empty;
            goPercentLabel.gameObject.active = false;
            UILabel goWordLabel = go.GetComponentInChildren<UILabel>();
            goWordLabel.GetComponentInChildren<UILabel>().text = _ExamJsonChoice.ExamData[i].English;
            goPercentLabel.gameObject.active = true;
            
            UIEventListener.Get(go).onClick = ChoicePanelButton;
           

            BoardPos = new Vector2(0f, BoardPos.y - 0.2f);
            _ChoiceButton.Add(go);
            UIEventListener.Get(CheckButton).onClick = Check;
        }

        // 選擇題列表Button
        string RipChoice = PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "RipChoice");
        // Uses the same "index/" format as the word list, but under its own "RipChoice" key.
        string[] RipChoiceArr = RipChoice.Split('/');
         if (RipChoice != string.Empty)
        {
            for (int i = 0; i < RipChoiceArr.Length - 1; i++)
            {
                // Each index here is a position in _ChoiceButton, which matches the choice
                // ExamData index.
                _ChoiceButton[int.Parse(RipChoiceArr[i])].GetComponent<UIButton>().normalSprite = "單字表-02";
            }
        }
        #endregion

        // 模組名稱
        ModuleLabel.text = PlayerPrefs.GetString("ChoiceModule");

        // 例句按鈕
        for (int i = 0; i < ExampleButton.Length; i++)
        {
            // All example buttons share one handler, which tells them apart by button name.
            UIEventListener.Get(ExampleButton[i]).onClick = ExampleSound;
        }
        

        // 書本轉換
        SwitchBook(PlayerPrefs.GetString("ChoiceBook"));
	}

    /// <summary>
    /// When a card is open, this closes it and restores the board. When only the board is showing,
    /// it loads the "ChoiceLevel" scene.
    /// </summary>
    public void BackButton()
    {
        _AudioSource.Stop();
        // The scroll view position and clip offset are reset to fixed values, so the next card
        // opens at the same scroll position.
        ScrollView.transform.position = new Vector2(-0.7f, -1f);
        ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(283f,520f);
        ScrollView.SetActive(false);
        // An active word panel means a card is open.
        if (WordPanel.active)
        {
            WordPanel.SetActive(false);
            Board.SetActive(true);
            // Tabs go back to their base sprite names, dropping any "a" variant that ChangePos or
            // the panel handlers set.
            Pos1Sprite.spriteName = pos1SpriteName;
            Pos2Sprite.spriteName = pos2SpriteName;
            Pos3Sprite.spriteName = pos3SpriteName;
            POS1.GetComponent<BoxCollider>().enabled = true;
            // Removes the UIButton components added for words with several parts of speech, so the
            // next card starts without them.
            Destroy(POS1.GetComponent<UIButton>());
            Destroy(POS2.GetComponent<UIButton>());
            Destroy(POS3.GetComponent<UIButton>());
        }
        else
        {
            Application.LoadLevel("ChoiceLevel");
        }
    }

    /// <summary>
    /// Fills the card for a word entry. It first writes the clicked entry's text. It then sets up
    /// the part-of-speech tabs, which may replace the meanings and examples with the following
    /// entry's. Finally it sets visibility from wordTemp and exampleTemp, sets the level icons and
    /// the mark button, and lays out the card.
    /// </summary>
    public void WordPanelButton(GameObject Button)
    {
        WordORChoice = "Word";
        ButtonTemp = Button;
        // The button name is the entry index set in Start. int.Parse throws if the name is not
        // numeric.
        ButtonID = int.Parse(Button.name);
        
        // The input panel shows the first Chinese meaning as a hint, and AnswerWord holds the
        // English word that Check expects.
        inputWordNameCH.text = _ExamJsonWord.ExamData[ButtonID].Chinese1;
        AnswerWord = _ExamJsonWord.ExamData[ButtonID].English;
        SoundButton.SetActive(true);
        SoundButton1.SetActive(true);
        POS1.SetActive(true);
        Pos1Label.transform.localPosition = new Vector3(4f, 3f, 0f);
        Pos1Label.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        KKPhonetic.gameObject.active = true;
        WordLevel.SetActive(true);
        BackGround.spriteName = "人物介面-27";
        WordPanel.SetActive(true);
        Leaves.SetActive(true);
        // Copies the text of the first label under the clicked button onto the card.
        WordPanelPercentLabel.text = Button.GetComponentInChildren<UILabel>().text;
        for (int i = 0; i < 3; i++)
        {
            // All meaning labels are turned on here. The empty ones are hidden again after the
            // caches are filled.
            WordNameCH[i].gameObject.active = true;
        }
        WordName.text = _ExamJsonWord.ExamData[ButtonID].English;
        // Reads the KK line at the same index as the entry. The KK file needs at least ButtonID +
        // 1 lines.
        KKPhonetic.text = textTemp[ButtonID];
        WordNameCH[0].text = _ExamJsonWord.ExamData[ButtonID].Chinese1;
        WordNameCH[1].text = _ExamJsonWord.ExamData[ButtonID].Chinese2;
        WordNameCH[2].text = _ExamJsonWord.ExamData[ButtonID].Chinese3; 
        Pos1Label.text = _ExamJsonWord.ExamData[ButtonID].Speech;
        
        // Fills the card from the clicked entry. The multi-part-of-speech branch below overwrites
        // this with the next entry.
        Example[0].text = _ExamJsonWord.ExamData[ButtonID].Example1 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example1CH;
        Example[1].text = _ExamJsonWord.ExamData[ButtonID].Example2 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example2CH;
        Example[2].text = _ExamJsonWord.ExamData[ButtonID].Example3 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example3CH;
        Example[3].text = _ExamJsonWord.ExamData[ButtonID].Example4 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example4CH;
        Example[4].text = _ExamJsonWord.ExamData[ButtonID].Example5 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example5CH;
        Example[5].text = _ExamJsonWord.ExamData[ButtonID].Example6 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example6CH;
        
        //判斷按下的按鈕編號不是最後一個，且兩個單字名稱相同，便出現多詞性。
        if (ButtonID < _ExamJsonWord.ExamData.Count - 1)
        {
            POS1.SetActive(true);
            POS2.SetActive(false);
            POS3.SetActive(false);

            // Word cards use font size 60 on the tabs. Choice cards use 40.
            Pos1Label.fontSize = 60;
            Pos2Label.fontSize = 60;
            // When the next entry has the same English word, that next entry is shown first. POS1
            // gets its part of speech, POS2 gets the clicked entry's, and SoundAdd 14 points
            // example audio at the next entry's clips.
            if (_ExamJsonWord.ExamData[ButtonID].English == _ExamJsonWord.ExamData[ButtonID+1].English)
            {
                SoundAdd = 14;
                POS2.SetActive(true);

                Pos2Label.text = _ExamJsonWord.ExamData[ButtonID].Speech;
                Pos1Label.text = _ExamJsonWord.ExamData[ButtonID+1].Speech;
               

                // Maps parts of speech to tab sprites: "v." to e_type01, "n." to e_type04, "adj."
                // to e_type03 and "adv." to e_type02.
                switch (_ExamJsonWord.ExamData[ButtonID + 1].Speech)
                {
                    case "v.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type01";
                        break;
                    case "n.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type04";
                        break;
                    case "adj.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type03";
                        break;
                    case "adv.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type02";
                        break;
                    default:
                        Pos1Sprite.spriteName = "e_type01";
                        break;
                }
                switch (_ExamJsonWord.ExamData[ButtonID].Speech)
                {
                    case "v.":
                        POS2.GetComponent<UISprite>().spriteName = "e_type01";
                        break;
                    case "n.":
                        POS2.GetComponent<UISprite>().spriteName = "e_type04";
                        break;
                    case "adj.":
                        POS2.GetComponent<UISprite>().spriteName = "e_type03";
                        break;
                    case "adv.":
                        POS2.GetComponent<UISprite>().spriteName = "e_type02";
                        break;
                    default:
                        Pos2Sprite.spriteName = "e_type01";
                        break;
                }
                // The base names are captured after both switches. POS2 then gets its "a" variant,
                // so POS1 appears selected.
                pos1SpriteName = POS1.GetComponent<UISprite>().spriteName;
                pos2SpriteName = POS2.GetComponent<UISprite>().spriteName;
                Pos2Sprite.spriteName = pos2SpriteName + "a";
                // UIButton is added so that ChangePos and BackButton can set normalSprite on these
                // tabs.
                POS2.AddComponent<UIButton>();
                POS1.AddComponent<UIButton>();
                UIEventListener.Get(POS1).onClick = ChangePos;
                UIEventListener.Get(POS2).onClick = ChangePos;

                // Shows the next entry's meanings, matching the POS1 tab that appears selected.
                WordNameCH[0].text = _ExamJsonWord.ExamData[ButtonID+1].Chinese1;
                WordNameCH[1].text = _ExamJsonWord.ExamData[ButtonID+1].Chinese2;
                WordNameCH[2].text = _ExamJsonWord.ExamData[ButtonID+1].Chinese3; 

                Example[0].text = _ExamJsonWord.ExamData[ButtonID + 1].Example1 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example1CH;
                Example[1].text = _ExamJsonWord.ExamData[ButtonID + 1].Example2 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example2CH;
                Example[2].text = _ExamJsonWord.ExamData[ButtonID + 1].Example3 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example3CH;
                Example[3].text = _ExamJsonWord.ExamData[ButtonID + 1].Example4 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example4CH;
                Example[4].text = _ExamJsonWord.ExamData[ButtonID + 1].Example5 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example5CH;
                Example[5].text = _ExamJsonWord.ExamData[ButtonID + 1].Example6 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example6CH;
                // The caches are filled from the same next entry, so visibility and Typesetting
                // follow what is displayed.
                exampleTemp[0] = _ExamJsonWord.ExamData[ButtonID + 1].Example1;
                exampleTemp[1] = _ExamJsonWord.ExamData[ButtonID + 1].Example2;
                exampleTemp[2] = _ExamJsonWord.ExamData[ButtonID + 1].Example3;
                exampleTemp[3] = _ExamJsonWord.ExamData[ButtonID + 1].Example4;
                exampleTemp[4] = _ExamJsonWord.ExamData[ButtonID + 1].Example5;
                exampleTemp[5] = _ExamJsonWord.ExamData[ButtonID + 1].Example6;
                wordTemp[0] = _ExamJsonWord.ExamData[ButtonID + 1].Chinese1;
                wordTemp[1] = _ExamJsonWord.ExamData[ButtonID + 1].Chinese2;
                wordTemp[2] = _ExamJsonWord.ExamData[ButtonID + 1].Chinese3; 
            }
            else
            {
                // Only one part of speech: the extra tab buttons are removed, the POS1 click
                // handler is cleared, and audio uses the clicked entry's clips.
                SoundAdd = 0;
                Destroy(POS1.GetComponent<UIButton>());
                Destroy(POS2.GetComponent<UIButton>());
                Destroy(POS3.GetComponent<UIButton>());
                UIEventListener.Get(POS1).onClick = null;
                POS2.SetActive(false);
                Pos1Label.text = _ExamJsonWord.ExamData[ButtonID].Speech;
                switch (_ExamJsonWord.ExamData[ButtonID].Speech)
                {
                    case "v.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type01";
                        break;
                    case "n.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type04";
                        break;
                    case "adj.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type03";
                        break;
                    case "adv.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type02";
                        break;
                    default:
                        Pos1Sprite.spriteName = "e_type01";
                        break;
                }
                exampleTemp[0] = _ExamJsonWord.ExamData[ButtonID].Example1;
                exampleTemp[1] = _ExamJsonWord.ExamData[ButtonID].Example2;
                exampleTemp[2] = _ExamJsonWord.ExamData[ButtonID].Example3;
                exampleTemp[3] = _ExamJsonWord.ExamData[ButtonID].Example4;
                exampleTemp[4] = _ExamJsonWord.ExamData[ButtonID].Example5;
                exampleTemp[5] = _ExamJsonWord.ExamData[ButtonID].Example6;
                wordTemp[0] = _ExamJsonWord.ExamData[ButtonID].Chinese1;
                wordTemp[1] = _ExamJsonWord.ExamData[ButtonID].Chinese2;
                wordTemp[2] = _ExamJsonWord.ExamData[ButtonID].Chinese3;
                // Stores the base name for later use by BackButton and ChangePos.
                pos1SpriteName = Pos1Sprite.spriteName;

            }

            // If the entry two positions ahead has the same English word, a third tab is added.
            // The bound check keeps ButtonID + 2 within range.
            if (ButtonID < _ExamJsonWord.ExamData.Count - 2 && _ExamJsonWord.ExamData[ButtonID].English == _ExamJsonWord.ExamData[ButtonID + 2].English)
            {
                POS3.SetActive(true);
                Pos3Label.text = _ExamJsonWord.ExamData[ButtonID + 2].Speech;

                switch (_ExamJsonWord.ExamData[ButtonID + 2].Speech)
                {
                    case "v.":
                        Pos3Sprite.spriteName = "e_type01";
                        break;
                    case "n.":
                        Pos3Sprite.spriteName = "e_type04";
                        break;
                    case "adj.":
                        Pos3Sprite.spriteName = "e_type03";
                        break;
                    case "adv.":
                        Pos3Sprite.spriteName = "e_type02";
                        break;
                    default:
                        Pos3Sprite.spriteName = "e_type01";
                        break;
                }
                pos3SpriteName = Pos3Sprite.spriteName;
                // POS3 starts unselected, showing its "a" variant.
                Pos3Sprite.spriteName = pos3SpriteName + "a";
                POS3.AddComponent<UIButton>();
                UIEventListener.Get(POS3).onClick = ChangePos;

            }
        }
        else
        {
            // The last entry has no next entry to compare with, so the card shows a single tab.
            SoundAdd = 0;
            Destroy(POS1.GetComponent<UIButton>());
            Destroy(POS2.GetComponent<UIButton>());
            Destroy(POS3.GetComponent<UIButton>());
            UIEventListener.Get(POS1).onClick = null;
            POS2.SetActive(false);
            POS3.SetActive(false);
            Pos1Label.text = _ExamJsonWord.ExamData[ButtonID].Speech; 
            switch (_ExamJsonWord.ExamData[ButtonID].Speech)
            {
                case "v.":
                    POS1.GetComponent<UISprite>().spriteName = "e_type01";
                    break;
                case "n.":
                    POS1.GetComponent<UISprite>().spriteName = "e_type04";
                    break;
                case "adj.":
                    POS1.GetComponent<UISprite>().spriteName = "e_type03";
                    break;
                case "adv.":
                    POS1.GetComponent<UISprite>().spriteName = "e_type02";
                    break;
                default:
                    Pos1Sprite.spriteName = "e_type01";
                    break;
            }

            exampleTemp[0] = _ExamJsonWord.ExamData[ButtonID].Example1;
            exampleTemp[1] = _ExamJsonWord.ExamData[ButtonID].Example2;
            exampleTemp[2] = _ExamJsonWord.ExamData[ButtonID].Example3;
            exampleTemp[3] = _ExamJsonWord.ExamData[ButtonID].Example4;
            exampleTemp[4] = _ExamJsonWord.ExamData[ButtonID].Example5;
            exampleTemp[5] = _ExamJsonWord.ExamData[ButtonID].Example6;
            wordTemp[0] = _ExamJsonWord.ExamData[ButtonID].Chinese1;
            wordTemp[1] = _ExamJsonWord.ExamData[ButtonID].Chinese2;
            wordTemp[2] = _ExamJsonWord.ExamData[ButtonID].Chinese3;
        }
        
        // 判斷中文翻譯與例句翻譯是否為空值，若是則不顯示
        for (int i = 0; i < 3; i++)
        {
            // Hides meanings with empty text. Labels were turned on earlier in this method, so
            // non-empty ones stay visible.
            if (wordTemp[i] == string.Empty)
            {
                WordNameCH[i].gameObject.active = false;
            }
        }
        // Every example label is explicitly shown or hidden, so no state carries over from the
        // previous card.
        for (int i = 0; i < 6; i++)
        {
            if (exampleTemp[i] == string.Empty)
            {
                Example[i].gameObject.active = false;
            }
            else
            {
                Example[i].gameObject.active = true;
            }
        }
        

        // 判斷等級是否為空，若是則不顯示
        if (_ExamJsonWord.ExamData[ButtonID].ReadLevel != string.Empty)
        {
            ReadLevel.SetActive(true);
            // The read level sprite is "未命名-1-0" followed by the level plus 3. For example, level
            // 2 gives "未命名-1-05". int.Parse throws on text that is not numeric.
            ReadLevel.GetComponent<UISprite>().spriteName = "未命名-1-0" + (int.Parse(_ExamJsonWord.ExamData[ButtonID].ReadLevel) + 3);
        }
        else
        {
            ReadLevel.SetActive(false);
        }

        if (_ExamJsonWord.ExamData[ButtonID].WordLevel != string.Empty)
        {
            WordLevel.SetActive(true);
            // The word level sprite is "人物介面-" followed by the level plus 37. For example, level 1
            // gives "人物介面-38".
            WordLevel.GetComponent<UISprite>().spriteName = "人物介面-" + (int.Parse(_ExamJsonWord.ExamData[ButtonID].WordLevel) + 37);
        }
        else
        {
            WordLevel.SetActive(false);
        }


        // 判斷黏貼玩的按鈕改不改變成空白字體
        if (Button.GetComponent<UIButton>().normalSprite == "單字表-02")
        {
            MarkButton.SetActive(false);
        }
        else
        {
            MarkButton.SetActive(true);
        }

        // Lays out the card once before it is shown. Update repeats the layout while the scroll
        // view stays active.
        Typesetting();
        Board.SetActive(false);
        ScrollView.SetActive(true);
    }

    /// <summary>
    /// Fills the card for a choice entry. The steps match WordPanelButton, but the KK text comes
    /// from the entry itself, there is no third tab, and the tabs are decided after the visibility
    /// checks.
    /// </summary>
    public void ChoicePanelButton(GameObject Button)
    {
        WordORChoice = "Choice";
        // The offset is reset, so example audio uses the clicked entry's clips. Nothing in this
        // method sets it to 14.
        SoundAdd = 0;
        ButtonTemp = Button;
        ButtonID = int.Parse(Button.name);
        
        inputWordNameCH.text = _ExamJsonChoice.ExamData[ButtonID].Chinese1;
        AnswerWord = _ExamJsonChoice.ExamData[ButtonID].English;
        SoundButton.SetActive(true);
        SoundButton1.SetActive(true);
        POS1.SetActive(true);
        // Choice cards use two tabs at most.
        POS3.SetActive(false);
        // Choice cards place and scale the first tab label differently from word cards.
        Pos1Label.transform.localPosition = new Vector3(0.4f, 0.2f, 0f);
        Pos1Label.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        KKPhonetic.gameObject.active = true;
        // WordLevel starts hidden here and is turned on only when the entry has a word level.
        WordLevel.SetActive(false);
        BackGround.spriteName = "人物介面-27";
        WordPanel.SetActive(true);
        Leaves.SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            WordNameCH[i].gameObject.active = true;
        }
        // Choice cards show no percentage.
        WordPanelPercentLabel.text = string.Empty;
        WordName.text = _ExamJsonChoice.ExamData[ButtonID].English;
        // The phonetic text comes from the choice entry, not from textTemp.
        KKPhonetic.text = _ExamJsonChoice.ExamData[ButtonID].KKPhonetic;
        WordNameCH[0].text = _ExamJsonChoice.ExamData[ButtonID].Chinese1;
        WordNameCH[1].text = _ExamJsonChoice.ExamData[ButtonID].Chinese2;
        WordNameCH[2].text = _ExamJsonChoice.ExamData[ButtonID].Chinese3;
        Example[0].text = _ExamJsonChoice.ExamData[ButtonID].Example1 + "\n\n" + _ExamJsonChoice.ExamData[ButtonID].Example1CH;
        Example[1].text = _ExamJsonChoice.ExamData[ButtonID].Example2 + "\n\n" + _ExamJsonChoice.ExamData[ButtonID].Example2CH;
        Example[2].text = _ExamJsonChoice.ExamData[ButtonID].Example3 + "\n\n" + _ExamJsonChoice.ExamData[ButtonID].Example3CH;
        Example[3].text = _ExamJsonChoice.ExamData[ButtonID].Example4 + "\n\n" + _ExamJsonChoice.ExamData[ButtonID].Example4CH;
        Example[4].text = _ExamJsonChoice.ExamData[ButtonID].Example5 + "\n\n" + _ExamJsonChoice.ExamData[ButtonID].Example5CH;
        Example[5].text = _ExamJsonChoice.ExamData[ButtonID].Example6 + "\n\n" + _ExamJsonChoice.ExamData[ButtonID].Example6CH;

        exampleTemp[0] = _ExamJsonChoice.ExamData[ButtonID].Example1;
        exampleTemp[1] = _ExamJsonChoice.ExamData[ButtonID].Example2;
        exampleTemp[2] = _ExamJsonChoice.ExamData[ButtonID].Example3;
        exampleTemp[3] = _ExamJsonChoice.ExamData[ButtonID].Example4;
        exampleTemp[4] = _ExamJsonChoice.ExamData[ButtonID].Example5;
        exampleTemp[5] = _ExamJsonChoice.ExamData[ButtonID].Example6;

        wordTemp[0] = _ExamJsonChoice.ExamData[ButtonID].Chinese1;
        wordTemp[1] = _ExamJsonChoice.ExamData[ButtonID].Chinese2;
        wordTemp[2] = _ExamJsonChoice.ExamData[ButtonID].Chinese3; 

        // 判斷中文翻譯與例句翻譯是否為空值，若是則不顯示
        for (int i = 0; i < 3; i++)
        {
            // Hides meanings with empty text. Labels were turned on earlier in this method.
            if (wordTemp[i] == string.Empty)
            {
                WordNameCH[i].gameObject.active = false;
            }
        }
        for (int i = 0; i < 6; i++)
        {
            if (exampleTemp[i] == string.Empty)
            {
                Example[i].gameObject.active = false;
            }
            else
            {
                Example[i].gameObject.active = true;
            }
        }


        // 判斷等級是否為空，若是則不顯示
        if (_ExamJsonChoice.ExamData[ButtonID].ReadLevel != string.Empty)
        {
            ReadLevel.SetActive(true);
            // Uses the same sprite naming as word cards: the read level plus 3.
            ReadLevel.GetComponent<UISprite>().spriteName = "未命名-1-0" + (int.Parse(_ExamJsonChoice.ExamData[ButtonID].ReadLevel) + 3);
        }
        else
        {
            ReadLevel.SetActive(false);
        }

        if (_ExamJsonChoice.ExamData[ButtonID].WordLevel != string.Empty)
        {
            WordLevel.SetActive(true);
            // Uses the word level plus 37, as word cards do. There is no else branch because
            // WordLevel was already hidden above.
            WordLevel.GetComponent<UISprite>().spriteName = "人物介面-" + (int.Parse(_ExamJsonChoice.ExamData[ButtonID].WordLevel) + 37);
        }


        // 判斷黏貼玩的按鈕改不改變成空白字體
        if (Button.GetComponent<UIButton>().normalSprite == "單字表-02")
        {
            MarkButton.SetActive(false);
        }
        else
        {
            MarkButton.SetActive(true);
        }

        // Unlike word cards, the clicked entry goes on POS1 and the next entry on POS2. The card
        // keeps the clicked entry's text.
        if (ButtonID < _ExamJsonChoice.ExamData.Count - 1)
        {
            Pos1Label.fontSize = 40;
            Pos2Label.fontSize = 40;
            if (_ExamJsonChoice.ExamData[ButtonID].English == _ExamJsonChoice.ExamData[ButtonID + 1].English)
            {
                POS2.SetActive(true);

                Pos2Label.text = _ExamJsonChoice.ExamData[ButtonID + 1].Speech;
                Pos1Label.text = _ExamJsonChoice.ExamData[ButtonID].Speech;


                // Uses the same part-of-speech to sprite mapping as word cards, this time applied
                // to POS2.
                switch (_ExamJsonChoice.ExamData[ButtonID + 1].Speech)
                {
                    case "v.":
                        POS2.GetComponent<UISprite>().spriteName = "e_type01";
                        break;
                    case "n.":
                        POS2.GetComponent<UISprite>().spriteName = "e_type04";
                        break;
                    case "adj.":
                        POS2.GetComponent<UISprite>().spriteName = "e_type03";
                        break;
                    case "adv.":
                        POS2.GetComponent<UISprite>().spriteName = "e_type02";
                        break;
                    default:
                        Pos2Sprite.spriteName = "e_type01";
                        break;
                }
                switch (_ExamJsonChoice.ExamData[ButtonID].Speech)
                {
                    case "v.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type01";
                        break;
                    case "n.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type04";
                        break;
                    case "adj.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type03";
                        break;
                    case "adv.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type02";
                        break;
                    default:
                        Pos1Sprite.spriteName = "e_type01";
                        break;
                }
                // UIButton is added so that ChangePos can set normalSprite when a tab is clicked.
                POS2.AddComponent<UIButton>();
                POS1.AddComponent<UIButton>();
                UIEventListener.Get(POS1).onClick = ChangePos;
                UIEventListener.Get(POS2).onClick = ChangePos;



            }
            else
            {
                // Single part of speech: the tab buttons are removed and POS1's click handler is
                // cleared.
                SoundAdd = 0;
                Destroy(POS1.GetComponent<UIButton>());
                Destroy(POS2.GetComponent<UIButton>());
                Destroy(POS3.GetComponent<UIButton>());
                UIEventListener.Get(POS1).onClick = null;
                POS2.SetActive(false);
                Pos1Label.text = _ExamJsonChoice.ExamData[ButtonID].Speech;
                switch (_ExamJsonChoice.ExamData[ButtonID].Speech)
                {
                    case "v.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type01";
                        break;
                    case "n.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type04";
                        break;
                    case "adj.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type03";
                        break;
                    case "adv.":
                        POS1.GetComponent<UISprite>().spriteName = "e_type02";
                        break;
                    default:
                        Pos1Sprite.spriteName = "e_type01";
                        break;
                }
                
            }
        }
        else
        {
            SoundAdd = 0;
            Destroy(POS1.GetComponent<UIButton>());
            Destroy(POS2.GetComponent<UIButton>());
            Destroy(POS3.GetComponent<UIButton>());
            UIEventListener.Get(POS1).onClick = null;
            POS2.SetActive(false);
            Pos1Label.text = _ExamJsonChoice.ExamData[ButtonID].Speech;
            switch (_ExamJsonChoice.ExamData[ButtonID].Speech)
            {
                case "v.":
                    POS1.GetComponent<UISprite>().spriteName = "e_type01";
                    break;
                case "n.":
                    POS1.GetComponent<UISprite>().spriteName = "e_type04";
                    break;
                case "adj.":
                    POS1.GetComponent<UISprite>().spriteName = "e_type03";
                    break;
                case "adv.":
                    POS1.GetComponent<UISprite>().spriteName = "e_type02";
                    break;
                default:
                    Pos1Sprite.spriteName = "e_type01";
                    break;
            }
        }

        // After any branch, Pos1Sprite is set to "Button".
        Pos1Sprite.spriteName = "Button";

        Board.SetActive(false);
        ScrollView.SetActive(true);
    }

    /// <summary>
    /// Plays an example clip from Resources at "&lt;book&gt;&lt;module&gt;/&lt;word&gt;&lt;n&gt;",
    /// where n is the button number plus SoundAdd. For example, button "3" on a card showing the
    /// next entry (SoundAdd 14) loads the clip ending in "17".
    /// </summary>
    private void ExampleSound(GameObject Button)
    {
        Debug.Log(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "/" + WordName.text + (int.Parse(Button.name) + SoundAdd).ToString());
        // If no asset exists at that path, Resources.Load returns null and the cast leaves the
        // clip null.
        _AudioSource.clip = Resources.Load(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "/" + WordName.text + (int.Parse(Button.name) + SoundAdd).ToString()) as AudioClip;
        _AudioSource.Play();  
    }

    /// <summary>
    /// Plays the current word's clip with suffix "2", from the folder named by book and module. The
    /// word is read from the WordName label.
    /// </summary>
    public void AudioPlay()
    {
         _AudioSource.clip = Resources.Load(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "/" + WordName.text + "2") as AudioClip;
        _AudioSource.Play();       
    }

    /// <summary>
    /// Same as AudioPlay, but loads the clip with suffix "1".
    /// </summary>
    public void AudioPlay1()
    {
        _AudioSource.clip = Resources.Load(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "/" + WordName.text + "1") as AudioClip;
        _AudioSource.Play();       
    }

    /// <summary>
    /// Tear-off animation in four steps of 0.3 s each (1.2 s in total). Step 1 hides the card
    /// content and shows the first tear sprite. Step 2 swaps to the second sprite and clears the
    /// examples. Step 3 hides the sprite. Step 4 marks the button and returns to the board.
    /// </summary>
    IEnumerator RipoffTime(GameObject But)
    {
        yield return new WaitForSeconds(0.3f);
        POS1.SetActive(false);
        POS2.SetActive(false);
        MarkButton.SetActive(false);
        WordLevel.SetActive(false);
        ReadLevel.SetActive(false);
        KKPhonetic.gameObject.active = false;
        BackGround.spriteName = "人物介面-28";
        Ripoff1.GetComponent<UISprite>().enabled = true;
        WordName.text = string.Empty;
        WordName1CH.text = string.Empty;
        SoundButton.SetActive(false);
        SoundButton1.SetActive(false);
        Leaves.SetActive(false);
        // The drop sound plays together with the first tear frame.
        _DropAudio.Play();
        yield return new WaitForSeconds(0.3f);
        Ripoff1.GetComponent<UISprite>().enabled = false;
        BackGround.spriteName = "人物介面-29";
        Ripoff2.GetComponent<UISprite>().enabled = true;
        Example1.text = string.Empty;
        Example1CH.text = string.Empty;
        yield return new WaitForSeconds(0.3f);

        BackGround.spriteName = "人物介面-29";
        Ripoff2.GetComponent<UISprite>().enabled = false;
        yield return new WaitForSeconds(0.3f);
        // The torn sprite is applied to the board button for the rest of the session. Check has
        // already saved the index to PlayerPrefs.
        But.GetComponent<UIButton>().normalSprite = "單字表-02";
        WordPanel.SetActive(false);
        ScrollView.SetActive(false);
        Board.SetActive(true);
    }

    /// <summary>
    /// Opens the input panel in place of the card and stops any playing audio. The label is set to
    /// a prompt, and the value is cleared on the UIInput of the label's parent.
    /// </summary>
    public void RipoffButton()
    {
        ScrollView.SetActive(false);
        InputPanel.SetActive(true);
        _AudioSource.Stop();
        inputWordName.text = "输入单字";
        inputWordName.gameObject.transform.parent.gameObject.GetComponent<UIInput>().value = string.Empty;
    }

    /// <summary>
    /// Returns from the input panel to the card without checking the answer.
    /// </summary>
    public void inputBackButton()
    {
        InputPanel.SetActive(false);
        ScrollView.SetActive(true);
    }
    
    /// <summary>
    /// Compares the lower-cased label text with AnswerWord. AnswerWord is not lower-cased, so the
    /// stored English word must be lower case to match.
    /// </summary>
    public void Check(GameObject go)
    {

        if (AnswerWord == inputWordName.text.ToLower())
        {
            if (WordORChoice == "Word")
            {
                string RipWord = PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "RipWord");
                // Appends "index/" to the list for this book and module. This is the format that
                // Start splits and parses on the next load.
                PlayerPrefs.SetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "RipWord", RipWord + ButtonTemp.name + "/");
            }
            else
            {
                string RipChoice = PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "RipChoice");
                // Choice cards append to the separate "RipChoice" list, which Start reads for
                // _ChoiceButton.
                PlayerPrefs.SetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "RipChoice", RipChoice + ButtonTemp.name + "/");
            }

            // The card is shown again before the animation starts, so the animation plays over it.
            InputPanel.SetActive(false);
            ScrollView.SetActive(true);
            AnswerWord = string.Empty;
            Debug.Log(ButtonTemp.name);
            // ButtonTemp is passed in so the coroutine marks the button that opened this card.
            StartCoroutine(RipoffTime(ButtonTemp));
        }
        else
        {
            // A wrong answer flashes the warning panel and keeps the input panel open for another
            // try.
            StartCoroutine("WrongTimer");
        }
    }

    /// <summary>
    /// Shows the warning panel for 0.5 s while playing the wrong sound and vibrating the device.
    /// </summary>
    IEnumerator WrongTimer()
    {
        WrongPanel.SetActive(true);
        WrongAudioSource.Play();
        Handheld.Vibrate();
        yield return new WaitForSeconds(0.5f);
        WrongPanel.SetActive(false);
    }

    /// <summary>
    /// Tab click handler. The tab name "1", "2" or "3" selects which tab shows its base sprite,
    /// while the others show their "a" variant. The clicked tab's label text is then matched
    /// against the parts of speech of the entries at ButtonID, ButtonID + 1 and ButtonID + 2 to
    /// choose the content and SoundAdd.
    /// </summary>
    void ChangePos(GameObject go)
    {
        // The entries come from the list the open card belongs to, the word list or the choice list.
        ExamJson _ExamJsonWord = WordORChoice == "Word" ? this._ExamJsonWord : _ExamJsonChoice;
        string sendText = string.Empty;
        // Tab GameObjects must be named "1", "2" and "3". Any other name changes no sprite but
        // still runs the content matching below.
        switch (go.name)
        {
            case "1":
                Pos1Sprite.spriteName = pos1SpriteName;
                Pos2Sprite.spriteName = pos2SpriteName + "a";
                Pos3Sprite.spriteName = pos3SpriteName + "a";
                POS1.GetComponent<UIButton>().normalSprite = pos1SpriteName;
                POS2.GetComponent<UIButton>().normalSprite = pos2SpriteName + "a";
                // POS3 is only active when a third entry exists. Otherwise it has no UIButton, so
                // it is updated only while active.
                if (POS3.active)
                {
                    POS3.GetComponent<UIButton>().normalSprite = pos3SpriteName + "a";
                }
                break;
            case "2":
                Pos1Sprite.spriteName = pos1SpriteName + "a";
                Pos2Sprite.spriteName = pos2SpriteName;
                Pos3Sprite.spriteName = pos3SpriteName + "a";
                POS1.GetComponent<UIButton>().normalSprite = pos1SpriteName + "a";
                POS2.GetComponent<UIButton>().normalSprite = pos2SpriteName;
                if (POS3.active)
                {
                    POS3.GetComponent<UIButton>().normalSprite = pos3SpriteName + "a";
                }
                break;
            case "3":
                Pos1Sprite.spriteName = pos1SpriteName + "a";
                Pos2Sprite.spriteName = pos2SpriteName + "a";
                Pos3Sprite.spriteName = pos3SpriteName;
                POS1.GetComponent<UIButton>().normalSprite = pos1SpriteName + "a";
                POS2.GetComponent<UIButton>().normalSprite = pos2SpriteName + "a";
                if (POS3.active)
                {
                    POS3.GetComponent<UIButton>().normalSprite = pos3SpriteName;
                }
                break;
        }

        // The clicked tab's first label holds its part of speech, as written by the panel
        // handlers.
        sendText = go.GetComponentInChildren<UILabel>().text;

        // These checks are independent and run in order, so a later match overrides an earlier
        // one. For example, if both entries are "n.", the ButtonID + 1 content wins and SoundAdd
        // ends at 14.
        if (sendText == _ExamJsonWord.ExamData[ButtonID].Speech)
        {
            SoundAdd = 0;
            WordNameCH[0].text = _ExamJsonWord.ExamData[ButtonID].Chinese1;
            WordNameCH[1].text = _ExamJsonWord.ExamData[ButtonID].Chinese2;
            WordNameCH[2].text = _ExamJsonWord.ExamData[ButtonID].Chinese3;
            Example[0].text = _ExamJsonWord.ExamData[ButtonID].Example1 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example1CH;
            Example[1].text = _ExamJsonWord.ExamData[ButtonID].Example2 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example2CH;
            Example[2].text = _ExamJsonWord.ExamData[ButtonID].Example3 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example3CH;
            Example[3].text = _ExamJsonWord.ExamData[ButtonID].Example4 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example4CH;
            Example[4].text = _ExamJsonWord.ExamData[ButtonID].Example5 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example5CH;
            Example[5].text = _ExamJsonWord.ExamData[ButtonID].Example6 + "\n\n" + _ExamJsonWord.ExamData[ButtonID].Example6CH;
            exampleTemp[0] = _ExamJsonWord.ExamData[ButtonID].Example1;
            exampleTemp[1] = _ExamJsonWord.ExamData[ButtonID].Example2;
            exampleTemp[2] = _ExamJsonWord.ExamData[ButtonID].Example3;
            exampleTemp[3] = _ExamJsonWord.ExamData[ButtonID].Example4;
            exampleTemp[4] = _ExamJsonWord.ExamData[ButtonID].Example5;
            exampleTemp[5] = _ExamJsonWord.ExamData[ButtonID].Example6;
            wordTemp[0] = _ExamJsonWord.ExamData[ButtonID].Chinese1;
            wordTemp[1] = _ExamJsonWord.ExamData[ButtonID].Chinese2;
            wordTemp[2] = _ExamJsonWord.ExamData[ButtonID].Chinese3;
        }
        // This reads the entry at ButtonID + 1 without a bound check. The tabs get this handler
        // only in branches where that entry exists.
        if (sendText == _ExamJsonWord.ExamData[ButtonID+1].Speech)
        {
            SoundAdd = 14;
            WordNameCH[0].text = _ExamJsonWord.ExamData[ButtonID + 1].Chinese1;
            WordNameCH[1].text = _ExamJsonWord.ExamData[ButtonID + 1].Chinese2;
            WordNameCH[2].text = _ExamJsonWord.ExamData[ButtonID + 1].Chinese3;
            Example[0].text = _ExamJsonWord.ExamData[ButtonID + 1].Example1 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example1CH;
            Example[1].text = _ExamJsonWord.ExamData[ButtonID + 1].Example2 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example2CH;
            Example[2].text = _ExamJsonWord.ExamData[ButtonID + 1].Example3 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example3CH;
            Example[3].text = _ExamJsonWord.ExamData[ButtonID + 1].Example4 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example4CH;
            Example[4].text = _ExamJsonWord.ExamData[ButtonID + 1].Example5 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example5CH;
            Example[5].text = _ExamJsonWord.ExamData[ButtonID + 1].Example6 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 1].Example6CH;
            exampleTemp[0] = _ExamJsonWord.ExamData[ButtonID + 1].Example1;
            exampleTemp[1] = _ExamJsonWord.ExamData[ButtonID + 1].Example2;
            exampleTemp[2] = _ExamJsonWord.ExamData[ButtonID + 1].Example3;
            exampleTemp[3] = _ExamJsonWord.ExamData[ButtonID + 1].Example4;
            exampleTemp[4] = _ExamJsonWord.ExamData[ButtonID + 1].Example5;
            exampleTemp[5] = _ExamJsonWord.ExamData[ButtonID + 1].Example6;
            wordTemp[0] = _ExamJsonWord.ExamData[ButtonID + 1].Chinese1;
            wordTemp[1] = _ExamJsonWord.ExamData[ButtonID + 1].Chinese2;
            wordTemp[2] = _ExamJsonWord.ExamData[ButtonID + 1].Chinese3;
        }
        // The third entry is used only when it is in range, matches the tab's part of speech and
        // has the same English word as the clicked entry.
        if (ButtonID < _ExamJsonWord.ExamData.Count - 2 && sendText == _ExamJsonWord.ExamData[ButtonID + 2].Speech && _ExamJsonWord.ExamData[ButtonID].English == _ExamJsonWord.ExamData[ButtonID + 2].English)
        {
            SoundAdd = 28;
            WordNameCH[0].text = _ExamJsonWord.ExamData[ButtonID + 2].Chinese1;
            WordNameCH[1].text = _ExamJsonWord.ExamData[ButtonID + 2].Chinese2;
            WordNameCH[2].text = _ExamJsonWord.ExamData[ButtonID + 2].Chinese3;
            Example[0].text = _ExamJsonWord.ExamData[ButtonID + 2].Example1 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 2].Example1CH;
            Example[1].text = _ExamJsonWord.ExamData[ButtonID + 2].Example2 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 2].Example2CH;
            Example[2].text = _ExamJsonWord.ExamData[ButtonID + 2].Example3 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 2].Example3CH;
            Example[3].text = _ExamJsonWord.ExamData[ButtonID + 2].Example4 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 2].Example4CH;
            Example[4].text = _ExamJsonWord.ExamData[ButtonID + 2].Example5 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 2].Example5CH;
            Example[5].text = _ExamJsonWord.ExamData[ButtonID + 2].Example6 + "\n\n" + _ExamJsonWord.ExamData[ButtonID + 2].Example6CH;
            exampleTemp[0] = _ExamJsonWord.ExamData[ButtonID + 2].Example1;
            exampleTemp[1] = _ExamJsonWord.ExamData[ButtonID + 2].Example2;
            exampleTemp[2] = _ExamJsonWord.ExamData[ButtonID + 2].Example3;
            exampleTemp[3] = _ExamJsonWord.ExamData[ButtonID + 2].Example4;
            exampleTemp[4] = _ExamJsonWord.ExamData[ButtonID + 2].Example5;
            exampleTemp[5] = _ExamJsonWord.ExamData[ButtonID + 2].Example6;
            wordTemp[0] = _ExamJsonWord.ExamData[ButtonID + 2].Chinese1;
            wordTemp[1] = _ExamJsonWord.ExamData[ButtonID + 2].Chinese2;
            wordTemp[2] = _ExamJsonWord.ExamData[ButtonID + 2].Chinese3;
        }
        // Hides meanings whose text is empty for the entry now shown.
        for (int i = 0; i < 3; i++)
        {
            if (wordTemp[i] == string.Empty)
            {
                WordNameCH[i].gameObject.active = false;
            }
        }
        // Shows or hides each example from the refreshed cache.
        for (int i = 0; i < 6; i++)
        {
            if (exampleTemp[i] == string.Empty)
            {
                Example[i].gameObject.active = false;
            }
            else
            {
                Example[i].gameObject.active = true;
            }
        }
    }

    /// <summary>
    /// Reads the KK asset twice: once to count its lines, then again to append that many lines to
    /// textTemp. lineCount is a field that is never reset and textTemp only grows, so this expects
    /// a single call per instance, which Awake provides.
    /// </summary>
    void KK(string FileName)
    {
        // A missing asset loads as null, so reading its text on the next line throws.
        KKResources = (TextAsset)Resources.Load("KK/" + FileName, typeof(TextAsset));
        StringReader strReader = new StringReader(KKResources.text);

        // Counts lines until ReadLine returns null. A trailing newline does not add an extra line.
        while (strReader.ReadLine() != null)
        {
            lineCount += 1;
        }

        // A new reader starts again from the first line, because the first reader has reached the
        // end of the text.
        strReader = new StringReader(KKResources.text);
        for (int i = 0; i < lineCount; i++)
        {
            textTemp.Add(strReader.ReadLine());
        }
    }

    /// <summary>
    /// Repeats the layout every frame while the card is visible, so positions follow the current
    /// label heights.
    /// </summary>
    void Update()
    {
        if (ScrollView.active)
        {
            Typesetting();
        }
        // The Space key clears the torn-word list for this book and module. The torn-choice list
        // is kept. Buttons already showing the torn sprite keep it until the scene loads again.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayerPrefs.SetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "RipWord", string.Empty);
        }
    }

    /// <summary>
    /// Each meaning i owns examples 2i and 2i+1. If example 2i has text, example 2i+1 is placed
    /// relative to Example2POS[i] according to the height of example 2i. The next meaning label is
    /// then placed relative to WordNameCHPOS[2i+1] according to the height of example 2i+1.
    /// </summary>
    void Typesetting()
    {
        for (int i = 0; i < 3; i++)
        {
            // Meaning groups with no Chinese text are skipped, so their labels keep their current
            // positions.
            if (wordTemp[i] != string.Empty)
            {
                if (exampleTemp[i * 2] != string.Empty)
                {
                    // Maps the first example's height to a vertical offset. For example, 120 gives
                    // +80, 180 gives 0 and 360 gives -120. Heights not listed leave example 2i+1
                    // where it was.
                    switch (Example[i * 2].height)
                    {
                        case 120:
                            Example[i * 2 + 1].transform.localPosition = new Vector2(Example2POS[i].transform.localPosition.x, Example2POS[i].transform.localPosition.y + 80);
                            break;
                        case 160:
                            Example[i * 2 + 1].transform.localPosition = new Vector2(Example2POS[i].transform.localPosition.x, Example2POS[i].transform.localPosition.y + 20);
                            break;
                        case 180:
                            Example[i * 2 + 1].transform.localPosition = new Vector2(Example2POS[i].transform.localPosition.x, Example2POS[i].transform.localPosition.y);
                            break;
                        case 200:
                            Example[i * 2 + 1].transform.localPosition = new Vector2(Example2POS[i].transform.localPosition.x, Example2POS[i].transform.localPosition.y - 20);
                            break;
                        case 240:
                            Example[i * 2 + 1].transform.localPosition = new Vector2(Example2POS[i].transform.localPosition.x, Example2POS[i].transform.localPosition.y - 40);
                            break;
                        case 280:
                            Example[i * 2 + 1].transform.localPosition = new Vector2(Example2POS[i].transform.localPosition.x, Example2POS[i].transform.localPosition.y - 60);
                            break;
                        case 320:
                            Example[i * 2 + 1].transform.localPosition = new Vector2(Example2POS[i].transform.localPosition.x, Example2POS[i].transform.localPosition.y - 80);
                            break;
                        case 360:
                            Example[i * 2 + 1].transform.localPosition = new Vector2(Example2POS[i].transform.localPosition.x, Example2POS[i].transform.localPosition.y - 120);
                            break;
                    }
                    // The last meaning (i = 2) has no following meaning label to move.
                    if (i < 2)
                    {
                        // Unlisted heights use the anchor as it is. For example, a height of 200
                        // places the next meaning 40 below WordNameCHPOS[2i+1].
                        switch (Example[i * 2 + 1].height)
                        {
                            case 160:
                                WordNameCH[i + 1].transform.localPosition = new Vector2(WordNameCHPOS[i * 2 + 1].transform.localPosition.x, WordNameCHPOS[i * 2 + 1].transform.localPosition.y - 20);
                                break;
                            case 180:
                                WordNameCH[i + 1].transform.localPosition = new Vector2(WordNameCHPOS[i * 2 + 1].transform.localPosition.x, WordNameCHPOS[i * 2 + 1].transform.localPosition.y - 20);
                                break;
                            case 200:
                                WordNameCH[i + 1].transform.localPosition = new Vector2(WordNameCHPOS[i * 2 + 1].transform.localPosition.x, WordNameCHPOS[i * 2 + 1].transform.localPosition.y - 40);
                                break;
                            case 220:
                                WordNameCH[i + 1].transform.localPosition = new Vector2(WordNameCHPOS[i * 2 + 1].transform.localPosition.x, WordNameCHPOS[i * 2 + 1].transform.localPosition.y - 60);
                                break;
                            case 280:
                                WordNameCH[i + 1].transform.localPosition = new Vector2(WordNameCHPOS[i * 2 + 1].transform.localPosition.x, WordNameCHPOS[i * 2 + 1].transform.localPosition.y - 120);
                                break;
                            case 320:
                                WordNameCH[i + 1].transform.localPosition = new Vector2(WordNameCHPOS[i * 2 + 1].transform.localPosition.x, WordNameCHPOS[i * 2 + 1].transform.localPosition.y - 80);
                                break;
                            default:
                                WordNameCH[i + 1].transform.localPosition = WordNameCHPOS[i * 2 + 1].transform.localPosition;
                                break;
                        }
                    }
                }
                else
                {
                    // If the group has no first example, the next meaning goes to the even-index
                    // anchor WordNameCHPOS[2i].
                    if (i < 2)
                    {
                        WordNameCH[i + 1].transform.localPosition = WordNameCHPOS[i * 2].transform.localPosition;
                    }
                }
            }
            
        }
    }
    
    /// <summary>
    /// Sets the book sprite for "Book1" through "Book5". Any other book name leaves the sprite
    /// unchanged.
    /// </summary>
    void SwitchBook(string Book)
    {
        switch (Book)
        {
            case "Book1":
                BookSprite.spriteName = "關卡選單-02";
                break;
            case "Book2":
                BookSprite.spriteName = "關卡選單-03";
                break;
            case "Book3":
                BookSprite.spriteName = "關卡選單-04";
                break;
            case "Book4":
                BookSprite.spriteName = "關卡選單-05";
                break;
            case "Book5":
                BookSprite.spriteName = "關卡選單-06";
                break;
        }
    }
}
