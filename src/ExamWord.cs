/// <summary>
/// One entry of a word or phrase list. A word with two parts of speech is stored as two
/// consecutive entries with the same English. Fields with nothing to show are empty strings.
/// </summary>
public class ExamWord
{
    public string English;
    public string Chinese1;
    public string Chinese2;
    public string Chinese3;
    public string Speech;
    public string Example1;
    public string Example2;
    public string Example3;
    public string Example4;
    public string Example5;
    public string Example6;
    public string Example1CH;
    public string Example2CH;
    public string Example3CH;
    public string Example4CH;
    public string Example5CH;
    public string Example6CH;
    public string KKPhonetic;
    public string ReadLevel;
    public string WordLevel;
}
