/*
 * Runs one round of a listening quiz in a Unity scene. Awake binds UI labels, sprites, panels and
 * audio sources by scene path. Start builds the word pools for the chosen book, module and percent
 * from exam data and PlayerPrefs. GameStartButton starts a spoken countdown that calls GameStart,
 * which plays the first word's audio and starts the one-second Timer; Next swaps in a fresh
 * HearingWordInit component for each later word. When Time reaches 0, GameEnd scores the round
 * against the pass mark, records passes and best scores in PlayerPrefs, and runs the victory
 * animation that may unlock the book's next module.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HearGame : MonoBehaviour
{
    #region VARIABLE
    /// <summary>
    /// Points per correct answer, shown in PointLabel. The Combo setter overwrites it with 1, 2, 3,
    /// 4, 6 or 10 by combo tier, so the starting 6 lasts only until Combo is first set.
    /// </summary>
    public int BonusScore = 6;
    public int CurrentComboEffect = 1;
    public int index;
    public ExamJson _ExamJson;
    /// <summary>
    /// PauseGame sets this and ContinueGame clears it. A Timer tick that finishes while it is set
    /// does not schedule the next tick.
    /// </summary>
    private bool Pause;
    public Transform EffectParent;
    public Camera _UICamera;
    public Vector2 CurrentPos = Vector2.zero;
    #endregion
    #region SOUND VARIABLE
    public string ButtonAudioClip = string.Empty;
    #endregion

    #region GAME OBJECT VARIABLE
    //UI 視覺
    public static HearGame Instance;
    private int _Combo;
    private int _Score;
    public UILabel ScoreLabel;
    public UILabel PointLabel;
    public UILabel ResultLabel;
    public UILabel LevelLabel;
    public UILabel ModeLabel;
    public UILabel GameStartNumberLabel;
    public UILabel PassLabel;
    public UILabel TypeLabel;
    /// <summary>
    /// Round length in seconds. Each tick shrinks timeIn's x scale by 6.29, so a full 60-second
    /// round takes 377.4 off the bar.
    /// </summary>
    private int _Time = 60;
    public GameObject timeIn;
    //音源部分
    public AudioSource _AudioSource;
    public AudioSource WrongAudioSource;
    public AudioSource ButtonAudioSource;
    public AudioSource BeginAudioSource;
    public AudioSource UnlockedAudio;
    public AudioSource VitoryAudio;

    //Panel 部分
    public GameObject WrongPanel;
    public GameObject GameEndPanel;
    public GameObject GameExplan;
    public GameObject GamePausePanel;
    public GameObject ComboSheet;
    public GameObject GameStartPanel;
    public GameObject Victory;
    public GameObject _ComboSprite1;
    public GameObject UnlockedPanel;
    public GameObject Unlocked;

    //UISprite
    public UISprite ComboSprite1;
    public UISprite ComboSprite2;
    public UISprite ComboSprite3;
    //暫停遊戲狀態說明
    public UILabel PauseBook;
    public UILabel PauseModule;
    public UILabel PauseMode;
    public UILabel PauseCurrentPercent;
    //遊戲結束狀態說明
    public UILabel EndBook;
    public UILabel EndModule;
    public UILabel EndMode;
    public UILabel EndPercent;
    //遊戲開始狀態說明
    public UILabel StartBook;
    public UILabel StartModule;
    public UILabel StartMode;
    public UILabel StartPercent;
    #endregion
    #region LOGIC VARIABLE
    //當前程度是此模塊的總單字個數的幾成
    public int PercentNum;

    //此模塊總單字數
    private int thisModuleNum;

    //HearingWordInit.C#的WordDisplay的計數變數
    private int entryIndex;
    private int WordCount;

    //此模塊不重複單字個數
    public List<ExamWord> thisPercentWord = new List<ExamWord>();
    /// <summary>
    /// All entries up to the chosen percent. Once thisPercentWord is empty, questions are drawn
    /// from here at random, with repeats.
    /// </summary>
    public List<ExamWord> thisPercentAllWord = new List<ExamWord>();
    private int thisModuleWordCount;

    //此模塊通關紀錄資料
    private string thisModulePassData;
    /// <summary>
    /// This module's pass tags, split on '/'. VictoryTimer checks the first one or two against the
    /// module's Pass string.
    /// </summary>
    private string[] PassOver;

    //效果
    public Vector3 AlphaScaleEffectTo = new Vector3();
    public Vector3 AlphaScaleCircleTo = new Vector3();
    public bool isPlayTween;
    public bool isPlayCircle;
    #endregion

    #region JSON VARIABLE -- REMOVE

    //Json檔裡及時儲存單字
    private string lastWord = string.Empty;
    /// <summary>
    /// Countdown value shown on the start panel. GameStartTimer counts it from 3 down to 1.
    /// </summary>
    private int _StartNumber = 3;
    private int PassScore;
    public UILabel UnlockedLevelLabel;

    public GameObject NextGameButton;
    #endregion

    #region Coroutine
    /// <summary>
    /// Moves the digit up by 0.04 world units for 0.1 seconds and then back. Overlapping runs each
    /// undo only their own offset, so the sprite returns to its starting height.
    /// </summary>
    IEnumerator ComboNumberJump(GameObject Sprite1)
    {
        Sprite1.transform.position = new Vector3(Sprite1.transform.position.x,
                                                Sprite1.transform.position.y + 0.04f,
                                                Sprite1.transform.position.z);
        yield return new WaitForSeconds(0.1f);
        Sprite1.transform.position = new Vector3(Sprite1.transform.position.x,
                                                Sprite1.transform.position.y - 0.04f,
                                                Sprite1.transform.position.z);

    }
    #endregion

    #region GETTER SETTER

    public int Combo
    {
        get
        {
            return _Combo;
        }
        set
        {
            _Combo = value;
            // A combo of zero or below hides the whole combo display.
            if (value <= 0)
                ComboSheet.SetActive(false);
            else
                ComboSheet.SetActive(true);

            // Tiers are six wide up to 30. A combo of 13 lands in the third tier: BonusScore 3,
            // clip din3, effect 3. Any combo above 30 gives 10 points.
            if (value <= 6)
            {
                BonusScore = 1;
                ButtonAudioClip = "din1";
                CurrentComboEffect = 1;
            }
            else if (value <= 12)
            {
                BonusScore = 2;
                ButtonAudioClip = "din2";
                CurrentComboEffect = 2;
            }
            else if (value <= 18)
            {
                BonusScore = 3;
                ButtonAudioClip = "din3";
                CurrentComboEffect = 3;
            }
            else if (value <= 24)
            {
                BonusScore = 4;
                ButtonAudioClip = "din4";
                CurrentComboEffect = 4;
            }
            else if (value <= 30)
            {
                BonusScore = 6;
                ButtonAudioClip = "din5";
                CurrentComboEffect = 5;
            }
            else
            {
                BonusScore = 10;
                ButtonAudioClip = "din6";
                CurrentComboEffect = 6;
            }

            // Values below 10 use the single-digit sprite. Values of 100 or more match neither
            // branch and leave the digits as they were, though the jump still plays.
            if (value < 10)
            {
                _ComboSprite1 = ComboSprite1.gameObject;
                ComboSprite1.enabled = true;
                ComboSprite1.spriteName = "combo_number" + value;
                ComboSprite2.enabled = false;
                ComboSprite3.enabled = false;
            }
            else if (value < 100)
            {
                ComboSprite1.enabled = false;
                ComboSprite2.enabled = true;
                // The jump coroutine is switched to the ones-digit sprite of the two-digit
                // display. It is switched back when the combo drops below 10.
                _ComboSprite1 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/99/1");
                ComboSprite3.enabled = true;
                // For 47, 47 % 10 gives 7 for the ones digit and (47 - 7) / 10 gives 4 for the
                // tens digit.
                ComboSprite2.spriteName = "combo_number" + value % 10;//個位數
                ComboSprite3.spriteName = "combo_number" + ((value % 100) - value % 10) / 10;//十位數
            }
            StartCoroutine(ComboNumberJump(_ComboSprite1));

            PointLabel.text = BonusScore.ToString();
        }
    }

    public int Time
    {
        get
        {
            return _Time;
        }
        set
        {
            _Time = value;
            // Only the exact value 0 calls GameEnd. Timer reaches it one step at a time through
            // this setter.
            if (value == 0)
            {
                GameEnd();
            }

        }
    }

    public int Score
    {
        get
        {
            return _Score;
        }
        set
        {

            _Score = value;
            // GameEnd parses this label back to save the best score, so the label must stay in
            // step with _Score.
            ScoreLabel.text = _Score.ToString();
        }
    }

    #endregion

    #region DEFAULT
    void Awake()
{
	// Each load of the HearingGame scene replaces this with that scene's instance.
	Instance = this;

    // GameObject.Find returns only active objects, so these panels must be active in the scene
    // when Awake runs. Awake keeps the references and hides the panels at the end.
    TypeLabel = GameObject.Find("UI Root/Camera/Top/TypeSheet/TypeLabel").GetComponent<UILabel>();
        //物件抓取部分
        ScoreLabel = GameObject.Find("UI Root/Camera/Top/ScoreSheet/ScoreLabel").GetComponent<UILabel>();
        PointLabel = GameObject.Find("UI Root/Camera/Top/ScoreSheet/PointLabel").GetComponent<UILabel>();
        LevelLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/LevelLabel").GetComponent<UILabel>();
        ModeLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/ModeLabel").GetComponent<UILabel>();
        ResultLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/ResultPointsLabel").GetComponent<UILabel>();

        _AudioSource = GameObject.Find("SoundSource").GetComponent<AudioSource>();
        BeginAudioSource = GameObject.Find("BeginAudioSource").GetComponent<AudioSource>();
        WrongAudioSource = GameObject.Find("UI Root/Camera/WrongPanel/Sprite").GetComponent<AudioSource>();
        ButtonAudioSource = GameObject.Find("ButtonSource").GetComponent<AudioSource>();

        //GameObject Panel部分
        WrongPanel = GameObject.Find("UI Root/Camera/WrongPanel");
        GameEndPanel = GameObject.Find("UI Root/Camera/GameEndPanel");
        GamePausePanel = GameObject.Find("UI Root/Camera/GamePausePanel");
        GameExplan = GameObject.Find("UI Root/Camera/GameExplan");
        GameStartPanel = GameObject.Find("UI Root/Camera/GameStart");
        GameStartNumberLabel = GameObject.Find("UI Root/Camera/GameStart/BackGround/Number").GetComponent<UILabel>();

        // Starts on the single-digit sprite. The Combo setter switches it to the ones sprite of
        // the two-digit display at 10 and above.
        _ComboSprite1 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/9/1");
        ComboSprite1 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/9/1").GetComponent<UISprite>();
        ComboSprite2 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/99/1").GetComponent<UISprite>();
        ComboSprite3 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/99/10").GetComponent<UISprite>();
        ComboSheet = GameObject.Find("UI Root/Camera/Top/ComboSheet");
        Victory = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/Victory");
        PassLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/PassPointsLabel").GetComponent<UILabel>();
        timeIn = GameObject.Find("UI Root/Camera/Top/TimeSheet/TimeLine");

        UnlockedPanel = GameObject.Find("UI Root/Camera/UnlockedPanel");

        UnlockedPanel.SetActive(false);
        WrongPanel.SetActive(false);
        GameEndPanel.SetActive(false);
        ComboSheet.SetActive(false);
        GameStartPanel.SetActive(false);
        GamePausePanel.SetActive(false);

        // Only the single-digit sprite shows until the combo reaches 10.
        ComboSprite2.enabled = false;
        ComboSprite3.enabled = false;
    }

    void Start()
    {
        // Writes the pass tags from Resources/Json/Pass to PlayerPrefs on every Start, before the
        // module's tags are read back below. Only keys of the form Book1Module2PassData are
        // written; other book and module pairs read whatever is already stored.
        PassToObject();

		thisModulePassData = PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "PassData");
        PassOver = thisModulePassData.Split('/');

        // The key is ChoiceBook followed by ChoiceModule, the same prefix used for the pass, audio
        // and score keys.
        _ExamJson = GetExamData.Instance.GetExam(PlayerPrefs.GetString("ChoiceBook")+PlayerPrefs.GetString("ChoiceModule"),GameMode.Squence);


        // Counts runs of the same English word, so a word counts once only if its entries are
        // adjacent. The bound comes from GetExamData.ExamJsonCount.
        for (int i = 0; i < GetExamData.ExamJsonCount; i++)
        {
            if (lastWord != _ExamJson.ExamData[i].English)
            {
                lastWord = _ExamJson.ExamData[i].English;
                thisModuleWordCount++;
            }
        }

        // The number of distinct words in one 10% step, rounded up: 57 distinct words gives 6,
        // and fewer than ten words give 1.
        thisModuleNum = Mathf.CeilToInt(thisModuleWordCount / 10f);

        // Number of distinct words covered at the chosen percent, at most all of them. Example:
        // 57 words at ChoicePercent 30 gives 6 * (30 / 10) = 18, and at 100 gives 57. A percent
        // that is not a multiple of 10 is truncated to the step below.
        PercentNum = Mathf.Min(Mathf.CeilToInt(thisModuleWordCount / 10f) * (PlayerPrefs.GetInt("ChoicePercent") / 10), thisModuleWordCount);

        // Reset so that the first entry in the loop below counts as a new word.
        lastWord = string.Empty;

        // Walks entries from the start until PercentNum distinct words are collected, keeping
        // every entry of each word. The loop has no bound on entryIndex. If PercentNum is larger
        // than the distinct words available, it indexes past ExamData. If PercentNum is 0, the
        // list stays empty.
        while (WordCount != PercentNum)
        {
            // The loop stops right after the first entry of the PercentNum-th word. With 18 words
            // wanted, words 1 to 17 keep all their adjacent entries and word 18 keeps only its
            // first.
            if (_ExamJson.ExamData[entryIndex].English != lastWord)
            {
                WordCount ++ ;
                lastWord = _ExamJson.ExamData[entryIndex].English;
            }
            thisPercentAllWord.Add(_ExamJson.ExamData[entryIndex]);
            entryIndex++;
        }

        WordCount = 0;
        lastWord = string.Empty;

        // Walks thisPercentAllWord backwards from its last entry to collect the newest
        // thisModuleNum words, which is the last 10% step. The last word reached gets only one
        // entry, its final one in list order. At 30% of 57 words, this takes words 18 down to 13.
        entryIndex = thisPercentAllWord.Count - 1;

        while (WordCount != thisModuleNum)
        {
            if (thisPercentAllWord[entryIndex].English != lastWord)
            {
                WordCount++;
                lastWord = thisPercentAllWord[entryIndex].English;
            }
            thisPercentWord.Add(thisPercentAllWord[entryIndex]);
            entryIndex--;
        }

        // Converts the stored Gamemode number, 0 to 3, into the mode name shown on the pause,
        // start and end panels.
        string Gamemode = string.Empty;
        switch (PlayerPrefs.GetInt("Gamemode"))
        {
            case 0:
                Gamemode = "听力";
                break;
            case 1:
                Gamemode = "汉译英";
                break;
            case 2:
                Gamemode = "配对";
                break;
            case 3:
                Gamemode = "短语";
                break;
        }
        PauseBook.text = StartBook.text = EndBook.text = PlayerPrefs.GetString("ChoiceBook");
        PauseModule.text = StartModule.text = EndModule.text = PlayerPrefs.GetString("ChoiceModule");
        PauseMode.text = StartMode.text = EndMode.text = Gamemode;
        PauseCurrentPercent.text = StartPercent.text = EndPercent.text = PlayerPrefs.GetInt("ChoicePercent") + "%";

        // The pass mark is fixed at 120 and read back from the label, so PassScore matches the
        // displayed value.
        PassLabel.text = "120";
        PassScore = int.Parse(PassLabel.text);
    }
#endregion

    #region Private Method
    //遊戲開始
    void GameStart()
    {
        // Timer is started by name so that StopCoroutine("Timer") in GamePause can stop it.
        GameStartPanel.SetActive(false);
        GetNextQuestion();

        StartCoroutine("Timer");
    }

    public void Next()
    {
        // Destroy takes effect at the end of the frame, so the old HearingWordInit still exists
        // while GetNextQuestion adds the new one. index counts the words asked after the first.
        Destroy(gameObject.GetComponent<HearingWordInit>());
        index++;
        GetNextQuestion();
    }
    public void GetNextQuestion()
    {
        int rand = 0;
        gameObject.AddComponent<HearingWordInit>();
        // Entries from the newest step come first, and each is removed once asked. One word can
        // have several entries, so it may be asked more than once before this pool is empty.
        if (thisPercentWord.Count > 0)
        {
            rand = UnityEngine.Random.Range(0, thisPercentWord.Count);
            HearingWordInit.Instance.Word = thisPercentWord[rand].English;
            TypeLabel.text = string.Empty;

            // The audio path under Resources is the book and module, a slash, the English word and
            // the suffix 2. A missing clip loads as null.
            _AudioSource.clip = Resources.Load(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "/" + thisPercentWord[rand].English + "2") as AudioClip;
            _AudioSource.Play();

            thisPercentWord.RemoveAt(rand);
        }
        else
        {
            // Fallback: any entry up to the chosen percent, without removal, so questions keep
            // coming for the rest of the round.
            rand = UnityEngine.Random.Range(0, thisPercentAllWord.Count);
            HearingWordInit.Instance.Word = thisPercentAllWord[rand].English;
            TypeLabel.text = string.Empty;

            _AudioSource.clip = Resources.Load(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "/" + thisPercentAllWord[rand].English + "2") as AudioClip;
            _AudioSource.Play();
        }
        // Runs after Word is set, so the new component starts with this question's word.
        HearingWordInit.Instance.Init();
    }

    /// <summary>
    /// Level1 turns the scale tween off, and Level2 scales to 1.3 without the circle. Levels 3 to 6
    /// add 0.2 to the scale and 100 to the circle target at each step; Level5 gives 1.9 and 300.
    /// AlphaScaleCircleTo is not reset, so it keeps its last value while the circle is off.
    /// </summary>
    void SetEffectLevel(GameEffect e)
    {
        //Alpha
        AlphaScaleEffectTo = new Vector3(1, 1, 1);
        isPlayTween = true;
        isPlayCircle = false;

        switch (e)
        {
            case GameEffect.Level1:
                isPlayTween = false;
                break;
            case GameEffect.Level2:
                AlphaScaleEffectTo = new Vector3(1.3f, 1.3f, 1.3f);
                break;
            case GameEffect.Level3:
                AlphaScaleEffectTo = new Vector3(1.5f, 1.5f, 1.5f);
                AlphaScaleCircleTo = new Vector3(100, 100, 100);
                isPlayCircle = true;
                break;
            case GameEffect.Level4:
                AlphaScaleEffectTo = new Vector3(1.7f, 1.7f, 1.7f);
                AlphaScaleCircleTo = new Vector3(200, 200, 200);
                isPlayCircle = true;
                break;
            case GameEffect.Level5:
                AlphaScaleEffectTo = new Vector3(1.9f, 1.9f, 1.9f);
                AlphaScaleCircleTo = new Vector3(300, 300, 300);
                isPlayCircle = true;
                break;
            case GameEffect.Level6:
                AlphaScaleEffectTo = new Vector3(2.1f, 2.1f, 2.1f);
                AlphaScaleCircleTo = new Vector3(400, 400, 400);
                isPlayCircle = true;
                break;
        }
    }
    #endregion

    #region Coroutines
    /// <summary>
    /// Each run waits one second, takes one off Time and, unless paused, starts the next run by
    /// name. The tick that reaches 0 ends the round through the Time setter, and the run after it
    /// finds Time at 0 and stops.
    /// </summary>
    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1);
        if (Time > 0)
        {
            Time--;
            if (!Pause)
            {
                timeIn.transform.localScale = new Vector3(timeIn.transform.localScale.x - 6.29f,timeIn.transform.localScale.y,timeIn.transform.localScale.z);
                StartCoroutine("Timer");
            }
        }
    }

    IEnumerator VictoryTimer()
    {
        // Shrinks the Victory sprite from the 3.0 set in GameEnd by 0.2 every 0.1 seconds, about
        // ten steps. It then plays _AudioSource, whose clip GameEnd set to BOOM.
        if(Victory.transform.localScale.x > 1.0f)
        {
            yield return new WaitForSeconds(0.1f);
            Victory.transform.localScale = new Vector3(Victory.transform.localScale.x-0.2f,Victory.transform.localScale.y-0.2f, Victory.transform.localScale.z-0.2f);
            StartCoroutine("VictoryTimer");
        }
        else
        {
            _AudioSource.loop = false;
            _AudioSource.volume = 1.0f;
            _AudioSource.Play();

            // Unlocking needs four things: the book's ModuleLOCKED value at 2 or more, the
            // module's Pass string containing the first pass tag, the second tag as well when
            // there are several, and ChoiceModuleNum equal to ModuleLOCKED.
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") >= 2)
            {
                if (PassOver.Length == 1)
                {
                    if (PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[0]))
                    {
                        if (PlayerPrefs.GetInt("ChoiceModuleNum") == PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED"))
                        {
                            UnlockedPanel.SetActive(true);
                            StartCoroutine("KeyTimer");
                        }
                    }
                }
                else
                {
                    // Only PassOver[0] and PassOver[1] are checked, however many tags there are.
                    if (PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[0]) &&
                        PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[1]))
                        if (PlayerPrefs.GetInt("ChoiceModuleNum") == PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED"))
                        {
                            UnlockedPanel.SetActive(true);
                            StartCoroutine("KeyTimer");
                        }
                }
            }
            StopCoroutine("VictoryTimer");
        }

    }

    /// <summary>
    /// Grows Unlocked by 0.0001 per axis every 0.03 seconds for 30 steps, 0.003 in all. It then
    /// raises the book's ModuleLOCKED by one, stopping at 6. The label shows the module number one
    /// above the value stored before the increment.
    /// </summary>
    IEnumerator KeyTimer()
    {
        Debug.Log(PlayerPrefs.GetString("ChoiceBook") + " " + ((PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") + 1)));
        VitoryAudio.Stop();
        UnlockedLevelLabel.text = "Module" + (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") + 1).ToString();
        UnlockedAudio.Play();

        for (int timer = 0;timer < 30;timer ++)
		{
		    yield return new WaitForSeconds(0.03f);
			Unlocked.transform.localScale += new Vector3(0.0001f,0.0001f,0.0001f);
		}

        if(PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") < 6)
            PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED",PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") + 1);


    }

    void GameEnd()
    {
        GameEndPanel.SetActive(true);
        _AudioSource.clip = Resources.Load("CommonSound/BOOM") as AudioClip;

        // A pass appends a tag such as H30P/ for ChoicePercent 30 to the module's Pass string. The
        // Contains check stops replays at the same percent from adding it again.
        if (Score >= PassScore)
        {
            if (!PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains("H" + PlayerPrefs.GetInt("ChoicePercent") + "P"))
            {
                PlayerPrefs.SetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass", PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass") + "H" + PlayerPrefs.GetInt("ChoicePercent") + "P/");
            }

            Debug.Log(PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass"));

            // ScoreLabel holds the same number as Score, because the Score setter writes it.
            SaveScoreAndPercent(int.Parse(ScoreLabel.text));
            Victory.GetComponent<UISprite>().spriteName = "victory";
            VitoryAudio.clip = Resources.Load("CommonSound/勝利音樂") as AudioClip;
            VitoryAudio.Play();
            NextGameButton.SetActive(true);


            // At 100% there is no higher percent for NextLevel to move to.
            if (PlayerPrefs.GetInt("ChoicePercent") == 100)
            {
                NextGameButton.SetActive(false);
            }


        }
        else
        {
            Victory.GetComponent<UISprite>().spriteName = "fall";
            VitoryAudio.clip = Resources.Load("CommonSound/失敗音樂") as AudioClip;
            VitoryAudio.Play();
            NextGameButton.SetActive(false);
        }
        // Starting from a scale of 3 gives VictoryTimer its shrink animation down to 1.
        Victory.transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
        StartCoroutine("VictoryTimer");
        ResultLabel.text = Score.ToString();
        StopCoroutine("GameTimer");
    }

    void GamePause()
    {
        // StopCoroutine by name stops only coroutines started by the same name, as Timer always is
        // here.
        StopCoroutine("Timer");
    }

    void GameContinue()
    {
        StartCoroutine("Timer");
    }

    IEnumerator GameStartTimer()
    {
        if (_StartNumber == 3)
        {
            BeginAudioSource.clip = Resources.Load("CommonSound/ReadyGO") as AudioClip;
            BeginAudioSource.Play();
        }

        if (_StartNumber > 1)
        {
            yield return new WaitForSeconds(1);
            _StartNumber--;
            GameStartNumberLabel.text = _StartNumber.ToString();
            StartCoroutine("GameStartTimer");
        }
        if (_StartNumber == 1)
        {
            yield return new WaitForSeconds(0.5f);
            GameStartNumberLabel.text = "Ready";
            yield return new WaitForSeconds(0.5f);
            GameStartNumberLabel.text = "GO";
            yield return new WaitForSeconds(0.7f);
            BeginAudioSource.clip = Resources.Load("CommonSound/普通關卡遊戲背景音樂") as AudioClip;
			BeginAudioSource.volume = 0.2f;
			BeginAudioSource.Play();
            BeginAudioSource.loop = true;
            GameStart();
            StopCoroutine("GameStartTimer");
        }
    }
    #endregion

    #region Button Method
    public void GameStartButton()
    {
        GameExplan.SetActive(false);
        GameStartPanel.SetActive(true);
        StartCoroutine("GameStartTimer");
    }
    public void ReStart()
    {
        if (Time <= 0)
        {
            // Counts a play only when the round ran out of time. A restart from the pause panel
            // reloads the scene without counting.
            PlayerPrefs.SetInt("HearingPlayCount", PlayerPrefs.GetInt("HearingPlayCount") + 1);
            Debug.Log(PlayerPrefs.GetInt("HearingPlayCount"));
        }
        Application.LoadLevel("HearingGame");
    }

    public void ToMenu()
    {
        Application.LoadLevel("ChoiceLevel");
    }
    public void PauseGame()
    {
        Pause = true;
        GamePause();
        GamePausePanel.SetActive(true);
    }

    public void ContinueGame()
    {
        Pause = false;
        GamePausePanel.SetActive(false);
        GameContinue();
    }
    public void SoundAgain()
    {
        _AudioSource.Play();
    }

    public void NextLevel()
    {
        // Moves to the next 10% step, and the reloaded scene's Start rebuilds the word pools for
        // it.
        PlayerPrefs.SetInt("ChoicePercent",PlayerPrefs.GetInt("ChoicePercent") + 10);
        Application.LoadLevel("HearingGame");
    }
    #endregion
    #region Else

    void SaveScoreAndPercent(int CurrentScore)
    {
        // The best score is kept per book, module and percent. A missing key reads as 0, so the
        // first passing score, which is at least 120, is always stored.
        int CurrentBestScore = PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + PlayerPrefs.GetInt("ChoicePercent")+ "HearingBestScore");

        if (CurrentBestScore < CurrentScore)
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + PlayerPrefs.GetInt("ChoicePercent")+ "HearingBestScore", CurrentScore);
        }

        int CurrentPercent = PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "HearingCurrentUnlockedPercent");

        // Advances the unlocked step only when the pass is at the step right after it. At
        // ChoicePercent 30, 30 / 10 - 1 = 2, so a stored 2 becomes 3, while replaying 10% or 20%
        // leaves it alone. A missing key reads as 0, so a first pass at 10% sets it to 1.
        if (PlayerPrefs.GetInt("ChoicePercent") / 10 - 1 == CurrentPercent)
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "HearingCurrentUnlockedPercent", CurrentPercent + 1);
        }
    }

	void PassToObject()
	{
		TextAsset PassJson = Resources.Load("Json/Pass") as TextAsset;
		// LitJson maps the JSON text onto the Pass type, whose _PassWord fields supply the eight
		// pass-data strings below.
		Pass _Pass = JsonMapper.ToObject<Pass>(PassJson.text);

		PlayerPrefs.SetString("Book1Module2PassData",_Pass._PassWord.Book1Module2);
		PlayerPrefs.SetString("Book1Module3PassData",_Pass._PassWord.Book1Module3);
		PlayerPrefs.SetString("Book1Module4PassData",_Pass._PassWord.Book1Module4);
		PlayerPrefs.SetString("Book1Module5PassData",_Pass._PassWord.Book1Module5);
		PlayerPrefs.SetString("Book2Module2PassData",_Pass._PassWord.Book2Module2);
		PlayerPrefs.SetString("Book2Module3PassData",_Pass._PassWord.Book2Module3);
		PlayerPrefs.SetString("Book2Module4PassData",_Pass._PassWord.Book2Module4);
		PlayerPrefs.SetString("Book2Module5PassData",_Pass._PassWord.Book2Module5);
	}
    #endregion
}
