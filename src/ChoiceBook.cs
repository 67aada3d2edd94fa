/*
 * Lets the player pick a book: a click stores the button's name and number in PlayerPrefs and
 * loads ChoiceLevel, while the back button returns to SeconedMenu.
 */
using UnityEngine;

public class ChoiceBook : MonoBehaviour {
	public GameObject[] Book ;
	public GameObject BackButton ;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetString ("ChoiceBook", "");
		PlayerPrefs.SetInt ("HowManyBook",2);
		// Only the first HowManyBook entries, two here, get a click handler, so Book needs at
		// least two elements.
		for(int i=0;i<PlayerPrefs.GetInt("HowManyBook");++i){
			UIEventListener.Get (Book [i]).onClick = SaveChoiceBook;
		}
		UIEventListener.Get (BackButton).onClick = GoBack;
	}

	void SaveChoiceBook(GameObject Button){
		PlayerPrefs.SetString ("ChoiceBook", Button.name);
		// A button name outside Book1 to Book5 stores its name but keeps the previous
		// ChoiceBookNum.
		switch (Button.name) {
		case "Book1":
			PlayerPrefs.SetInt ("ChoiceBookNum",1);
			break;
		case "Book2":
			PlayerPrefs.SetInt ("ChoiceBookNum",2);
			break;
		case "Book3":
			PlayerPrefs.SetInt ("ChoiceBookNum",3);
			break;
		case "Book4":
			PlayerPrefs.SetInt ("ChoiceBookNum",4);
			break;
		case "Book5":
			PlayerPrefs.SetInt ("ChoiceBookNum",5);
			break;
		}

		Application.LoadLevel("ChoiceLevel");
	}
	void GoBack(GameObject Button){
		Application.LoadLevel ("SeconedMenu");
	}

}
