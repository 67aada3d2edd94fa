/*
 * Each frame maps Target's world y position to a level value from 10 to 100 and shows the best
 * score saved for that level. Outside "Choice" mode, the first band whose upper bound is above y
 * wins; in "Choice" mode the level is always 100. GameMode comes from
 * ChoiceLevel_ButtonClick.Instance, so that instance must already exist.
 */
using UnityEngine;

public class DragLevel : MonoBehaviour {
    public GameObject Target;
    public UILabel LevelLabel;
    public UILabel ScoreLabel;
    private string ScoreString;
    private Vector2 LastPos = Vector2.zero;

    //切關卡
    private void Update () {
        if (ChoiceLevel_ButtonClick.Instance.GameMode != "Choice")
        {
            // Example: y = 0.2 fails the tests < 0.021 and < 0.168 but passes < 0.29, which gives
            // "30". Any y of 1.09 or more gives "100".
            if (Target.transform.position.y < 0.021f)
            {
                LevelLabel.text = "10";
            }
            else if (Target.transform.position.y < 0.168f)
            {
                LevelLabel.text = "20";
            }
            else if (Target.transform.position.y < 0.29f)
            {
                LevelLabel.text = "30";
            }
            else if (Target.transform.position.y < 0.429f)
            {
                LevelLabel.text = "40";
            }
            else if (Target.transform.position.y < 0.562f)
            {
                LevelLabel.text = "50";
            }
            else if (Target.transform.position.y < 0.69f)
            {
                LevelLabel.text = "60";
            }
            else if (Target.transform.position.y < 0.829f)
            {
                LevelLabel.text = "70";
            }
            else if (Target.transform.position.y < 0.956f)
            {
                LevelLabel.text = "80";
            }
            else if (Target.transform.position.y < 1.09f)
            {
                LevelLabel.text = "90";
            }
            else
            {
                LevelLabel.text = "100";
            }
        }
        else
        {
            LevelLabel.text = "100";
        }
        //列出分數
        ScoreString = PlayerPrefs.GetString("ChoiceBook") + PlayerPrefs.GetString("ChoiceModule") + int.Parse(LevelLabel.text) + ChoiceLevel_ButtonClick.Instance.GameMode + "BestScore";
        // GetInt returns 0 when nothing is saved under the key built from book, module, level
        // number, GameMode and "BestScore".
        ScoreLabel.text = PlayerPrefs.GetInt(ScoreString).ToString();
    }
}
