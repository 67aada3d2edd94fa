/*
 * Plays a splash sequence. LoGoTimer raises LOGO's alpha in ten steps of 0.1 every 0.05 s, holds
 * one second, lowers it the same way and hides LoGoPanel. It then plays a full-screen movie that
 * input can cancel, and MovieTimer loads MainMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Logo : MonoBehaviour {
	public GameObject LoGoPanel;
	public UISprite LOGO;

	private IEnumerator LoGoTimer () {
		for(int i = 0; i < 10; i ++){
			yield return new WaitForSeconds(0.05f);
			LOGO.color = new Color(255,255,255,LOGO.color.a + 0.1f);
		}

		yield return new WaitForSeconds(1.0f);
		for(int i = 0; i < 10; i ++){
			yield return new WaitForSeconds(0.05f);
			LOGO.color = new Color(255,255,255,LOGO.color.a - 0.1f);
		}
		yield return new WaitForSeconds(0.5f);

		LoGoPanel.SetActive(false);
		// On handheld platforms Unity pauses while this movie plays, so MovieTimer's scene load
		// comes after it.
		Handheld.PlayFullScreenMovie("Moive.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		StartCoroutine("MovieTimer");
	}

	private IEnumerator MovieTimer(){
		yield return new WaitForEndOfFrame ();
		Application.LoadLevel("MainMenu");
	}

	void Start(){
		StartCoroutine("LoGoTimer");
		LoGoPanel.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		//在logo animation沒有跑完時觸碰螢幕也沒有動作，在跑完時按下螢幕跳到下一關
		if(Input.GetMouseButtonUp(0) && !LoGoPanel.active){
			Application.LoadLevel ("MainMenu");
		}
	}
}
