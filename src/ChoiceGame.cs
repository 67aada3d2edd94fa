/*
 * Runs a timed multiple-choice vocabulary round. A countdown leads into GameStart, which spawns
 * four answer buttons, starts a self-restarting one-second GameTimer and deals a question from the
 * exam data loaded in Start. Each click compares the button label with answerIs: a match raises
 * Combo, whose setter picks the bonus points, click sound, effect prefab and combo digit sprites,
 * and then adds BonusScore; a miss flashes a panel and resets Combo. When time runs out, GameEnd
 * checks Score against PassScore, records pass tags and a best score in PlayerPrefs, and starts
 * VictoryTimer, which may unlock the next module through KeyTimer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ChoiceGame : MonoBehaviour
{
    #region member
    /// <summary>
    /// Copy of the shared choice positions; Init removes each slot it uses so two buttons never
    /// share one.
    /// </summary>
    public List<Vector2> instantitedPos;
    public ExamJson _ExamJson;
    private bool StartGame = false;
    private bool TimeOut = false;
    /// <summary>
    /// Set by PauseGame and cleared by ContinueGame; GameTimer checks it after each wait to decide
    /// whether to reschedule itself.
    /// </summary>
    private bool Pause = false;
    /// <summary>
    /// Seconds left in the round, counted down by GameTimer; ReStart reads it to tell whether the
    /// round ran out.
    /// </summary>
    private int Time = 60;
    /// <summary>
    /// English word of the current question; ButtonClick matches by label text, so any button
    /// showing the same text counts as correct.
    /// </summary>
    public string answerIs;
    private string playerChoice;
    /// <summary>
    /// Countdown value shown on the start panel, stepped from 3 down to 1 by GameStartTimer.
    /// </summary>
    private int _StartNumber = 3;
    int PassScore;
    /// <summary>
    /// World point of the last correct click, where the combo effect prefab is spawned.
    /// </summary>
    Vector2 CurrentPos = Vector2.zero;
    /// <summary>
    /// Tier 1 to 6 chosen by the Combo setter, used as the suffix of the Prefabs/ComboEffect
    /// resource name.
    /// </summary>
    int CurrentComboEffect = 1;

    public UILabel ScoreLabel;
    public UILabel PointLabel;
    public UILabel QuestionLabel;
    public UILabel ResultLabel;
    public UILabel LevelLabel;
    public UILabel ModeLabel;
    public UILabel GameStartNumberLabel;
    public UILabel PassLabel;

    public AudioSource _AudioSource;
    public AudioSource WrongAudioSource;
    public AudioSource ButtonAudioSource;
    public AudioSource UnlockedAudio;
    public AudioSource VitoryAudio;

    public GameObject timeIn;
    public List<GameObject> button = new List<GameObject>();
    public GameObject WrongPanel;
    public GameObject GameEndPanel;
    public GameObject _ComboSprite1;
    public GameObject Victory;
    public UISprite ComboSprite1;
    public UISprite ComboSprite2;
    public UISprite ComboSprite3;
    public GameObject GameStartPanel;
    public GameObject GamePausePanel;
    public GameObject GameExplan;
    public GameObject ComboSheet;
    public UISprite UnlockedSprite;
    public GameObject Unlocked;
    public UILabel UnlockedLevelLabel;
    public GameObject UnlockedPanel;

    public UILabel PauseBook;
    public UILabel PauseModule;
    public UILabel PauseMode;
    public UILabel PauseCurrentPercent;

    public UILabel EndBook;
    public UILabel EndModule;
    public UILabel EndMode;
    public UILabel EndPercent;

    public UILabel StartBook;
    public UILabel StartModule;
    public UILabel StartMode;
    public UILabel StartPercent;

    public Transform EffectParent;

    public Camera _UICamera;

    private int _Combo;

    private int _Score;

    /// <summary>
    /// Every assignment re-derives the scoring tier. ButtonClick increments Combo before Bingo adds
    /// BonusScore, so each answer scores at the tier of the new combo; the first correct answer
    /// moves 0 to 1 and earns 4.
    /// </summary>
    public int Combo
    {
        get { return _Combo; }
        set
        {
            _Combo = value;
            if (value <= 0)
            {
                ComboSheet.SetActive(false);
            }
            else
            {
                ComboSheet.SetActive(true);
            }

            // Tiers go by threes up to 15: for example, combo 7 gives 12 points, clip din3 and
            // effect 3, while any combo above 15 gives 40. Setting Combo to 0 also lands in the
            // first tier.
            if (value <= 3)
            {
                BonusScore = 4;
                ButtonAudioSource.clip = Resources.Load("CommonSound/din1") as AudioClip;
                CurrentComboEffect = 1;
            }
            else if (value <= 6)
            {
                BonusScore = 8;
                ButtonAudioSource.clip = Resources.Load("CommonSound/din2") as AudioClip;
                CurrentComboEffect = 2;
            }
            else if (value <= 9)
            {
                BonusScore = 12;
                ButtonAudioSource.clip = Resources.Load("CommonSound/din3") as AudioClip;
                CurrentComboEffect = 3;
            }
            else if (value <= 12)
            {
                BonusScore = 16;
                ButtonAudioSource.clip = Resources.Load("CommonSound/din4") as AudioClip;
                CurrentComboEffect = 4;
            }
            else if (value <= 15)
            {
                BonusScore = 24;
                ButtonAudioSource.clip = Resources.Load("CommonSound/din5") as AudioClip;
                CurrentComboEffect = 5;
            }
            else
            {
                BonusScore = 40;
                ButtonAudioSource.clip = Resources.Load("CommonSound/din6") as AudioClip;
                CurrentComboEffect = 6;
            }
            // Below 10, one sprite shows the digit; from 10 to 99, ComboSprite2 shows the units
            // and ComboSprite3 the tens. At 100 or more neither branch runs, so the sprites keep
            // their last names.
            if (value < 10)
            {
                _ComboSprite1 = ComboSprite1.gameObject;
                ComboSprite1.enabled = true;
                ComboSprite1.spriteName = "combo_number" + (value);
                ComboSprite2.enabled = false;
                ComboSprite3.enabled = false;
            }
            else if (value < 100)
            {
                ComboSprite1.enabled = false;
                ComboSprite2.enabled = true;
                // From here on, the bounce target is the units digit of the two-digit group,
                // until the combo drops back below 10.
                _ComboSprite1 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/99/1");
                ComboSprite3.enabled = true;
                ComboSprite2.spriteName = "combo_number" + (value % 10);
                // Tens digit: for 47, (47 - 7) / 10 gives 4.
                ComboSprite3.spriteName = "combo_number" + (((value % 100) - (value % 10)) / 10);
            }
            // Bumps whichever sprite _ComboSprite1 now points to.
            StartCoroutine(ComboNumberJump(_ComboSprite1));
            PointLabel.text = BonusScore.ToString();
        }
    }

    public int BonusScore = 1;

    /// <summary>
    /// The setter mirrors the value into ScoreLabel, which GameEnd parses back when saving the best
    /// score.
    /// </summary>
    public int Score
    {
        get { return _Score; }
        set
        {
            _Score = value;
            ScoreLabel.text = _Score.ToString();
        }
    }
    #endregion

    /// <summary>
    /// Started by name so that GamePause and GameEnd can stop it with StopCoroutine("GameTimer").
    /// Each run waits once and then starts a fresh copy, which calls GameEnd when Time has reached
    /// 0.
    /// </summary>
    IEnumerator GameTimer()
    {
        if (Time <= 0)
        {
            GameEnd();
        }
        else
        {
            // Time is decremented after the one-second wait, so a pause that stops the chain
            // mid-wait costs no time. With Time at 60, there are 60 timed ticks before GameEnd.
            yield return new WaitForSeconds(1f);
            Time--;
            if (!Pause)
            {
                // Shrinks the time bar by 6.29 on x each tick; over 60 ticks that totals 377.4.
                timeIn.transform.localScale = new Vector3(timeIn.transform.localScale.x - 6.29f, timeIn.transform.localScale.y, timeIn.transform.localScale.z);
                StartCoroutine("GameTimer");
            }
        }
    }

    /// <summary>
    /// Shows the wrong-answer panel, plays its sound and vibrates the device, then hides the panel
    /// after half a second.
    /// </summary>
    IEnumerator WrongTimer()
    {
        WrongPanel.SetActive(true);
        WrongAudioSource.Play();
        Handheld.Vibrate();
        yield return new WaitForSeconds(.5f);
        WrongPanel.SetActive(false);
    }

    /// <summary>
    /// Raises the sprite by 0.06 world units for 0.1 s, then lowers it by the same amount, so
    /// overlapping bumps each undo their own offset.
    /// </summary>
    IEnumerator ComboNumberJump(GameObject Sprite1)
    {
        Sprite1.transform.position = new Vector3(Sprite1.transform.position.x, Sprite1.transform.position.y + .06f, Sprite1.transform.position.z);
        yield return new WaitForSeconds(.1f);
        Sprite1.transform.position = new Vector3(Sprite1.transform.position.x, Sprite1.transform.position.y - .06f, Sprite1.transform.position.z);
    }

    /// <summary>
    /// GameObject.Find only returns active objects, so every lookup must come before the panels are
    /// hidden at the end of this method.
    /// </summary>
    void Awake()
    {

        ScoreLabel = GameObject.Find("UI Root/Camera/Top/ScoreSheet/ScoreLabel").GetComponent<UILabel>();
        PointLabel = GameObject.Find("UI Root/Camera/Top/ScoreSheet/PointLabel").GetComponent<UILabel>();
        QuestionLabel = GameObject.Find("UI Root/Camera/Top/QuestionSheet/QuestionLabel").GetComponent<UILabel>();
        LevelLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/LevelLabel").GetComponent<UILabel>();
        ModeLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/ModeLabel").GetComponent<UILabel>();
        ResultLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/ResultPointsLabel").GetComponent<UILabel>();

        _AudioSource = GameObject.Find("SoundSource").GetComponent<AudioSource>();
        WrongAudioSource = GameObject.Find("UI Root/Camera/WrongPanel/Sprite").GetComponent<AudioSource>();
        ButtonAudioSource = GameObject.Find("ButtonSource").GetComponent<AudioSource>();
        WrongPanel = GameObject.Find("UI Root/Camera/WrongPanel");
        GameEndPanel = GameObject.Find("UI Root/Camera/GameEndPanel");
        GamePausePanel = GameObject.Find("UI Root/Camera/GamePausePanel");
        GameExplan = GameObject.Find("UI Root/Camera/GameExplan");
        GameStartPanel = GameObject.Find("UI Root/Camera/GameStart");
        GameStartNumberLabel = GameObject.Find("UI Root/Camera/GameStart/BackGround/Number").GetComponent<UILabel>();
        ComboSprite1 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/9/1").GetComponent<UISprite>();
        ComboSprite2 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/99/1").GetComponent<UISprite>();
        ComboSprite3 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/99/10").GetComponent<UISprite>();
        ComboSheet = GameObject.Find("UI Root/Camera/Top/ComboSheet");
        Victory = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/Victory");
        PassLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/PassPointsLabel").GetComponent<UILabel>();
        timeIn = GameObject.Find("UI Root/Camera/Top/TimeSheet/TimeLine");
        UnlockedPanel = GameObject.Find("UI Root/Camera/UnlockedPanel");

        // Hidden until their moment: the wrong flash, the end board, the combo sheet, the
        // countdown, the pause menu and the unlock panel.
        WrongPanel.SetActive(false);
        GameEndPanel.SetActive(false);
        ComboSheet.SetActive(false);
        GameStartPanel.SetActive(false);
        GamePausePanel.SetActive(false);
        ComboSprite2.enabled = false;
        ComboSprite3.enabled = false;
        UnlockedPanel.SetActive(false);
    }


    /// <summary>
    /// Pass data for the current book and module, split on '/' into PassOver; VictoryTimer checks
    /// its first one or two parts.
    /// </summary>
    string thisModulePassData;
    string[] PassOver;


    /// <summary>
    /// PassToObject runs first so that the PassData keys exist in PlayerPrefs before they are read
    /// for the chosen book and module.
    /// </summary>
    void Start()
    {
        Debug.Log(PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED"));
        PassToObject();
        thisModulePassData = PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "PassData");
        PassOver = thisModulePassData.Split('/');
        // The exam set is keyed by the book name joined directly to the module name.
        _ExamJson = GetExamData.Instance.GetExam(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule"), GameMode.Choice);
        // The pass threshold goes through the label, so the end board shows the same 120 that
        // GameEnd compares against.
        PassLabel.text = "120";
        PassScore = int.Parse(PassLabel.text);

        string Mode = string.Empty;
        // A Gamemode value outside 0 to 3 leaves Mode empty.
        switch (PlayerPrefs.GetInt("Gamemode"))
        {
            case 0:
                Mode = "听力";
                break;
            case 1:
                Mode = "汉译英";
                break;
            case 2:
                Mode = "配对";
                break;
            case 3:
                Mode = "短语";
                break;
        }

        // Chained assignment puts the same text on the pause, start and end panels.
        PauseBook.text = StartBook.text = EndBook.text = PlayerPrefs.GetString("ChoiceBook");
        PauseModule.text = StartModule.text = EndModule.text = PlayerPrefs.GetString("ChoiceModule");
        PauseMode.text = StartMode.text = EndMode.text = Mode;
        PauseCurrentPercent.text = StartPercent.text = EndPercent.text = PlayerPrefs.GetInt("ChoicePercent") + "%";
    }

    #region Random
    /// <summary>
    /// Draws four distinct exam entries by retrying duplicate random indices, so ExamData must hold
    /// at least four entries for the loop to finish. The first drawn entry is the question; the
    /// other three are distractors.
    /// </summary>
    void ranQuestion()
    {
        List<int> WordIndexes = new List<int>(4);
        int WordIndex = 0;

        List<int> ButtonOrder = new List<int>(4);
        int Order = 0;
        List<ExamWord> SelectiveWord = new List<ExamWord>(4);
        while (WordIndexes.Count < 4)
        {
            WordIndex = Random.Range(0, _ExamJson.ExamData.Count);
            if (!WordIndexes.Contains(WordIndex))
            {
                WordIndexes.Add(WordIndex);
                SelectiveWord.Add(_ExamJson.ExamData[WordIndex]);
            }
        }
        // Only the Chinese text before the first full-width semicolon is shown: "A；B" displays
        // "A".
        if (SelectiveWord[0].Chinese1.Contains("；"))
        {
            QuestionLabel.text = SelectiveWord[0].Chinese1.Substring(0, SelectiveWord[0].Chinese1.IndexOf("；"));

        }
        else
        {
            QuestionLabel.text = SelectiveWord[0].Chinese1;
        }

        answerIs = SelectiveWord[0].English;
        // ButtonOrder is a random permutation of 0-3. Button i shows SelectiveWord[ButtonOrder[i]],
        // so the correct answer lands on a random button.
        while (ButtonOrder.Count < 4)
        {
            Order = Random.Range(0, 4);
            if (!ButtonOrder.Contains(Order))
            {
                ButtonOrder.Add(Order);
                // Relies on Init having filled the button list with four buttons before this runs.
                button[ButtonOrder.Count - 1].GetComponentInChildren<UILabel>().text = SelectiveWord[Order].English;
            }

        }

    }
    #endregion

    #region Instantiated ChoiceButton method

    /// <summary>
    /// Copying the cached list keeps RemoveAt from shrinking the shared list in GameInitSingleton.
    /// Each button is parented under Top, scaled, placed at a random remaining slot and wired to
    /// ButtonClick.
    /// </summary>
    public void Init()
    {
        instantitedPos = new List<Vector2>(GameInitSingleton.Instance.GetCoicePos());
        for (int i = 0; i < 4; i++)
        {
            GameObject ButtonPrefab = (GameObject)Resources.Load("Prefabs/ChoiceButton");
            GameObject button = (GameObject)Instantiate(ButtonPrefab);
            button.transform.parent = GameObject.Find("UI Root/Camera/Top").transform;
            button.transform.localScale = new Vector3(1.16f, 0.907f, 1f);
            int r = Random.Range(0, instantitedPos.Count - 1);
            button.transform.localPosition = instantitedPos[r];
            instantitedPos.RemoveAt(r);

            UIEventListener.Get(button).onClick = ButtonClick;
            // this.button is the field list; the local variable of the same name is the new
            // instance.
            this.button.Add(button);
        }
    }

    /// <summary>
    /// On a match, the effect is placed at the click's world point under EffectParent. Combo++
    /// swaps ButtonAudioSource.clip before Play, so the sound matches the new tier.
    /// </summary>
    void ButtonClick(GameObject Button)
    {
        if (Button.GetComponentInChildren<UILabel>().text == answerIs)
        {
            CurrentPos = _UICamera.ScreenToWorldPoint(Input.mousePosition);
            GameObject Prefab = Instantiate(Resources.Load("Prefabs/ComboEffect" + CurrentComboEffect.ToString()), CurrentPos, transform.rotation) as GameObject;
            Prefab.transform.parent = EffectParent;
            Prefab.transform.localScale = new Vector3(1, 1, 1);
            Combo++;
            ButtonAudioSource.Play();
            Bingo();

        }
        else
        {
            Wrong();
        }
    }
    #endregion

    #region game status

    /// <summary>
    /// Init must come before ranQuestion, which writes the option text into the buttons Init
    /// creates.
    /// </summary>
    void GameStart()
    {
        GameStartPanel.SetActive(false);
        StartGame = true;
        Init();
        StartCoroutine("GameTimer");
        ranQuestion();
    }

    /// <summary>
    /// Shrinks Victory from scale 3 by 0.2 every 0.1 s, about ten steps, restarting itself by name.
    /// Once it reaches 1, it plays the BOOM clip that GameEnd loaded and checks for a module
    /// unlock.
    /// </summary>
    IEnumerator VictoryTimer()
    {
        if (Victory.transform.localScale.x > 1f)
        {
            yield return new WaitForSeconds(0.1f);
            Victory.transform.localScale = new Vector3(Victory.transform.localScale.x - .2f, Victory.transform.localScale.y - .2f, Victory.transform.localScale.z - .2f);
            StartCoroutine("VictoryTimer");
        }
        else
        {
            _AudioSource.loop = false;
            _AudioSource.volume = 1;
            _AudioSource.Play();
            // An unlock needs the book's ModuleLOCKED to be at least 2, the saved Pass record to
            // contain the first (and, if present, the second) PassOver part, and the chosen module
            // number to equal the current ModuleLOCKED.
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+"ModuleLOCKED") >= 2)
            {
                if (PassOver.Length == 1)
                {
                    if (PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[0]) && PlayerPrefs.GetInt("ChoiceModuleNum") == PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED"))
                    {
                        UnlockedPanel.SetActive(true);
                        StartCoroutine("KeyTimer");
                    }
                      
                }
                else
                {
                    if (PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[0])
                        && PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[1])
                        && PlayerPrefs.GetInt("ChoiceModuleNum") == PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED"))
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
    /// Grows Unlocked by 0.0001 per axis 30 times over about 0.9 s, then raises the book's
    /// ModuleLOCKED by one. With ModuleLOCKED at 3, the label reads "Module4" and 4 is saved.
    /// </summary>
    IEnumerator KeyTimer()
    {
        Debug.Log(PlayerPrefs.GetString("ChoiceBook")+" "+(PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+"ModuleLOCKED")+1));
        VitoryAudio.Stop();
        UnlockedLevelLabel.text = "Module" + (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED")+1).ToString();
        UnlockedAudio.Play();
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(.03f);
            Unlocked.transform.localScale += new Vector3(.0001f, .0001f, .0001f);
        }
        // The unlock level stops rising once it reaches 6.
        if (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED")<6)
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED", (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") + 1));
        }
    }

    /// <summary>
    /// Runs once Time reaches 0. On a pass, it appends a "C&lt;percent&gt;P/" tag to the module's
    /// Pass record unless that tag is already there; for example, percent 100 adds "C100P/".
    /// </summary>
    void GameEnd()
    {
        GameEndPanel.SetActive(true);
        _AudioSource.clip = Resources.Load("CommonSound/BOOM") as AudioClip;
        if (Score >= PassScore)
        {
            if (!PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains("C"+PlayerPrefs.GetInt("ChoicePercent")+"P"))
            {
                PlayerPrefs.SetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass", PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass") + "C" + PlayerPrefs.GetInt("ChoicePercent") + "P/");
            }
            Debug.Log(PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass"));
            PlayerPrefs.SetString("CHOICEPLAY", "true");

            Victory.GetComponent<UISprite>().spriteName = "victory";
            VitoryAudio.clip = Resources.Load("CommonSound/勝利音樂") as AudioClip;
            VitoryAudio.Play();
            // The unlocked percent for this book and module is set to 10 on every pass.
            PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "ChoiceCurrentUnlockedPercent",10);
            // The best score is read back from ScoreLabel, which the Score setter keeps in step
            // with _Score.
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "100ChoiceBestScore") < int.Parse(ScoreLabel.text))
            {
                PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "100ChoiceBestScore", int.Parse(ScoreLabel.text));
                Debug.Log(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "100ChoiceBestScore");
            }
        }
        else
        {
            Victory.GetComponent<UISprite>().spriteName = "fall";
            VitoryAudio.clip = Resources.Load("CommonSound/失敗音樂") as AudioClip;
            VitoryAudio.Play();
        }
        // Victory starts at scale 3 so that VictoryTimer can shrink it down to 1.
        Victory.transform.localScale = new Vector3(3, 3, 3);
        StartCoroutine("VictoryTimer");
        ResultLabel.text = Score.ToString();
        StopCoroutine("GameTimer");

    }

    /// <summary>
    /// BonusScore has already been updated by the Combo++ in ButtonClick, so this adds the new
    /// tier's points.
    /// </summary>
    public void Bingo()
    {
        Score += BonusScore;
        playerChoice = string.Empty;
        ranQuestion();
    }

    public void Wrong()
    {
        StartCoroutine("WrongTimer");
        // Setting Combo to 0 hides the combo sheet and drops the bonus back to the first tier.
        Combo = 0;
    }

    void GamePause()
    {
        StopCoroutine("GameTimer");
    }

    void GameContinue()
    {
        StartCoroutine("GameTimer");
    }

    /// <summary>
    /// Each step waits a second, lowers _StartNumber and starts a fresh copy by name. At 1, it
    /// shows Ready and then GO, switches to the quiet looping background track and calls GameStart.
    /// The closing StopCoroutine stops every coroutine of this name on the behaviour.
    /// </summary>
    IEnumerator GameStartTimer()
    {
        if (_StartNumber == 3)
        {
            _AudioSource.clip = Resources.Load("CommonSound/ReadyGO") as AudioClip;
            _AudioSource.Play();
        }
        if (_StartNumber > 1)
        {
            yield return new WaitForSeconds(1f);
            _StartNumber--;
            GameStartNumberLabel.text = _StartNumber.ToString();
            StartCoroutine("GameStartTimer");
        }

        if (_StartNumber == 1)
        {
            yield return new WaitForSeconds(.5f);
            GameStartNumberLabel.text = "Ready";
            yield return new WaitForSeconds(.5f);
            GameStartNumberLabel.text = "GO";
            yield return new WaitForSeconds(.7f);
            _AudioSource.clip = Resources.Load("CommonSound/普通關卡遊戲背景音樂") as AudioClip;
            _AudioSource.volume = .2f;
            _AudioSource.Play();
            _AudioSource.loop = true;
            GameStart();
            StopCoroutine("GameStartTimer");
        }
    }

    /// <summary>
    /// Hides the explanation and shows the countdown panel while the countdown runs.
    /// </summary>
    public void GameStartButton()
    {
        GameExplan.SetActive(false);
        GameStartPanel.SetActive(true);
        StartCoroutine("GameStartTimer");
    }

    /// <summary>
    /// The play count rises only if the round ran out of time; reloading the scene resets every
    /// field.
    /// </summary>
    public void ReStart()
    {
        if (Time <= 0)
        {
            PlayerPrefs.SetInt("ChoicePlayCount", PlayerPrefs.GetInt("ChoicePlayCount") + 1);
            Debug.Log(PlayerPrefs.GetInt("ChoicePlayCount"));
        }
        Application.LoadLevel("ChoiceGame");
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

    /// <summary>
    /// Pause is cleared before the timer restarts; otherwise the restarted GameTimer would stop
    /// rescheduling after its first tick.
    /// </summary>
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
        PlayerPrefs.SetInt("ChoicePlayCount", PlayerPrefs.GetInt("ChoicePlayCount") + 1);
    }
    #endregion


    /// <summary>
    /// Parses the Json/Pass text asset with LitJson and copies the eight listed book and module
    /// entries into PlayerPrefs keys of the form "&lt;book&gt;&lt;module&gt;PassData".
    /// </summary>
    private void PassToObject()
    {
        TextAsset TA = Resources.Load<TextAsset>("Json/Pass");
        Pass _Pass = JsonMapper.ToObject<Pass>(TA.text);
        PlayerPrefs.SetString("Book1Module2PassData", _Pass._PassWord.Book1Module2);
        PlayerPrefs.SetString("Book1Module3PassData", _Pass._PassWord.Book1Module3);
        PlayerPrefs.SetString("Book1Module4PassData", _Pass._PassWord.Book1Module4);
        PlayerPrefs.SetString("Book1Module5PassData", _Pass._PassWord.Book1Module5);
        PlayerPrefs.SetString("Book2Module2PassData", _Pass._PassWord.Book2Module2);
        PlayerPrefs.SetString("Book2Module3PassData", _Pass._PassWord.Book2Module3);
        PlayerPrefs.SetString("Book2Module4PassData", _Pass._PassWord.Book2Module4);
        PlayerPrefs.SetString("Book2Module5PassData", _Pass._PassWord.Book2Module5);

    }

}
