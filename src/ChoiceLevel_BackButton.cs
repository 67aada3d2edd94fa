/*
 * Public handler that returns to the ChoiceBook scene when invoked.
 */
using UnityEngine;

public class ChoiceLevel_BackButton : MonoBehaviour {

	public void BackButton () {
		Application.LoadLevel ("ChoiceBook");
	}
}
