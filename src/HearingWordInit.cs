/*
 * Spawns one tappable letter button for each character of Word at shuffled positions and checks
 * that the player taps them in spelling order. Awake copies and shuffles the positions, then Init
 * drives WaitToInit, which places one letter every 0.2 seconds and uses up a position each time.
 * WordButtonDown checks each tap against CurrentWordIndex and reports score, combo, sound and
 * effects through HearGame.Instance. A wrong tap resets the combo and briefly shows the wrong
 * panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HearingWordInit : MonoBehaviour 
{
	public string Word = string.Empty;
	
	public static HearingWordInit Instance;

	/// <summary>
	/// Position in Word of the next letter the player must tap; it moves forward only on a correct
	/// tap.
	/// </summary>
	private int CurrentWordIndex = 0;
	public List<Vector2> instantitedPos;
	
	
	void Awake()
	{
		Instance = this;
		instantitedPos = new List<Vector2>(GameInitSingleton.Instance.GetSequencePos());
		// Swaps 100 random pairs so letters do not appear in the stored order; a pair may repeat,
		// or an element may swap with itself.
		RandomPos();
	}

	void RandomPos()
	{
		for (int i=0; i<100; i++)
		{
			int indexA = Random.Range(0,instantitedPos.Count);
			int indexB = Random.Range(0,instantitedPos.Count);

			Vector2 temp = instantitedPos[indexA];

			instantitedPos[indexA] = instantitedPos[indexB];
			instantitedPos[indexB] = temp;

		}
	}

	/// <summary>
	/// Index of the letter that the next WaitToInit pass spawns; for "CAT" it goes 0, 1, 2, and
	/// spawning stops after the pass at 2, about 0.6 seconds after Init.
	/// </summary>
	private int InitIndex = 0;
	public void Init()
	{
		StartCoroutine("WaitToInit");
	}
	
	IEnumerator WaitToInit()
	{
		yield return new WaitForSeconds(0.2f);
		
		//Instantiate
		GameObject letterPrefab = Resources.Load("Prefabs/SequenceLetters") as GameObject;
		
		GameObject instantiatedGo = Instantiate(letterPrefab) as GameObject;
		instantiatedGo.transform.parent = GameObject.Find("UI Root/Camera/Top").transform;
		instantiatedGo.transform.localScale = new Vector3(1.42236f,1.42236f,1.42236f);
		
		int RandomIndex = Random.Range (0,instantitedPos.Count-1);
		instantiatedGo.transform.localPosition = instantitedPos[RandomIndex];
		// Removing the used position keeps later letters from sharing it, so the list needs at
		// least as many positions as Word has letters.
		instantitedPos.RemoveAt(RandomIndex);
		
		UIEventListener.Get(instantiatedGo).onClick = WordButtonDown;
		instantiatedGo.GetComponentInChildren<UILabel>().text = Word.Substring(InitIndex,1);
		
		if (InitIndex < Word.Length - 1)
		{
			InitIndex ++;
			StartCoroutine("WaitToInit");
		}
	}
	
	private void WordButtonDown(GameObject Button)
	{
		string WordObject = Button.GetComponentInChildren<UILabel>().text;
		
		// The check compares label text, so when a letter repeats, either button showing the
		// expected letter is accepted.
		if (WordObject == Word.Substring (CurrentWordIndex,1) )
		{
			// A letter counts once: it takes no more taps while it fades out.
			UIEventListener.Get(Button).onClick = null;
			HearGame.Instance.CurrentPos = HearGame.Instance._UICamera.ScreenToWorldPoint(Input.mousePosition);
			GameObject go = Instantiate (Resources.Load ("Prefabs/ComboEffect" + HearGame.Instance.CurrentComboEffect.ToString()),
			                             HearGame.Instance.CurrentPos,transform.rotation) as GameObject;
			go.transform.parent = HearGame.Instance.EffectParent;
			go.transform.localScale = new Vector3(1f,1f,1f);
			
			HearGame.Instance.TypeLabel.text += WordObject;
			HearGame.Instance.Combo +=1;
		
			HearGame.Instance.ButtonAudioSource.clip = Resources.Load("CommonSound/" + HearGame.Instance.ButtonAudioClip) as AudioClip;
			HearGame.Instance.ButtonAudioSource.Play();
			HearGame.Instance.Score += HearGame.Instance.BonusScore;
			
			if (CurrentWordIndex == Word.Length - 1)
			{
				FinishedWord();
			}
			else
			{
				CurrentWordIndex ++;
			}
			
			if (HearGame.Instance.isPlayTween == true)
			{
				TweenScale[] ts = Button.GetComponentsInChildren<TweenScale>();
				ts[0].to = HearGame.Instance.AlphaScaleEffectTo;
				ts[0].Play(true);
				
				// The callback is found by its method name string, so renaming TweenFinishde stops
				// the button from being destroyed after the tween.
				EventDelegate ed = new EventDelegate(this,"TweenFinishde");
				ed.parameters[0].obj = Button;
				
				ts[0].onFinished.Add(ed);
				Button.GetComponentInChildren<TweenAlpha>().Play(true);
				
				if ( HearGame.Instance.isPlayCircle == true)
				{
					// The second TweenScale under the button is taken to be the circle.
					ts[1].to = HearGame.Instance.AlphaScaleCircleTo;
					ts[1].Play(true);
				}
			}
			else
			{
				TweenFinishde(Button);
			}

		}
		else
		{
			WrongAnswer();
		}
	}
	private void FinishedWord()
	{
		HearGame.Instance.Next();
	}
	
	private void WrongAnswer()
	{
		HearGame.Instance.WrongPanel.SetActive(true);
		HearGame.Instance.WrongAudioSource.Play();
		HearGame.Instance.Combo = 0;
		
		StartCoroutine(WrongEffect());
	}
	
	private void TweenFinishde(GameObject e)
	{
		Destroy(e);
	}
	
	IEnumerator WrongEffect()
	{
		// Vibrates, then hides the wrong panel after half a second.
		Handheld.Vibrate();
		
		yield return new WaitForSeconds(0.5f);
		HearGame.Instance.WrongPanel.SetActive(false);
	}
}
