/*
 * Decides how many module boards of the chosen book appear unlocked, and wires a purchase button.
 * The PlayerPrefs value "Book<n>ModuleLOCKED" holds the unlocked count. Awake seeds it and raises
 * it for paid books; Start then reads it for the current ChoiceBook, so Awake's writes are in
 * place first. SwitchBook sets the book and gem sprites, and for Book1 and Book2 it also sets
 * eight unlock-condition texts.
 */
using UnityEngine;

public class Locked : MonoBehaviour {
	public GameObject[] BoardUnlocked;
	public GameObject[] BoardLocked;
	public int Level;
	public UISprite BookSprite;
	public UISprite StoneSprite;
	public GameObject PayButton;

	public UILabel[] LevelPassLabel;
	// Use this for initialization
	private void Awake(){
		// When both keys read 0, as on a fresh install, Book1 and Book2 each start with one
		// unlocked board.
		if(PlayerPrefs.GetInt("Book1ModuleLOCKED") == 0 && PlayerPrefs.GetInt("Book2ModuleLOCKED") == 0){
			PlayerPrefs.SetInt("Book1ModuleLOCKED",1);
			PlayerPrefs.SetInt("Book2ModuleLOCKED",1);
		}
		Debug.Log(PlayerPrefs.GetInt("Book1ModuleLOCKED"));


		for(int i = 1; i < 6; i ++){
			// A paid book (PayBook<n> = 1) is raised to 2 but never lowered, so a value of 2 or
			// more is kept.
			if(PlayerPrefs.GetInt("Book" + i + "ModuleLOCKED") < 2 && PlayerPrefs.GetInt("PayBook" + i) == 1){
				Debug.Log("GetBook");
				PlayerPrefs.SetInt("Book" + i + "ModuleLOCKED",2);
			}
		}
	}

	private void Update(){
		// In development builds, Space marks Book1 as paid; this takes effect the next time Awake
		// runs.
		if(Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Space)){
			PlayerPrefs.SetInt("PayBook1",1);
		}
	}

	void Start () {
		SwitchBook(PlayerPrefs.GetString("ChoiceBook"));
		UIEventListener.Get(PayButton).onClick = GoPayPaul;
		Level = PlayerPrefs.GetInt(PlayerPrefs.GetString("ChoiceBook") + "ModuleLOCKED");
		// A value of 2 unlocks boards 0 and 1, and 0 leaves every board locked. Both arrays need
		// at least Level entries.
		for(int i = 0; i < Level; i ++){
			BoardUnlocked[i].SetActive(true);
			BoardLocked[i].SetActive(false);
		}
	}

	void GoPayPaul(GameObject e){
		PurchaseExample.Instance.DoBilling(PlayerPrefs.GetString("ChoiceBook"),6);
	}

	void SwitchBook(string Book){
		switch (Book)
		{
		case("Book1"):
			BookSprite.spriteName = "關卡選單-02";
			StoneSprite.spriteName = "紅寶石";
			// LevelPassLabel needs at least eight entries for Book1 and Book2. For Book3 to Book5
			// the labels keep their current text.
			LevelPassLabel[0].text = "BOOK 1-Module2 配对完成度达到30%";
			LevelPassLabel[1].text = "BOOK 1-Module2 短语完成度达到100%";
			LevelPassLabel[2].text = "BOOK 1-Module3 汉译英完成度达到30%";
			LevelPassLabel[3].text = "BOOK 1-Module3 配对完成度达到30%";
			LevelPassLabel[4].text = "BOOK 1-Module4 听力完成度达到30%";
			LevelPassLabel[5].text = "BOOK 1-Module4 短语完成度达到100%";
			LevelPassLabel[6].text = "BOOK 1-Module5 汉译英完成度达到50%";
			LevelPassLabel[7].text = "BOOK 1-Module5 听力完成度达到50%";
			break;
		case("Book2"):
			BookSprite.spriteName = "關卡選單-03";
			StoneSprite.spriteName = "黃寶石";
			LevelPassLabel[0].text = "BOOK 2-Module2 听力完成度达到30%";
			LevelPassLabel[1].text = "BOOK 2-Module2 短语完成度达到100%";
			LevelPassLabel[2].text = "BOOK 2-Module3 汉译英完成度达到30%";
			LevelPassLabel[3].text = "BOOK 2-Module3 听力完成度达到30%";
			LevelPassLabel[4].text = "BOOK 2-Module4 配对完成度达到50%";
			LevelPassLabel[5].text = "BOOK 2-Module4 汉译英完成度达到50%";
			LevelPassLabel[6].text = "BOOK 2-Module5 听力完成度达到70%";
			LevelPassLabel[7].text = "BOOK 2-Module5 短语完成度达到100%";
			break;
		case("Book3"):
			BookSprite.spriteName = "關卡選單-04";
			StoneSprite.spriteName = "綠寶石";
			break;
		case("Book4"):
			BookSprite.spriteName = "關卡選單-05";
			StoneSprite.spriteName = "藍寶石";
			break;
		case("Book5"):
			BookSprite.spriteName = "關卡選單-06";
			StoneSprite.spriteName = "紫寶石";
			break;
		}
	}
}
