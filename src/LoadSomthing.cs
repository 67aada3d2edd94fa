/*
 * Fills a module's labels with its progress and scores when the scene starts. Awake finds the
 * labels by path under the parent's UNLOCKED node. Start then reads PlayerPrefs keys built from
 * the chosen book, the parent name and a mode suffix. It shows unlocked percentages, adds up best
 * scores per mode and stores the total back. Start relies on Awake having filled the label fields
 * first.
 */
using UnityEngine;

public class LoadSomthing : MonoBehaviour {

	public UILabel ScoreMemeroy;
	public UILabel ScoreHearing;
	public UILabel ScoreChoice;
	public UILabel ScoreSequence;
	public UILabel PercentMemeroy;
	public UILabel PercentHearing;
	public UILabel PercentChoice;
	public UILabel PercentSequence;
	public UILabel TotalScore;
	void Awake () {
		ScoreMemeroy = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/MemeroyButton/ScoreLabel").GetComponent<UILabel>();
		ScoreHearing = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/HearingButton/ScoreLabel").GetComponent<UILabel>();
		ScoreChoice = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/ChoiceButton/ScoreLabel").GetComponent<UILabel>();
		ScoreSequence = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/SequenceButton/ScoreLabel").GetComponent<UILabel>();
		PercentMemeroy = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/MemeroyButton/LevelLabel").GetComponent<UILabel>();
		PercentHearing = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/HearingButton/LevelLabel").GetComponent<UILabel>();
		PercentChoice = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/ChoiceButton/LevelLabel").GetComponent<UILabel>();
		PercentSequence = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/SequenceButton/LevelLabel").GetComponent<UILabel>();
		TotalScore = GameObject.Find("UI Root/Scroll View/"+transform.parent.name+"/UNLOCKED/ScoreLabel/ScorePointsLabel").GetComponent<UILabel>();
	}
	void Start () {
		// The stored value counts steps of ten. With ChoiceBook "Book1", parent "Module2" and 3
		// stored under Book1Module2MemeroyCurrentUnlockedPercent, the label reads "30%".
		PercentMemeroy.text	= (10*PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+"MemeroyCurrentUnlockedPercent")).ToString()+"%";
		PercentHearing.text	= (10*PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+"HearingCurrentUnlockedPercent")).ToString()+"%";
		PercentChoice.text	= (10*PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+"ChoiceCurrentUnlockedPercent")).ToString()+"%";
		PercentSequence.text= (10*PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+"SequenceCurrentUnlockedPercent")).ToString()+"%";
		int page = 0;
		int Unlocked = 0;
		int Sum = 0;

		// Each pass handles one mode, 0 to 3, and resets Sum so totals never carry across modes.
		for(int i = 0;i<4;++i)
		{
			page = i;
			Sum = 0;
			switch (page)
			{
			case 0://Memeroy按鈕
				Unlocked=PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+"MemeroyCurrentUnlockedPercent");
				break;
			case 1://Hearing按鈕
				Unlocked=PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+"HearingCurrentUnlockedPercent");
				break;
			case 2://Choice按鈕
				Unlocked=PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+"ChoiceCurrentUnlockedPercent");
				break;
			case 3://Sequence按鈕
				Unlocked=PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+"SequenceCurrentUnlockedPercent");
				break;
			}

			// n*10 binds before the string concatenation, so Unlocked 3 reads
			// Book1Module210MemeroyBestScore, then the 20 and 30 keys. The label shows the running
			// sum after each read. With Unlocked 0 the label keeps its scene text.
			for(int n = 1;n <= Unlocked; ++n)
			{
				switch (page)
				{
				case 0://Memeroy按鈕
					Sum +=PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+n*10+"MemeroyBestScore");
					ScoreMemeroy.text = Sum.ToString();
					break;
				case 1://Hearing按鈕
					Sum +=PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+n*10+"HearingBestScore");
					ScoreHearing.text = Sum.ToString();
					break;
				case 2://Choice按鈕
					// The Choice label is assigned, not summed. Once at least one step is
					// unlocked, it shows the single score stored under the 100 key.
					Sum =PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+"100ChoiceBestScore");
					ScoreChoice.text = Sum.ToString();
					break;
				case 3://Sequence按鈕
					Sum +=PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+n*10+"SequenceBestScore");
					ScoreSequence.text = Sum.ToString();
					break;
				}
			}

		}

		// All four labels must hold integer text at this point, or int.Parse throws.
		TotalScore.text = (int.Parse (ScoreMemeroy.text)+int.Parse (ScoreHearing.text)+ int.Parse (ScoreChoice.text) + int.Parse (ScoreSequence.text)).ToString();
		// Saves the total under a key such as Book1Module2TotalScore.
		PlayerPrefs.SetInt (PlayerPrefs.GetString("ChoiceBook")+transform.parent.name+"TotalScore", int.Parse (TotalScore.text));
	}


}
