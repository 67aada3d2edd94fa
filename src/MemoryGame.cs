/*
 * Runs a timed word-matching round game in Unity: it reads the chosen book, module and percent
 * from PlayerPrefs, builds word lists from exam data, shows four English/Chinese button pairs per
 * round and scores matched pairs against a 60-second clock. Awake looks up the scene objects and
 * hides the panels, and Start builds the word lists for the chosen 10% band. GameStartButton runs
 * the countdown, which calls GameStart to show the first round and start Timer. Clicks go to
 * WordButtonDown, and every fourth match starts the next round through FinishedWord. When Time
 * reaches zero, GameEnd saves pass marks and scores to PlayerPrefs and runs VictoryTimer, which
 * may run KeyTimer to unlock the next module.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Round state lives in fields shared by the coroutines and the click handler, so only one round
/// should be built at a time.
/// </summary>
public class MemoryGame : MonoBehaviour
{
	/// <summary>
	/// Goes up by one for each pair laid out, so four per round across the whole game.
	/// </summary>
	public int index;
	
	public ExamJson _ExamJson;
	
	// both 1 is Eng another 2 is Chi
	public List<GameObject> Buttons;
	/// <summary>
	/// Label for each entry of Buttons at the same position. The shuffle swaps the text of even
	/// entries, and the duplicate-word check compares these texts, so the order must match Buttons.
	/// </summary>
	public List<UILabel> ButtonsLabel;
	
	/// <summary>
	/// Backing value for Combo. Write through Combo so that bonus, sound, effect and sprites stay
	/// in step.
	/// </summary>
	int _Combo = 0;
	public Transform EffectParent;
	public Camera _UICamera;
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static MemoryGame Instance;
	
	/// <summary>
	/// Points added per correct pair. Every assignment to Combo overwrites this starting value with
	/// a tier value.
	/// </summary>
	public int BonusScore = 2;
	/// <summary>
	/// Suffix of the "Prefabs/ComboEffect" prefab spawned on clicks, from 1 to 6 by combo tier.
	/// </summary>
	int CurrentComboEffect = 1;
	Vector2 CurrentPos = Vector2.zero;
	string ButtonAudioClip = string.Empty;
	
	int _Score = 0;
	
	/// <summary>
	/// Seconds left. Timer takes one off per second, and the Time setter ends the game at zero.
	/// </summary>
	int _Time = 60;
	
	/// <summary>
	/// Countdown value shown before play, stepped from 3 down to 1 by GameStartTimer.
	/// </summary>
	int _StartNumber = 3;
	
	public UILabel ScoreLabel,PointLabel, ResultLabel,PassLabel,LevelLabel,ModeLabel,GameStartNumberLabel;
	public AudioSource _AudioSource, ButtonAudioSource,WrongAudioSouce,VictoryAudio, UnlockedAudio;
	public GameObject WrongPanel,GameEndPanel,GameStartPanel,ComboSheet,GamePausePanel,GameExplan,UnlockedPanel,Unlocked;
	public UISprite ComboSprite1,ComboSprite2, ComboSprite3,UnlockedSprite;
	public GameObject timeIn,_ComboSprite1,Victory;
	
	/// <summary>
	/// Score needed to pass. Start parses it from PassLabel's text, and GameEnd compares Score
	/// against it.
	/// </summary>
	int PassScore;
	/// <summary>
	/// Set by PauseGame and cleared by ContinueGame. Timer reads it to decide whether to schedule
	/// its next tick.
	/// </summary>
	bool Pause;
	
	public UILabel PauseBook,PauseModule,PauseMode,PauseCurrentPercent;
	public UILabel EndBook,EndModule,EndMode,EndPercent;
	public UILabel StartBook,StartModule,StartMode,StartPercent;
	public GameObject NextGameButton;
	
	public int PercentNum;
	public int previousPercentNum;
	public int repeatWordCount;
	int thisModuleNum;
	int thisModuleWordCount;
	int entryIndex;
	int WordCount;
	/// <summary>
	/// Pass data for the chosen book and module, copied into PlayerPrefs by PassToObject just
	/// before Start reads it.
	/// </summary>
	string thisModulePassData;
	/// <summary>
	/// thisModulePassData split on '/'. VictoryTimer checks the first one or two entries against
	/// the module's saved pass marks.
	/// </summary>
	string[] PassOver;
	
	public List<string> thisPartWord;
	public List<ExamWord> thisPart;
	/// <summary>
	/// Indexes picked during round selection, taken from whichever list was drawn from, and sorted
	/// ascending after selection.
	/// </summary>
	public List<int> Xtemp;
	public List<string> wordTemp_list;
	int pick;
	
	/// <summary>
	/// First button pressed for the current pair, or null while no button is selected.
	/// </summary>
	public GameObject CompareIndex;
	/// <summary>
	/// Pairs matched in the current round. The fourth match moves on to the next round.
	/// </summary>
	public int CompleteCount;
	/// <summary>
	/// UI button of CompareIndex. It is disabled while selected, and WrongAnswer enables it again.
	/// </summary>
	public UIButton ButtonTemp;
	
	/// <summary>
	/// Scale targets and flags that SetEffectLevel sets for each effect level.
	/// </summary>
	public Vector3 AlphaScaleEffectTo;
	public Vector3 AlphaScaleCircleTo;
	public bool isPlayTween;
	public bool isPlayCircle;
	
	public UILabel UnlockedLevelLabel;
	
	/// <summary>
	/// First entry of each word in the current band that has only one entry.
	/// </summary>
	public List<ExamWord> thisPercentWord = new List<ExamWord>();
	/// <summary>
	/// Every entry from the start of the data through the first entry of the PercentNum-th distinct
	/// word.
	/// </summary>
	public List<ExamWord> thisPercentAllWord = new List<ExamWord>();
	/// <summary>
	/// Entries of band words that have more than one consecutive entry. Rounds draw from it and
	/// then remove the entries they used.
	/// </summary>
	public List<ExamWord> repeatPercentWord = new List<ExamWord>();
	public List<ExamWord> previousPercentAllWord = new List<ExamWord>();
	/// <summary>
	/// Distinct English texts of the repeated band words. repeatWordCount tracks its size.
	/// </summary>
	public List<string> repeatWord = new List<string>();
	/// <summary>
	/// Words are counted by comparing each entry with the one before it. Equal English texts in a
	/// row count once, but a word that comes back after other words counts again.
	/// </summary>
	string lastWord = string.Empty;
	
	public int Combo
	{
		
		get{ return _Combo; }
        set
        {
			_Combo = value;
			
			if(value <= 0)
				ComboSheet.SetActive(false);
			else
				ComboSheet.SetActive(true);
			
			// Picks the tier from the new value. For example, Combo = 5 gives BonusScore 6, clip
			// "din2" and effect 2, and Combo = 0 falls into the first tier with BonusScore 3.
			if( value <= 3)
			{
				BonusScore = 3;
				ButtonAudioClip = "din1";
				CurrentComboEffect = 1;
			}
			else if( value <= 6)
			{
				BonusScore = 6;
				ButtonAudioClip = "din2";
				CurrentComboEffect = 2;
			}
			else if( value <= 9)
			{
				BonusScore = 9;
				ButtonAudioClip = "din3";
				CurrentComboEffect = 3;
			}
			else if( value  <= 12 )
			{
				BonusScore = 12;
				ButtonAudioClip = "din4";
				CurrentComboEffect = 4;
			}
			else if( value <= 15)
			{
				BonusScore = 18;
				ButtonAudioClip = "din5";
				CurrentComboEffect = 5;
			}
			else
			{
				BonusScore = 30;
				ButtonAudioClip = "din6";
				CurrentComboEffect = 6;
			}
			
			// One digit uses the single sprite, and two digits split the value. For example, 27
			// gives the ones sprite "combo_number7" and the tens sprite "combo_number2". At 100 or
			// more neither branch runs, so the sprites keep their last images.
			if(value < 10)
			{
				_ComboSprite1 = ComboSprite1.gameObject;
				ComboSprite1.enabled = true;					
				ComboSprite1.spriteName = "combo_number" + value.ToString();
				ComboSprite2.enabled = false;
				ComboSprite3.enabled = false;
			}
			else if( value < 100 )
			{
				ComboSprite1.enabled = false;
				ComboSprite2.enabled = true;
				// From two digits on, the jump animation targets the ones-digit sprite instead of
				// the single-digit one, until the combo drops below 10 again.
				_ComboSprite1 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/99/1");
				ComboSprite3.enabled = true;				
				ComboSprite2.spriteName = "combo_number" + value%10;
				ComboSprite3.spriteName = "combo_number" + (value % 100- (value%10))/10;
			}
			
			// Runs on every assignment, including the reset to 0 after a wrong answer.
			StartCoroutine(ComboNumberJump(_ComboSprite1));
			PointLabel.text = BonusScore.ToString();
        }
	}
	
	public int Time
	{
		
		get{ return _Time; }
        set
        {
			_Time = value;
			
			// Only exactly zero ends the game. Timer lowers the value by one from 60, so the 60th
			// tick ends it.
			if(value == 0)
				GameEnd();
        }
	}
	
	public int Score
	{
		
		get{ return _Score; }
        set
        {
			// Updates ScoreLabel on every change. GameEnd parses ScoreLabel's text back into a
			// number to save it.
			_Score = value;
			ScoreLabel.text = _Score.ToString();
		}
	
	}
	

	
	/// <summary>
	/// Lifts the given sprite by 0.04 world units for 0.1 s and then puts it back down.
	/// </summary>
	IEnumerator ComboNumberJump(GameObject Sprite1)
	{
		Sprite1.transform.position = new Vector3(Sprite1.transform.position.x, Sprite1.transform.position.y + 0.04f, Sprite1.transform.position.z);
		yield return new WaitForSeconds(0.1f);
		Sprite1.transform.position = new Vector3(Sprite1.transform.position.x, Sprite1.transform.position.y - 0.04f, Sprite1.transform.position.z);
	}
	
	/// <summary>
	/// Looks objects up by full hierarchy path. A renamed or moved scene object makes Find return
	/// null, and the GetComponent call that follows then throws. Buttons must hold at least eight
	/// entries, and they stay hidden until the first round lays them out.
	/// </summary>
	void Awake(){
		Instance = this;
		ScoreLabel = GameObject.Find("UI Root/Camera/Top/ScoreSheet/ScoreLabel").GetComponent<UILabel>();
		PointLabel = GameObject.Find("UI Root/Camera/Top/ScoreSheet/PointLabel").GetComponent<UILabel>();
		LevelLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/LevelLabel").GetComponent<UILabel>();
		ModeLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/ModeLabel").GetComponent<UILabel>();
		ResultLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/ResultPointsLabel").GetComponent<UILabel>();
		PassLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/PassPointsLabel").GetComponent<UILabel>();
		LevelLabel = GameObject.Find("UI Root/Camera/GameEndPanel/EndBoard/LevelLabel").GetComponent<UILabel>();
		_AudioSource = GameObject.Find("SoundSource").GetComponent<AudioSource>();
		WrongAudioSouce = GameObject.Find("UI Root/Camera/WrongPanel/Sprite").GetComponent<AudioSource>();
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
		_ComboSprite1 = GameObject.Find("UI Root/Camera/Top/ComboSheet/Combo/9/1");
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
		
		ComboSprite2.enabled = false;
		ComboSprite3.enabled = false;
		
		for(int i = 0; i < 8; i++)
			Buttons[i].SetActive(false);
		
	}

	// Use this for initialization
	void Start ()
	{
		PassToObject();
		
		// Key is book + module + "PassData", the same form PassToObject writes.
		thisModulePassData = PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "PassData");
		PassOver = thisModulePassData.Split('/');
	
		// Loads the exam entries for the chosen book and module.
		_ExamJson = GetExamData.Instance.GetExam(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule"),GameMode.Squence);
		
		// Counts distinct words over GetExamData.ExamJsonCount entries, which must not be more
		// than ExamData holds.
		for(int i = 0;i < GetExamData.ExamJsonCount; i++){
			if(lastWord != _ExamJson.ExamData[i].English){
				lastWord = _ExamJson.ExamData[i].English;
				thisModuleWordCount++;
			}
		}
		
		// Distinct words per 10% band, rounded up. For example, 47 distinct words gives 5 words
		// per band, and fewer than ten words give 1.
		thisModuleNum = (int)Mathf.Ceil(thisModuleWordCount / 10f);
		
		// This is the number of distinct words covered up to the chosen percent, at most all of
		// them. For example, 47 words at 30% gives 5 * (30/10) = 15, and at 100% all 47.
		PercentNum = Mathf.Min((int)Mathf.Ceil(thisModuleWordCount / 10f) * (PlayerPrefs.GetInt("ChoicePercent")/10), thisModuleWordCount);
		lastWord = string.Empty;
		
		if(PlayerPrefs.GetInt("ChoicePercent") > 10){
			// This is the word count before the chosen band, whose thisModuleNum words end at
			// PercentNum. For example, 47 words at 30% gives 15 - 5 = 10. It is then used to find
			// where the current band starts in the entry list.
			previousPercentNum = PercentNum - thisModuleNum;
			// Walks entries until previousPercentNum new words are counted. It stops right after
			// the first entry of the last counted word, so with entries A, A, B, C and a target of
			// 2, it collects A, A, B.
			while(WordCount != previousPercentNum){
				if(_ExamJson.ExamData[entryIndex].English != lastWord)
				{
					WordCount++;
					lastWord = _ExamJson.ExamData[entryIndex].English;
				}
				previousPercentAllWord.Add(_ExamJson.ExamData[entryIndex]);
				entryIndex ++;
			}
			
		}
		
		WordCount = 0;
		lastWord = string.Empty;
		entryIndex = 0;
		
		// Same walk up to PercentNum words, which fills thisPercentAllWord. PercentNum is capped
		// at the word count, so the walk stays inside the data.
		while(WordCount != PercentNum)
		{
			if(_ExamJson.ExamData[entryIndex].English != lastWord)
			{
				WordCount++;
				lastWord = _ExamJson.ExamData[entryIndex].English;
			}
				thisPercentAllWord.Add(_ExamJson.ExamData[entryIndex]);
				entryIndex ++;

		}
					WordCount = 0;
					lastWord = string.Empty;
		// The band starts where the previous walk stopped, or at 0 for the first band.
		if(PlayerPrefs.GetInt("ChoicePercent") > 10)
		{
			entryIndex = previousPercentAllWord.Count;
		}else entryIndex = 0;
				// Reads thisModuleNum new words from the band start. The first entry of each word
				// goes to thisPercentWord. Each later entry of the same word goes to
				// repeatPercentWord, and its text is added once to repeatWord.
				while(WordCount < thisModuleNum)
				{
					if(thisPercentAllWord[entryIndex].English != lastWord)
					{
						WordCount++;
						lastWord = thisPercentAllWord[entryIndex].English;
						thisPercentWord.Add(thisPercentAllWord[entryIndex]);
					}else{
						if(!repeatWord.Contains(thisPercentAllWord[entryIndex].English)){
							repeatWord.Add(thisPercentAllWord[entryIndex].English);
							repeatWordCount++;
						}
						repeatPercentWord.Add(thisPercentAllWord[entryIndex]);
					}
					entryIndex++;
				}
				
				entryIndex = 0;
				int wordIndex = 0;
				bool PreviousList = false;
				
				// This pass moves the first entry of every repeated word from thisPercentWord into
				// repeatPercentWord. After it, each word lives in only one of the two lists. wordIndex
				// only advances when nothing was removed at that position, so the shifted-in
				// element is checked next.
				WordCount = thisPercentWord.Count;
				while(wordIndex < thisPercentWord.Count)
				{
					for(int i = 0; i < repeatWordCount; i++)
					{
						PreviousList = false;
						if(repeatWord[i] == thisPercentWord[wordIndex].English)
						{
							PreviousList = true;
							repeatPercentWord.Add(thisPercentWord[wordIndex]);
							thisPercentWord.RemoveAt(wordIndex);
						}
					}
					if(!PreviousList)
						wordIndex++;
					entryIndex++;
				}
		
		// Pass score comes from this fixed label text, so changing the label changes the pass
		// rule.
		PassLabel.text = "120";
		PassScore = int.Parse(PassLabel.text);
		
		string ModeText = string.Empty;
		
		// Mode name for the saved Gamemode value 0 to 3. Any other value leaves it empty.
		switch(PlayerPrefs.GetInt("Gamemode"))
		{
			case 0:
				ModeText = "听力";
				break;
			case 1:
				ModeText = "汉译英";
				break;
			case 2:
				ModeText = "配对";
				break;
			case 3:
				ModeText = "短语";
				break;
		}
		
		// The same book, module, mode and percent are shown on the pause, start and end panels.
		PauseBook.text = PlayerPrefs.GetString("ChoiceBook");
		StartBook.text = PlayerPrefs.GetString("ChoiceBook");
		EndBook.text = PlayerPrefs.GetString("ChoiceBook");
				
		PauseModule.text = PlayerPrefs.GetString("ChoiceModule");
		StartModule.text = PlayerPrefs.GetString("ChoiceModule");
		EndModule.text = PlayerPrefs.GetString("ChoiceModule");
		
		
		PauseMode.text = ModeText;
		StartMode.text = ModeText;
		EndMode.text = ModeText;
		
		
		PauseCurrentPercent.text = PlayerPrefs.GetInt("ChoicePercent").ToString() + "%";
		StartPercent.text = PlayerPrefs.GetInt("ChoicePercent").ToString() + "%";
		EndPercent.text = PlayerPrefs.GetInt("ChoicePercent").ToString() + "%";
	}
	
	/// <summary>
	/// Called at the end of the countdown. Timer is started by name so that GamePause can stop it
	/// by name.
	/// </summary>
	void GameStart()
	{
		GameStartPanel.SetActive(false);
		GetNextQuestion();
		StartCoroutine("Timer");
	}
	
	/// <summary>
	/// Removes the SequenceWordInit component from this object before building the next round.
	/// </summary>
	public void Next()
	{
		Destroy(gameObject.GetComponent<SequenceWordInit>());
		GetNextQuestion();
	}
	
	public void GetNextQuestion()
	{
		StartCoroutine(InitNextQuestions());
	}
	
	
	/// <summary>
	/// Builds one round: it chooses four entries into thisPart, lays them out as pairs for a
	/// one-second preview, then hides them, shuffles the English side and shows them again with
	/// click handlers attached.
	/// </summary>
	IEnumerator InitNextQuestions()
	{	
		CompleteCount = 0;
		thisPartWord = new List<string>();
		thisPart = new List<ExamWord>();
		Xtemp = new List<int>();
		wordTemp_list = new List<string>();
		pick = 0;
		entryIndex = 0;
		WordCount = 0;
		
		
		
		// With four or fewer entries in total, the else branch at the end draws four at random and
		// allows repeats.
		if(thisPercentAllWord.Count > 4)
		{
			if(repeatPercentWord.Count > 0)
			{
				
				// Random selection runs while at least four single words remain, or while
				// repeatPercentWord holds at least repeatWordCount entries. Both tests use integer
				// division. Otherwise the else branch drains what is left in order.
				if(thisPercentWord.Count/4 >= 1 || repeatPercentWord.Count/repeatWordCount >= 1)
				{
					
						thisPart.Clear();
						wordTemp_list.Clear();
						while(thisPart.Count < 4)
						{
							// On the first pass, draws repeated words at random until
							// repeatWordCount different English texts are in the round, one entry
							// each.
							if(wordTemp_list.Count == 0 && repeatPercentWord.Count > 0)
							{
								while(WordCount < repeatWordCount)
								{
									pick = Random.Range(0, repeatPercentWord.Count);
					
									if(!wordTemp_list.Contains(repeatPercentWord[pick].English))
										{
									thisPart.Add(repeatPercentWord[pick]);
									wordTemp_list.Add(repeatPercentWord[pick].English);
									WordCount += 1;
									Xtemp.Add(pick);
										}
								}
							}
					
					
							// Fills the rest from single words and removes each pick so later
							// rounds don't repeat it. When single words run out, it draws from all
							// entries and checks duplicates against thisPartWord.
							if(thisPart.Count < 4){
								if(thisPercentWord.Count > 0)
								{
								pick = Random.Range(0, thisPercentWord.Count);
								
								if(!wordTemp_list.Contains(thisPercentWord[pick].English))
									{
									thisPart.Add(thisPercentWord[pick]);
									wordTemp_list.Add(thisPercentWord[pick].English);
									thisPercentWord.RemoveAt(pick);
									}
								}
								else
								{
									
									pick = Random.Range(0, thisPercentAllWord.Count);
					
									if(!thisPartWord.Contains(thisPercentAllWord[pick].English))
										{
									thisPart.Add(thisPercentAllWord[pick]);
									thisPartWord.Add(thisPercentAllWord[pick].English);
									Xtemp.Add(pick);
										}
								}
							}
					}//While end
				}else
				{
					// Takes every remaining repeated entry, then single words in order until there
					// are four, and then random entries from the whole range whose English is not
					// yet in the round.
					thisPartWord.Clear();
						Debug.Log(repeatPercentWord.Count + "  " + thisPercentWord.Count);
						while(thisPart.Count < 4)
						{
							if(thisPartWord.Count == 0){
							
								if(repeatPercentWord.Count > 0)
								{
									while(repeatPercentWord.Count > 0)
									{
										thisPart.Add(repeatPercentWord[0]);
										thisPartWord.Add(repeatPercentWord[0].English);
										repeatPercentWord.RemoveAt(0);
									}
								}
							if(thisPercentWord.Count > 0)
							{
								
							while(thisPercentWord.Count > 0 && thisPart.Count < 4)
							{
								thisPart.Add(thisPercentWord[0]);
								thisPartWord.Add(thisPercentWord[0].English);
								thisPercentWord.RemoveAt(0);
							}
							}
							}
							
							if(repeatPercentWord.Count == 0 && thisPercentWord.Count == 0)
							{
								{
									
									pick = Random.Range(0, thisPercentAllWord.Count);
					
									if(!thisPartWord.Contains(thisPercentAllWord[pick].English))
										{
									thisPart.Add(thisPercentAllWord[pick]);
									thisPartWord.Add(thisPercentAllWord[pick].English);
									Xtemp.Add(pick);
										}
								}
								
							}
						}
				}
			}else{
				// This branch only runs with no repeated entries left, so the block at 521 has
				// nothing to draw and is skipped.
				if(thisPercentWord.Count/4 >= 1)
				{
					
						thisPart.Clear();
						wordTemp_list.Clear();
						while(thisPart.Count < 4)
						{
							if(wordTemp_list.Count == 0 && repeatPercentWord.Count > 0)
							{
								while(WordCount < repeatWordCount)
								{
									pick = Random.Range(0, repeatPercentWord.Count);
					
									if(!wordTemp_list.Contains(repeatPercentWord[pick].English))
										{
									thisPart.Add(repeatPercentWord[pick]);
									wordTemp_list.Add(repeatPercentWord[pick].English);
									WordCount += 1;
									Xtemp.Add(pick);
										}
								}
							}
					
					
							if(thisPart.Count < 4){
								pick = Random.Range(0, thisPercentWord.Count);
								
								if(!wordTemp_list.Contains(thisPercentWord[pick].English))
									{
									thisPart.Add(thisPercentWord[pick]);
									wordTemp_list.Add(thisPercentWord[pick].English);
									thisPercentWord.RemoveAt(pick);
									}
							}
					}//While end
				}else
				{
					// Fewer than four single words: all of them are taken, and the rest are random
					// entries from the whole range with English not yet used.
					thisPartWord.Clear();
						while(thisPart.Count < 4)
						{
							if(thisPartWord.Count == 0){
								if(thisPercentWord.Count > 0)
								{
							while(thisPercentWord.Count > 0)
							{
								thisPart.Add(thisPercentWord[0]);
								thisPartWord.Add(thisPercentWord[0].English);
								thisPercentWord.RemoveAt(0);
							}
								}
							}
							if(thisPercentAllWord.Count < 4)
							{
								Debug.Log("This Word is < 4");
								pick = Random.Range(0, thisPercentAllWord.Count);
									thisPart.Add(thisPercentAllWord[pick]);
									Xtemp.Add(pick);
							}else
							{
								pick = Random.Range(0, thisPercentAllWord.Count);
					
									if(!thisPartWord.Contains(thisPercentAllWord[pick].English))
										{
									thisPart.Add(thisPercentAllWord[pick]);
									thisPartWord.Add(thisPercentAllWord[pick].English);
									Xtemp.Add(pick);
										}
							}
						}
				}
			}
						
		}else
		{
			// Every pick goes into the round even if it repeats, so pairs can show the same word.
			// The naming step below lets such pairs match each other.
			while(thisPart.Count < 4)
			{
				Debug.Log("This Word is < 4");
				pick = Random.Range(0, thisPercentAllWord.Count);
				thisPart.Add(thisPercentAllWord[pick]);
				Xtemp.Add(pick);
			}
		}
		
		// Sorts Xtemp ascending by swapping pairs.
		for(int j = 0; j < Xtemp.Count-1; j++)
	    {
	        for(int k = j + 1; k < Xtemp.Count; k++)
	        {                     	
	            if(Xtemp[k] < Xtemp[j])
	            { 
	                int Temp = Xtemp[j];
                   	Xtemp[j] = Xtemp[k];
                   	Xtemp[k] = Temp;
	            }
	        }
	    }
		// Even buttons get English, odd buttons get Chinese1 cut at the first full-width
		// semicolon, so "A；B" shows "A".
		for(int i = 0; i < 4; i++)
		{
			
			index++;
			Buttons[i*2].SetActive(true);
			// Handlers are cleared during the preview so clicks there do nothing. They are
			// attached after the one-second preview below.
			UIEventListener.Get(Buttons[i*2]).onClick = null;
			Buttons[i*2].GetComponentInChildren<UILabel>().text = thisPart[i].English;
			Buttons[i*2+1].SetActive(true);
			if(thisPart[i].Chinese1.Contains("；")){
				Buttons[i*2+1].GetComponentInChildren<UILabel>().text = thisPart[i].Chinese1.Substring(0,thisPart[i].Chinese1.IndexOf("；"));
			}else{
				Buttons[i*2+1].GetComponentInChildren<UILabel>().text = thisPart[i].Chinese1;
			}
			// Two buttons match when their names are equal, and both buttons of pair i are named
			// i. Buttons of another pair with the same English text are renamed too. If pairs 0
			// and 2 show one word, at i = 2 buttons 0, 1, 4 and 5 all become "2", so either
			// Chinese button fits either English one.
			for(int cnt = 0; cnt<4; cnt++)
			{
				if(ButtonsLabel[i*2].text == ButtonsLabel[cnt*2].text)
				{
					Buttons[cnt*2].name = Buttons[i*2].name = "" + i;
					Buttons[cnt*2+1].name = Buttons[i*2+1].name = "" + i;
				}else
				{
					Buttons[i*2+1].name = "" + i;
					Buttons[i*2].name = "" + i;
				}
			}
			UIEventListener.Get(Buttons[i*2+1]).onClick = null;
			Buttons[i*2].GetComponent<UIButton>().isEnabled =true;
			Buttons[i*2+1].GetComponent<UIButton>().isEnabled =true;
		}
		//Wait Next 4 Word
		yield return new WaitForSeconds(1.0f);
		
		
		
		// After the preview, hides all eight buttons and attaches WordButtonDown.
		for(int i = 0; i < 8; i++)
		{
			Buttons[i].SetActive(false);
			
			UIEventListener.Get(Buttons[i]).onClick = WordButtonDown;
		}
		
		yield return new WaitForSeconds(1.0f);
		
		//RandomChoice
		for(int i = 0; i < 100; i++)
		{
			// Makes 100 random swaps of name and text among the four English buttons. The name
			// moves with its text, so matches stay right while the order changes. Chinese buttons
			// don't move in this step.
			int TmpRandomACount = Random.Range(0,4);
			int TmpRandomBCount = Random.Range(0,4);
			string TmpRandomAName = Buttons[TmpRandomACount*2].name;
			string TmpRandomAText = ButtonsLabel[TmpRandomACount*2].text;
			
			string TmpRandomBName = Buttons[TmpRandomBCount*2].name;
			string TmpRandomBText = ButtonsLabel[TmpRandomBCount*2].text;
			
			Buttons[TmpRandomACount*2].name = TmpRandomBName;
			ButtonsLabel[TmpRandomACount*2].text = TmpRandomBText;
			
			Buttons[TmpRandomBCount*2].name = TmpRandomAName;
			ButtonsLabel[TmpRandomBCount*2].text = TmpRandomAText;
		}
		
		
		int count = 0;
	
		for(int i = 0; i < 8; i++)
		{
			Buttons[i].SetActive(true);
			Buttons[i].GetComponent<UIButton>().isEnabled =true;
			
			// Each pair takes a row at y = 0.3 − 0.3 × row, so 0.3, 0, −0.3 and −0.6. A random
			// side puts English at x −0.2 with Chinese at 0.4, or English at 0.2 with Chinese at
			// −0.4.
			if((i % 2) == 0)
			{
				int RandomPOS = Random.Range(0,2);
				
				switch(RandomPOS)
				{
					case 0:
						Buttons[i].transform.position = new Vector2(-0.2f,0.3f - count*0.3f);
						Buttons[i+1].transform.position = new Vector3(0.4f,0.3f - count*0.3f);
						break;
					case 1:
						Buttons[i].transform.position = new Vector2(0.2f,0.3f - count*0.3f);
						Buttons[i+1].transform.position = new Vector3(-0.4f,0.3f - count*0.3f);
						break;
				
				}
				
			count++;
			}
			
		}
		
		
		// After a round that used repeated words, removes repeatPercentWord entries whose Chinese1
		// equals one of the first repeatWordCount round entries, so those words are not drawn
		// again.
		if(repeatPercentWord.Count > 0 && repeatPercentWord.Count/repeatWordCount >= 1)
		{
		
		for(int i = 0; i < repeatWordCount; i++)
		{
			for(int j = 0; j < repeatPercentWord.Count; j++)
			{
				if(thisPart[i].Chinese1 == repeatPercentWord[j].Chinese1)
				{
					repeatPercentWord.RemoveAt(j);
				}
			}
		}
		
		}
	}
	
	/// <summary>
	/// The first click stores the button and disables it so it can't be pressed again. The second
	/// click counts as a match only if the two sprite names differ and the button names are equal.
	/// Anything else goes to WrongAnswer.
	/// </summary>
	void WordButtonDown(GameObject Button)
	{
		if(CompareIndex == null)
		{
			// Converts the pointer to world space with the UI camera so the effect spawns under
			// the click.
			CurrentPos = _UICamera.ScreenToWorldPoint(Input.mousePosition);
			GameObject effect = Instantiate(Resources.Load("Prefabs/ComboEffect" + CurrentComboEffect.ToString()) as GameObject,CurrentPos,transform.rotation) as GameObject;
			effect.transform.parent = EffectParent;
			effect.transform.localScale = new Vector3(1,1,1);
			
			ButtonAudioSource.clip = Resources.Load("CommonSound/" + ButtonAudioClip) as AudioClip;
			ButtonAudioSource.Play();
			CompareIndex = Button;
			ButtonTemp = CompareIndex.GetComponent<UIButton>();
			ButtonTemp.isEnabled = false;
		}else
		{
				if(Button.GetComponent<UISprite>().spriteName != CompareIndex.GetComponent<UISprite>().spriteName)
				{
					if(Button.name == CompareIndex.name )
					{
						CurrentPos = _UICamera.ScreenToWorldPoint(Input.mousePosition);
						GameObject effect = Instantiate(Resources.Load("Prefabs/ComboEffect" + CurrentComboEffect.ToString()) as GameObject,CurrentPos,transform.rotation) as GameObject;
						effect.transform.parent = EffectParent;
						effect.transform.localScale = new Vector3(1,1,1);
						
						// Combo rises before the score is added, so the new tier's bonus counts.
						// For example, going from 3 to 4 sets BonusScore to 6, and 6 points are
						// added.
						Combo += 1;
						CompleteCount++;
						ButtonAudioSource.clip = Resources.Load("CommonSound/英翻中一組正確") as AudioClip;
						ButtonAudioSource.Play();
						CompareIndex.SetActive(false);
						Button.SetActive(false);
						Score += BonusScore;
						
						
						// After the fourth pair, moves the buttons back to the fixed left-English
						// layout, plays the end sound and builds the next round.
						if(CompleteCount == 4)
						{
							ButtonAudioSource.clip = Resources.Load("CommonSound/英翻中四組結束") as AudioClip;
							int Count = 0;
							for(int i = 0; i < 8; i++)
							{
								if((i % 2) == 0)
								{
											Buttons[i].transform.position = new Vector2(-0.2f,0.3f - Count*0.3f);
											Buttons[i+1].transform.position = new Vector3(0.4f,0.3f - Count*0.3f);
									
									Count++;
								}
							}
							
							
							
							ButtonAudioSource.Play();
							FinishedWord();
						}
						// Clears the selection so the next click starts a new pair.
						CompareIndex = null;
					}else{

						WrongAnswer(ButtonTemp);
					}

				}else{
					WrongAnswer(ButtonTemp);
				}
			}
		
		
	}
	
	void FinishedWord()
	{
		StartCoroutine(InitNextQuestions());
	}
	
	/// <summary>
	/// Enables the first button again and clears the selection. Combo = 0 hides the combo sheet and
	/// drops the bonus to 3.
	/// </summary>
	void WrongAnswer(UIButton Button)
	{
		Button.isEnabled = true;
		CompareIndex = null;
		WrongPanel.SetActive(true);
		WrongAudioSouce.Play();
		Combo = 0;
		StartCoroutine(WrongEffect());
	}
	
	/// <summary>
	/// Vibrates the device and shows the wrong panel for half a second.
	/// </summary>
	IEnumerator WrongEffect()
	{
		Handheld.Vibrate();
		yield return new WaitForSeconds(0.5f);
		WrongPanel.SetActive(false);
	}
	
	/// <summary>
	/// Every level starts from scale 1 with the tween on and the circle off. Level1 turns the tween
	/// off. Levels 3 to 6 add a circle scale of 100 to 400.
	/// </summary>
	void SetEffectLevel(GameEffect e)
	{
		AlphaScaleEffectTo = new Vector3(1,1,1);
		isPlayTween = true;
		isPlayCircle = false;
		
		switch(e)
		{
		case GameEffect.Level1:
			isPlayTween =false;
			break;
			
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
	/// Runs once per second and takes one second off the clock. The bar shrinks by 6.29 per tick,
	/// 377.4 over the full 60 s. It runs by name, so GamePause stops it and GameContinue starts it
	/// again.
	/// </summary>
	IEnumerator Timer()
	{
		yield return new WaitForSeconds(1.0f);
		// Lowering Time can reach zero and run GameEnd through the setter. After that, Time > 0
		// fails and no more ticks are scheduled.
		if(Time > 0)
		{
			Time--;
			if(Pause == false)
			{
				timeIn.transform.localScale = new Vector3(timeIn.transform.localScale.x - 6.29f, timeIn.transform.localScale.y, timeIn.transform.localScale.z);
				
				StartCoroutine("Timer");
			}
		}
	}
	
	/// <summary>
	/// Shrinks the Victory sprite from the scale GameEnd set by 0.2 every 0.1 s, starting a new
	/// instance for each step. When x reaches 1 or less, it plays _AudioSource once at full volume
	/// and checks for a module unlock.
	/// </summary>
	IEnumerator VictoryTimer()
	{
		
		if(Victory.transform.localScale.x > 1)
		{
			yield return new WaitForSeconds(0.1f);
			Victory.transform.localScale = new Vector3(Victory.transform.localScale.x-0.2f,Victory.transform.localScale.y-0.2f,Victory.transform.localScale.z-0.2f);
			StartCoroutine("VictoryTimer");
		
		}else
		{
			_AudioSource.loop = false;
			_AudioSource.volume = 1f;
			_AudioSource.Play();
			// Checks only while the book's unlocked module value is from 2 to 5, and only when the
			// chosen module number equals that value.
			if( PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") >= 2 && PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") < 6)
			{
				// Unlocks when the module's saved pass marks contain the first, or the first two,
				// pass data entries. GameEnd has already saved this game's mark, so a pass just
				// made counts.
				if(PassOver.Length == 1)
				{
					if(PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[0]) && PlayerPrefs.GetInt("ChoiceModuleNum") == PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED"))
					{
						UnlockedPanel.SetActive(true);
						StartCoroutine("KeyTimer");
					}
				}else
				{
					if(PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains(PassOver[0])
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
	/// Shows the next module number, grows Unlocked over 30 steps of 0.03 s (0.003 scale in total),
	/// then raises the book's unlocked module value by one, up to 6.
	/// </summary>
	IEnumerator KeyTimer()
	{
		Debug.Log(PlayerPrefs.GetString("ChoiceBook") + " " + (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED")+1));
		VictoryAudio.Stop();
		UnlockedLevelLabel.text = "Module" + (PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") +1);
		
		UnlockedAudio.Play();
		
		for(int i = 0; i < 30;i++)
		{
		yield return new WaitForSeconds(0.03f);
		Unlocked.transform.localScale += new Vector3(0.0001f,0.0001f,0.0001f);
		}
		
		if(PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") < 6){
			PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED",PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED") + 1);
		}
	}
	
	/// <summary>
	/// Reached from the Time setter when the clock hits zero. A pass adds "M&lt;percent&gt;P/" to
	/// the module's pass record once, so 30% adds "M30P/".
	/// </summary>
	void GameEnd()
	{
		GameEndPanel.SetActive(true);
		_AudioSource.clip = Resources.Load("CommonSound/BOOM") as AudioClip;
		
		if(Score >= PassScore)
		{
			if(!PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass").Contains("M"+PlayerPrefs.GetInt("ChoicePercent") + "P"))
			{
				PlayerPrefs.SetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass",
				PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass")+
					"M"+PlayerPrefs.GetInt("ChoicePercent") + "P/");
			}
			
			Debug.Log(PlayerPrefs.GetString(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "Pass"));
			
			// Score and ScoreLabel hold the same value, so this saves the current score.
			SaveScoreAndPercent(int.Parse(ScoreLabel.text));
			PlayerPrefs.SetString("MEMEROYPLAY","true");
			Victory.GetComponent<UISprite>().spriteName = "victory";
			VictoryAudio.clip = Resources.Load("CommonSound/勝利音樂") as AudioClip;
			VictoryAudio.Play();
			NextGameButton.SetActive(true);
			// 100% is the last band, so there is no next level to offer.
			if(PlayerPrefs.GetInt("ChoicePercent") == 100)
			{
				NextGameButton.SetActive(false);
			}
			
		}else{
			Victory.GetComponent<UISprite>().spriteName = "fall";
			VictoryAudio.clip = Resources.Load("CommonSound/失敗音樂") as AudioClip;
			VictoryAudio.Play();
			NextGameButton.SetActive(false);
		}
		
		// Starts the Victory sprite at scale 3 for VictoryTimer to shrink.
		Victory.transform.localScale = new Vector3(3,3,3);
		StartCoroutine("VictoryTimer");
	
		ResultLabel.text = Score.ToString();
		StopCoroutine("GameTimer");
		
	}
	
	void GamePause()
	{
		StopCoroutine("Timer");
	}
	void GameContinue()
	{
		
		StartCoroutine("Timer");
	}
	
	/// <summary>
	/// Shows 3, 2 and 1 one second apart, then "Ready" and "GO", then starts the background music
	/// and GameStart. Each step runs as a new instance started by name, and StopCoroutine by name
	/// ends the ones still running.
	/// </summary>
	IEnumerator GameStartTimer()
	{
		
		if(_StartNumber == 3){
			_AudioSource.clip = Resources.Load("CommonSound/ReadyGO") as AudioClip;
			_AudioSource.Play();
		}
		if(_StartNumber > 1){
			yield return new WaitForSeconds(1.0f);
			_StartNumber --;
			GameStartNumberLabel.text = _StartNumber.ToString();
			StartCoroutine("GameStartTimer");
		}
		
		if(_StartNumber == 1)
		{
			yield return new WaitForSeconds(.5f);
			GameStartNumberLabel.text="Ready";
			yield return new WaitForSeconds(.5f);
			GameStartNumberLabel.text="GO";
			yield return new WaitForSeconds(.7f);
			// Background music plays at 0.2 volume and loops. VictoryTimer later turns looping off
			// and sets full volume.
			_AudioSource.clip = Resources.Load("CommonSound/普通關卡遊戲背景音樂") as AudioClip;
			_AudioSource.volume = 0.2f;
			_AudioSource.Play();
			_AudioSource.loop = true;
			GameStart();
			StopCoroutine("GameStartTimer");
		}
	}
	
	//Button
	
	public void GameStartButton()
	{
		// Hides the instructions and runs the countdown.
		GameExplan.SetActive(false);
		GameStartPanel.SetActive(true);
		StartCoroutine("GameStartTimer");
	}
	
	public void ReStart()
	{
		// Raises the play count only when time has run out, then reloads the scene.
		if(Time <= 0){
			PlayerPrefs.SetInt("MemeroyPlayCount",PlayerPrefs.GetInt("MemeroyPlayCount") + 1);
		}
		Application.LoadLevel("MemeroyGame");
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
		// Raises the band by 10 and reloads, so Start rebuilds the word lists for the new percent.
		PlayerPrefs.SetInt("ChoicePercent", PlayerPrefs.GetInt("ChoicePercent") + 10);
		Application.LoadLevel("MemeroyGame");
	}
	
	void SaveScoreAndPercent(int CurrentScore)
	{
			
		// Best score is stored per book, module and percent.
		int _BestScore = PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + PlayerPrefs.GetInt("ChoicePercent") + "MemeroyBestScore");
		if(_BestScore < CurrentScore)
			PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + PlayerPrefs.GetInt("ChoicePercent") + "MemeroyBestScore",CurrentScore);
		
		
		int _Unlocked = PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "MemeroyCurrentUnlockedPercent");
		
		// Advances the unlocked band only when the played band is the next one in order. For
		// example, at 30%, 30/10 − 1 = 2, so a stored 2 becomes 3.
		if((PlayerPrefs.GetInt("ChoicePercent")/10-1) == _Unlocked)
			PlayerPrefs.SetInt(PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + "MemeroyCurrentUnlockedPercent",_Unlocked + 1);
	}
	
	void PassToObject()
	{
			// Reads the Json/Pass resource with LitJson and copies each module's pass data into
			// PlayerPrefs, where Start reads the chosen module's entry right after.
			TextAsset _TextAsset = Resources.Load("Json/Pass") as TextAsset;
			Pass _DataList = JsonMapper.ToObject<Pass>(_TextAsset.text);
			
			PlayerPrefs.SetString("Book1Module2PassData", _DataList._PassWord.Book1Module2);
			PlayerPrefs.SetString("Book1Module3PassData", _DataList._PassWord.Book1Module3);
			PlayerPrefs.SetString("Book1Module4PassData", _DataList._PassWord.Book1Module4);
			PlayerPrefs.SetString("Book1Module5PassData", _DataList._PassWord.Book1Module5);
			PlayerPrefs.SetString("Book2Module2PassData", _DataList._PassWord.Book2Module2);
			PlayerPrefs.SetString("Book2Module3PassData", _DataList._PassWord.Book2Module3);
			PlayerPrefs.SetString("Book2Module4PassData", _DataList._PassWord.Book2Module4);
			PlayerPrefs.SetString("Book2Module5PassData", _DataList._PassWord.Book2Module5);
	}
}
