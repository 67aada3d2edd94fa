/*
 * Runs one timed round of a word quiz. Start reads the chosen book, module and percent from
 * PlayerPrefs and loads the exam entries. It builds two word lists: every entry up to the chosen
 * percent, and the most recent ten-percent slice of that range. GameStartButton runs a spoken
 * countdown. GameStart then serves the first question and starts a one-second Timer, and each Next
 * call swaps in a fresh SequenceWordInit component for another question. When Time reaches zero,
 * GameEnd records the pass mark, best score and unlocked percent, then plays the result animation,
 * which can lead to a module unlock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class SequenceGame : MonoBehaviour {
	public int index;
	public ExamJson _ExamJson;
	public Transform EffectParent;
	public Camera _UICamera;
	/// <summary>
	/// Points per answer as set by the Combo setter and shown in PointLabel. The initial 6 lasts
	/// only until Combo is first assigned, because every assignment resets it.
	/// </summary>
	public int BonusScore = 6;
	public int CurrentComboEffect = 1;
	private int _Combo = 0;

    private int _Score;
	public Vector2 CurrentPos = Vector2.zero;
	public static SequenceGame Instance;
	public UILabel ScoreLabel;
	public UILabel PointLabel;
	public UILabel QuestionLabel;
	public UILabel TypeLabel;
	public UILabel ResultLabel;
	public UILabel PassLabel;
	public UILabel LevelLabel;
	public UILabel ModeLabel;
	public UILabel GameStartNumberLabel;
	public AudioSource _AudioSource;
	public AudioSource ButtonAudioSource;
	public AudioSource WrongAudioSource;
	public AudioSource VictoryAudio;
	public string ButtonAudioClip = string.Empty;
	public AudioSource UnlockedAudio;
	public GameObject WrongPanel;
	public GameObject GameEndPanel;
	public GameObject GameStartPanel;
	public GameObject ComboSheet;
	public GameObject GamePausePanel;
	public GameObject GameExplan;
	public GameObject UnlockedPanel;
	public GameObject Unlocked;
	public UISprite ComboSprite1;
	public UISprite ComboSprite2;
	public UISprite ComboSprite3;
    public UISprite UnlockedSprite;
    /// <summary>
    /// Gives the combo digit a short bounce: it moves up 0.04 world units, waits 0.1 seconds, then
    /// moves back down by the same amount.
    /// </summary>
    private IEnumerator ComboNumberJump(GameObject Sprite1)
    {
        Sprite1.transform.position = new Vector3(Sprite1.transform.position.x, Sprite1.transform.position.y + 0.04f, Sprite1.transform.position.z);
        yield return new WaitForSeconds(0.1f);
        Sprite1.transform.position = new Vector3(Sprite1.transform.position.x, Sprite1.transform.position.y - 0.04f, Sprite1.transform.position.z);
    }
	private int _Time = 60;
	private int _StartNumber = 3;
	public GameObject timeIn;
	public GameObject _ComboSprite1;
    public GameObject Victory;
    /// <summary>
    /// Each assignment updates the bonus tier, the click sound name, the effect level and the combo
    /// digits, then bounces the digit and refreshes PointLabel.
    /// </summary>
    public int Combo
	{
		get
		{
			return _Combo;
		}
		set
		{
			_Combo = value;
			// A combo of zero or less hides the combo display entirely.
			if(value <= 0)
			{
				ComboSheet.SetActive(false);
			}
			else
			{
				ComboSheet.SetActive(true);
			}
			// Tiers by combo: up to 6 gives 1 point, 7-12 gives 2, 13-18 gives 3, 19-24 gives 4,
			// 25-30 gives 6 and above 30 gives 10. For example, a combo of 20 gives 4 points and
			// "din4".
			if(value <= 6)
			{
				BonusScore = 1;
				ButtonAudioClip = "din1";
				CurrentComboEffect = 1;
			}
			if(value > 6 && value <= 12)
			{
				BonusScore = 2;
				ButtonAudioClip = "din2";
				CurrentComboEffect = 2;
			}
			if(value > 12 && value <= 18)
			{
				BonusScore = 3;
				ButtonAudioClip = "din3";
				CurrentComboEffect = 3;
			}
			if(value > 18 && value <= 24)
			{
				BonusScore = 4;
				ButtonAudioClip = "din4";
				CurrentComboEffect = 4;
			}
			if(value > 24 && value <= 30)
			{
				BonusScore = 6;
				ButtonAudioClip = "din5";
				CurrentComboEffect = 5;
			}
			if (value > 30)
			{
				BonusScore = 10;
				ButtonAudioClip = "din6";
				CurrentComboEffect = 6;
			}


			// Below 10 the single-digit sprite is used. From 10 to 99 two sprites are shown
			// instead. At 100 or more no branch runs, so the digits keep their previous images.
			if(value < 10) 
			{
				_ComboSprite1 = ComboSprite1.gameObject;
				ComboSprite1.enabled = true;
				ComboSprite1.spriteName = "combo_number"+value.ToString();
				ComboSprite2.enabled=false;
				ComboSprite3.enabled=false;
			}
			else{
				if(value < 100)
				{
					ComboSprite1.enabled = false;
					ComboSprite2.enabled = true;
	                // From two digits on the bounce target is the two-digit sprite; below 10 it is
	                // the single digit again.
	                _ComboSprite1 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/99/1");
					ComboSprite3.enabled=true;
					// ComboSprite2 shows the ones digit and ComboSprite3 the tens digit. For 47
					// this gives "combo_number7" and (47-7)/10 = 4, so "combo_number4".
					ComboSprite2.spriteName = "combo_number"+value%10;
					ComboSprite3.spriteName = "combo_number"+(value%100-value%10)/10;
				}
			}
            StartCoroutine(ComboNumberJump(_ComboSprite1));

			PointLabel.text = BonusScore.ToString();


		}
	}
	/// <summary>
	/// Remaining round seconds. The setter ends the game only when the value becomes exactly 0, so
	/// a direct jump below zero would skip GameEnd.
	/// </summary>
	public int Time
	{
		get{return _Time;}
		set{
			_Time = value;
			if(value == 0)
			{
				GameEnd();
			}
		}
	}
	/// <summary>
	/// Setting Score also rewrites ScoreLabel. GameEnd later parses that label as the score to
	/// save, so the two must stay in step.
	/// </summary>
	public int Score
	{
		get{return _Score;}
		set{
			_Score = value; 
			ScoreLabel.text = _Score.ToString();
		}
	}
 	/// <summary>
 	/// Looks up every UI object by its full hierarchy path, so renaming or moving a node in the
 	/// scene breaks these lookups. It also hides the overlay panels before the first frame.
 	/// </summary>
 	void Awake()
	{
		// The static Instance is set in Awake, so other components can reach this game from their
		// own Start.
		Instance = this;
		TypeLabel = GameObject.Find("UI Root/Camera/Top/TypeSheet/TypeLabel").GetComponent<UILabel>();
		ScoreLabel = GameObject.Find("UI Root/Camera/Top/ScoreSheet/ScoreLabel").GetComponent<UILabel>();
		PointLabel = GameObject.Find("UI Root/Camera/Top/ScoreSheet/PointLabel").GetComponent<UILabel>();
		QuestionLabel = GameObject.Find("UI Root/Camera/Top/QuestionSheet/QuestionLabel").GetComponent<UILabel>();
		LevelLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/LevelLabel").GetComponent<UILabel>();
		ModeLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/ModeLabel").GetComponent<UILabel>();
		ResultLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/ResultPointsLabel").GetComponent<UILabel>();
		PassLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/PassPointsLabel").GetComponent<UILabel>();
		LevelLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/LevelLabel").GetComponent<UILabel>();
		ModeLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/ModeLabel").GetComponent<UILabel>();
		
		_AudioSource = GameObject.Find("SoundSource").GetComponent<AudioSource>();
		WrongAudioSource = GameObject.Find("UI Root/Camera/WrongPanel/Sprite").GetComponent<AudioSource>();
		ButtonAudioSource = GameObject.Find("ButtonSource").GetComponent<AudioSource>();
		WrongPanel = GameObject.Find("UI Root/Camera/WrongPanel");
		GameEndPanel = GameObject.Find("UI Root/Camera/GameEndPanel");
		GamePausePanel = GameObject.Find("UI Root/Camera/GamePausePanel");
		GameStartPanel = GameObject.Find("UI Root/Camera/GameStart");
		GameStartNumberLabel = GameObject.Find("UI Root/Camera/GameStart/BackGround/Number").GetComponent<UILabel>();
		GameExplan = GameObject.Find("UI Root/Camera/GameExplan");
        Victory = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/Victory");
		timeIn = GameObject.Find("UI Root/Camera/Top/TimeSheet/TimeLine");
		ComboSheet = GameObject.Find("UI Root/Camera/Top/ComboSheet");
		_ComboSprite1 =GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/9/1");
		ComboSprite1 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/9/1").GetComponent<UISprite>();
		ComboSprite2 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/99/1").GetComponent<UISprite>();
		ComboSprite3 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/99/10").GetComponent<UISprite>();
		
		UnlockedPanel = GameObject.Find("UI Root/Camera/UnlockedPanel");

		UnlockedPanel.SetActive(false);
		WrongPanel.SetActive(false);
		GameEndPanel.SetActive(false);
		ComboSheet.SetActive(false);
		GameStartPanel.SetActive(false);
		GamePausePanel.SetActive(false);
		// Only the single-digit combo sprite starts enabled; the two-digit pair is switched on by
		// the Combo setter from 10 upward.
		ComboSprite2.enabled = false;
		ComboSprite3.enabled = false;
		
	}
	
	void Start()
	{
        // Pass data must be written into PlayerPrefs first, because the next line reads it back
        // under the book+module+"PassData" key.
        PassToObject();
        thisModulePassData = PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "PassData");
        // The pieces split on '/' are the pass-record tokens that VictoryTimer later looks for
        // when deciding on an unlock.
        PassOver = thisModulePassData.Split('/');
        for (int i = 0; i < PassOver.Length; i++)
        {
            Debug.Log(PassOver[i]);
        }
            _ExamJson = GetExamData.Instance.GetExam(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule"),GameMode.Squence);

        // This counts runs of consecutive entries with the same English word. Entries "a","a","b"
        // give 2, but a word that reappears later after another word counts again.
        for (int i = 0; i < GetExamData.ExamJsonCount; i++)
        {
            // lastWord starts empty here, so the first entry always counts as a new word.
            if (lastWord != _ExamJson.ExamData[i].English)
            {
                lastWord = _ExamJson.ExamData[i].English;
                thisModuleWordCount++;
            }
        }
        // Distinct words in one ten-percent step, rounded up: 25 distinct words give 3.
        thisModuleNum = (int)Mathf.Ceil(thisModuleWordCount / 10f);
        // Words in the chosen percent slice: ceil(count/10) times ChoicePercent/10, at most all of
        // them, e.g. 25 words at 30% gives 3*3 = 9 distinct words, and at 100% all 25.
        PercentNum = Mathf.Min((int)Mathf.Ceil(thisModuleWordCount / 10f) * (PlayerPrefs.GetInt("ChoicePercent") / 10), thisModuleWordCount);

        // Collects entries from the start until PercentNum distinct words have begun. The loop
        // stops right after the first entry of the last word, so later entries of that same word
        // are left out: with PercentNum 2 and entries a,a,b,b, only a,a,b are taken.
        lastWord = string.Empty;
        while(WordCount!=PercentNum)
        {
            if (_ExamJson.ExamData[entryIndex].English != lastWord)
            {
                WordCount++;
                lastWord = _ExamJson.ExamData[entryIndex].English;
            }
            thisPercentAllWord.Add(_ExamJson.ExamData[entryIndex]);
            entryIndex++;
        }

        // Walks backwards from the end of the percent range until thisModuleNum distinct words
        // have been gathered. The result is the newest ten-percent slice, in reverse order. For 25
        // words at 30%, the range holds words 1-9 and this slice holds words 7-9.
        WordCount = 0;
        lastWord = string.Empty;
        entryIndex = thisPercentAllWord.Count-1;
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

		// The pass mark is read back from the end-board label, so 120 points is both shown and
		// used by GameEnd as the threshold.
		PassLabel.text = "120";

        PassScore = int.Parse(PassLabel.text);

        string ModeNameString = string.Empty;

        // Picks the mode name for the labels from the stored Gamemode. Any value other than 0 to 3
        // leaves the name empty.
        switch (PlayerPrefs.GetInt("Gamemode"))
        {
            case 0:
                ModeNameString = "听力";
                break;
            case 1:
                ModeNameString = "汉译英";
                break;
            case 2:
                ModeNameString = "配对";
                break;
            case 3:
                ModeNameString = "短语";
                break;
        }

        // The pause, start and end boards each get the same book, module, mode and percent text.
        PauseBook.text = StartBook.text = EndBook.text =PlayerPrefs.GetString("ChoiceBook");
        PauseModule.text = StartModule.text = EndModule.text = PlayerPrefs.GetString("ChoiceModule");
        PauseMode.text = StartMode.text = EndMode.text = ModeNameString;
        PauseCurrentPercent.text = StartPercent.text = EndPercent.text = PlayerPrefs.GetInt("ChoicePercent").ToString()+"%";
    }
	/// <summary>
	/// Runs once the countdown ends: it hides the countdown panel, shows the first question and
	/// starts the per-second Timer.
	/// </summary>
	private void GameStart()
	{
		GameStartPanel.SetActive(false);
		GetNextQuestion();
		StartCoroutine("Timer");
	}
    /// <summary>
    /// Removes the current question component before asking for the next one; GetNextQuestion adds
    /// a fresh component each time.
    /// </summary>
    public void Next()
    {
        Destroy(gameObject.GetComponent<SequenceWordInit>());
        index++;
        GetNextQuestion();
	}
	/// <summary>
	/// Attaches a new SequenceWordInit and gives it the English word, sets the Chinese prompt, then
	/// calls Init on it.
	/// </summary>
	public void GetNextQuestion()
	{
        int RandCount = 0;
        gameObject.AddComponent<SequenceWordInit>();
        // Entries from the newest slice are asked first. Each one is removed once used, so every
        // entry in that slice comes up once before any other words do.
        if (thisPercentWord.Count > 0)
        {
            RandCount = Random.Range(0, thisPercentWord.Count);

            SequenceWordInit.Instance.Word = thisPercentWord[RandCount].English;

            TypeLabel.text = string.Empty;

            // The prompt keeps only the text before the first full-width semicolon, so "A；B" shows
            // "A".
            if (thisPercentWord[RandCount].Chinese1.Contains("；"))
            {
                QuestionLabel.text = thisPercentWord[RandCount].Chinese1.Substring(0, thisPercentWord[RandCount].Chinese1.IndexOf("；"));
            }
            else
            {
                QuestionLabel.text = thisPercentWord[RandCount].Chinese1;
            }

            thisPercentWord.RemoveAt(RandCount);
        }
        else
        {
            // Once the slice is used up, questions come at random from the whole percent range.
            // Nothing is removed here, so words can repeat.
            RandCount = Random.Range(0, thisPercentAllWord.Count);

            SequenceWordInit.Instance.Word = thisPercentAllWord[RandCount].English;

            TypeLabel.text = string.Empty;

            if (thisPercentAllWord[RandCount].Chinese1.Contains("；"))
            {
                QuestionLabel.text = thisPercentAllWord[RandCount].Chinese1.Substring(0, thisPercentAllWord[RandCount].Chinese1.IndexOf("；"));
            }
            else
            {
                QuestionLabel.text = thisPercentAllWord[RandCount].Chinese1;
            }
        }


        SequenceWordInit.Instance.Init();
	}
	public Vector3 AlphaScaleEffectTo;
	public Vector3 AlphaScaleCircleTo;
	public bool isPlayTween = false;
	public bool isPlayCircle = false;

	/// <summary>
	/// Converts an effect level into tween targets. Level 1 turns the tween off. Levels 2 to 6
	/// scale the effect from 1.3 to 2.1, and levels 3 to 6 also grow a circle from 100 to 400.
	/// </summary>
	void SetEffectLevel(GameEffect e)
	{
		AlphaScaleEffectTo = new Vector3(1f,1f,1f);
		isPlayTween = true;
		isPlayCircle = false;

		switch(e)
		{
		case GameEffect.Level1:
			isPlayTween = false;
			break;
		// Level 2 turns the circle off but leaves AlphaScaleCircleTo at whatever value it held
		// before.
		case GameEffect.Level2:		
			AlphaScaleEffectTo = new Vector3(1.3f,1.3f,1.3f);
			break;
		case GameEffect.Level3:
			AlphaScaleEffectTo = new Vector3(1.5f,1.5f,1.5f);
			AlphaScaleCircleTo = new Vector3(100f,100f,100f);
			isPlayCircle = true;
			break;
		case GameEffect.Level4:
			AlphaScaleEffectTo = new Vector3(1.7f,1.7f,1.7f);
			AlphaScaleCircleTo = new Vector3(200f,200f,200f);
			isPlayCircle = true;
			break;
		case GameEffect.Level5:
			AlphaScaleEffectTo = new Vector3(1.9f,1.9f,1.9f);
			AlphaScaleCircleTo = new Vector3(300f,300f,300f);
			isPlayCircle = true;
			break;
		case GameEffect.Level6:
			AlphaScaleEffectTo = new Vector3(2.1f,2.1f,2.1f);
			AlphaScaleCircleTo = new Vector3(400f,400f,400f);
			isPlayCircle = true;
			break;
		}
	}
	/// <summary>
	/// One tick per instance: it waits one second, decrements Time if time remains, and starts the
	/// next tick by name so that StopCoroutine("Timer") can end the chain.
	/// </summary>
	IEnumerator Timer()
	{
			yield return new WaitForSeconds(1);
			if(Time > 0)
			{
				Time--;
				// A tick that lands while paused still takes its second off Time, but does not
				// schedule another tick; ContinueGame restarts the chain.
				if(!Pause)
				{
	              // Each second takes 6.29 off the time bar's x scale, so the full 60 seconds
	              // remove 377.4.
	              timeIn.transform.localScale = new Vector3(timeIn.transform.localScale.x - 6.29f, timeIn.transform.localScale.y, timeIn.transform.localScale.z);
					StartCoroutine("Timer");
				}
			}
	}
    /// <summary>
    /// Shrinks the result sprite by 0.2 every 0.1 seconds, from the scale of 3 set in GameEnd,
    /// which takes about ten steps to reach 1. It then plays the end sound and checks whether a
    /// module unlocks.
    /// </summary>
    IEnumerator VictoryTimer()
    {
        if (Victory.transform.localScale.x > 1f)
        {
            yield return new WaitForSeconds(0.1f);
            Victory.transform.localScale = new Vector3(Victory.transform.localScale.x - 0.2f, Victory.transform.localScale.y - 0.2f, Victory.transform.localScale.z - 0.2f);
            StartCoroutine("VictoryTimer");
        }
        else
        {
            // _AudioSource was given the BOOM clip in GameEnd. It plays once here, at full volume,
            // after the looping background music.
            _AudioSource.volume = 1;
            _AudioSource.loop = false;
            _AudioSource.Play();
			// An unlock needs the book's ModuleLOCKED value to be at least 2 and the chosen module
			// number to equal it. The module's pass record must also hold the first pass-data
			// token, plus the second when there is more than one; any later tokens are not
			// checked.
			if (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") >= 2)
			{
				if (PassOver.Length == 1)
				{
					if (PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[0]) && PlayerPrefs.GetInt("ChoiceModuleNum") == PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED"))
					{
						UnlockedPanel.SetActive(true);
						StartCoroutine("KeyTimer");
					}
				}
				else if (PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[0]) && PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[1]) && PlayerPrefs.GetInt("ChoiceModuleNum") == PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED"))
				{
					UnlockedPanel.SetActive(true);
					StartCoroutine("KeyTimer");
				}
			}
            StopCoroutine("VictoryTimer");
        }
    }
    /// <summary>
    /// Stops the result music, names the next module on the label and plays the unlock sound. It
    /// grows the Unlocked object by 0.0001 per axis over 30 steps of 0.03 seconds, then raises the
    /// book's unlock counter.
    /// </summary>
    IEnumerator KeyTimer()
    {
		Debug.Log(PlayerPrefs.GetString("ChoiceBook") + " " + (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") + 1));
        VictoryAudio.Stop();
		UnlockedLevelLabel.text = "Module" + (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") + 1).ToString();
        UnlockedAudio.Play();
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(0.03f);
            Unlocked.transform.localScale = Unlocked.transform.localScale + new Vector3(0.0001f, 0.0001f, 0.0001f);
        }
		// The counter stops at 6: a value of 5 becomes 6, and 6 stays 6.
		if (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") < 6)
		{
			PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED", PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") + 1);
		}
        
    }
	//-------------------時間跑到0的話就換這個函式-----------------------
	private void GameEnd()
	{
		// Called by the Time setter when the clock reaches 0. It decides pass or fail, updates the
		// saved progress, and starts the result animation.
		GameEndPanel.SetActive(true);
		// This clip is not played here; VictoryTimer plays it once the result sprite has shrunk.
		_AudioSource.clip = Resources.Load("CommonSound/BOOM") as AudioClip;
        if (Score >= PassScore)
        {
			
			// A pass for the current percent is appended as "S<percent>P/" only when it is not
			// already present. The closing "P" keeps "S10P" from matching inside "S100P".
			if (!PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains("S" + PlayerPrefs.GetInt("ChoicePercent") + "P"))
			{
				PlayerPrefs.SetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass", PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass") + "S" + PlayerPrefs.GetInt("ChoicePercent") + "P/");
			}
			Debug.Log(PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass"));
			// The score saved here comes from ScoreLabel's text, which the Score setter keeps
			// equal to Score.
			SaveScoreAndPercent(int.Parse(ScoreLabel.text));
			//==========标记序列法已玩游戏数=================
			PlayerPrefs.SetString("SEQUENCEPLAY", "true");
			Victory.GetComponent<UISprite>().spriteName = "victory";
            VictoryAudio.clip = Resources.Load("CommonSound/勝利音樂") as AudioClip;
			VictoryAudio.Play();
			NextGameButton.SetActive(true);
			// At 100% there is no higher percent, so the next-level button stays hidden even after
			// a pass.
			if (PlayerPrefs.GetInt("ChoicePercent") == 100)
			{
				NextGameButton.SetActive(false);
			}
        }
        else
        {
            Victory.GetComponent<UISprite>().spriteName = "fall";
            VictoryAudio.clip = Resources.Load("CommonSound/失敗音樂") as AudioClip;
			VictoryAudio.Play();
			NextGameButton.SetActive(false);
        }
        // The result sprite starts at three times its size, and VictoryTimer shrinks it back to 1.
        Victory.transform.localScale = new Vector3(3f, 3f, 3f);
        StartCoroutine("VictoryTimer");
        ResultLabel.text = Score.ToString();

		StopCoroutine("GameTimer");
	}

	/// <summary>
	/// Stops only the tick chain; Time keeps its value until the Timer is restarted.
	/// </summary>
	private void GamePause()
	{
		StopCoroutine("Timer");
	}

	private void GameContinue()
	{
		StartCoroutine("Timer");
	}
    /// <summary>
    /// After ReadyGO starts, the label shows 2 after one second and 1 after two seconds. It then
    /// shows "Ready" at 2.5 seconds and "GO" at 3 seconds. About 0.7 seconds later, quiet looping
    /// music begins and GameStart runs.
    /// </summary>
    IEnumerator GameStartTimer()
    {
		//---------------------------1------2-----3-------------------- GO!--
        if (_StartNumber == 3)
        {
            _AudioSource.clip = Resources.Load("CommonSound/ReadyGO") as AudioClip;
            _AudioSource.Play();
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
            _AudioSource.clip = Resources.Load("CommonSound/普通關卡遊戲背景音樂") as AudioClip;
            _AudioSource.volume = 0.2f; 
            _AudioSource.Play();
            _AudioSource.loop = true;
            GameStart();
            // Stops any countdown instances still running that were started by name.
            StopCoroutine("GameStartTimer");
        }
    }

    public void GameStartButton()
    {
        GameExplan.SetActive(false);
        GameStartPanel.SetActive(true);
        StartCoroutine("GameStartTimer");
    }

    /// <summary>
    /// A finished round, with Time at 0, counts toward SequencePlayCount; a restart from pause in
    /// mid-round does not. Either way the scene reloads.
    /// </summary>
    public void ReStart()
    {
        if (Time <= 0)
        {
            PlayerPrefs.SetInt("SequencePlayCount", PlayerPrefs.GetInt("SequencePlayCount") + 1);
            Debug.Log(PlayerPrefs.GetInt("SequencePlayCount"));
        }
        Application.LoadLevel("SequenceGame");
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
	/// <summary>
	/// Raises the chosen percent by 10 and reloads the scene, which then rebuilds both word lists
	/// for the wider range.
	/// </summary>
	public void NextLevel()
	{
		PlayerPrefs.SetInt("ChoicePercent", PlayerPrefs.GetInt("ChoicePercent") + 10);
		
		Application.LoadLevel("SequenceGame");
	}
	/// <summary>
	/// Keeps the best score per book, module and percent, and overwrites it only with a higher
	/// score. It also moves the unlocked-percent counter forward when the highest open stage is
	/// passed.
	/// </summary>
	private void SaveScoreAndPercent(int CurrentScore)
	{
		int SaveScore = PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + PlayerPrefs.GetInt("ChoicePercent")+"SequenceBestScore");
		if (SaveScore < CurrentScore)
		{
			print(SaveScore);
			print(CurrentScore);
			PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + PlayerPrefs.GetInt("ChoicePercent") + "SequenceBestScore", CurrentScore);
		}
		int CurrentPercent = PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule")+"SequenceCurrentUnlockedPercent");

		// At 30%, 30/10-1 = 2, so a stored counter of 2 becomes 3. Replaying 20% leaves it
		// unchanged, and a missing counter reads 0, which matches the first stage at 10%.
		if (PlayerPrefs.GetInt("ChoicePercent") / 10 - 1 == CurrentPercent)
		{
            PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "SequenceCurrentUnlockedPercent", CurrentPercent + 1);
		}
	}
    /// <summary>
    /// Reads the pass-data JSON from Resources with LitJson and writes it into PlayerPrefs on every
    /// Start. It writes only these eight book/module keys.
    /// </summary>
    private void PassToObject()
    {
        TextAsset textasset = Resources.Load("Json/Pass") as TextAsset;
        Pass _Pass = JsonMapper.ToObject<Pass>(textasset.text);

        PlayerPrefs.SetString("Book1Module2PassData", _Pass._PassWord.Book1Module2);
        PlayerPrefs.SetString("Book1Module3PassData", _Pass._PassWord.Book1Module3);
        PlayerPrefs.SetString("Book1Module4PassData", _Pass._PassWord.Book1Module4);
        PlayerPrefs.SetString("Book1Module5PassData", _Pass._PassWord.Book1Module5);

        PlayerPrefs.SetString("Book2Module2PassData", _Pass._PassWord.Book2Module2);
        PlayerPrefs.SetString("Book2Module3PassData", _Pass._PassWord.Book2Module3);
        PlayerPrefs.SetString("Book2Module4PassData", _Pass._PassWord.Book2Module4);
        PlayerPrefs.SetString("Book2Module5PassData", _Pass._PassWord.Book2Module5);
    }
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

    /// <summary>
    /// Distinct words in the chosen percent range, worked out in Start.
    /// </summary>
    public int PercentNum = 0;
    /// <summary>
    /// Distinct words per ten-percent step, which is also the size of the newest slice in
    /// thisPercentWord.
    /// </summary>
    private int thisModuleNum=0;
    /// <summary>
    /// Shared cursor for both list-building loops in Start: it runs forward in the first and
    /// backward in the second.
    /// </summary>
    private int entryIndex = 0;
    private int WordCount = 0;
    private int thisModuleWordCount = 0;
    private string thisModulePassData;
    private string[] PassOver;
    /// <summary>
    /// The newest slice of entries. GetNextQuestion removes each entry it asks, until the list is
    /// empty.
    /// </summary>
    public List<ExamWord> thisPercentWord = new List<ExamWord>();
    /// <summary>
    /// Every entry up to the chosen percent; questions fall back to it once the slice is used up.
    /// </summary>
    public List<ExamWord> thisPercentAllWord = new List<ExamWord>();
    private string lastWord = string.Empty;
	private List<int> RandomTmp = new List<int>();
    public UILabel UnlockedLevelLabel;

    public GameObject NextGameButton;
    private string PassJsonString;
    private int PassScore;
    /// <summary>
    /// Set by PauseGame and cleared by ContinueGame; while it is set, Timer stops scheduling its
    /// next tick.
    /// </summary>
    private bool Pause;
}
