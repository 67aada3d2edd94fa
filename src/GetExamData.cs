using UnityEngine;
using LitJson;

/// <summary>
/// A lazily built loader of the module lists in Resources/Json: "Book1Module1Word" is Book1
/// Module1's word list and "Book1Module1Phrase" its phrase list.
/// </summary>
public class GetExamData
{
    /// <summary>
    /// Entries of the word list loaded last. Loading a phrase list leaves it alone, so callers that
    /// load both can still walk the word list up to this count.
    /// </summary>
    public static int ExamJsonCount;

    private static GetExamData _Instance = null;

    public static GetExamData Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new GetExamData();
            }
            return _Instance;
        }
    }

    public ExamJson GetExam(string BookAndModule, GameMode Mode)
    {
        TextAsset ExamText = Resources.Load("Json/" + BookAndModule + (Mode == GameMode.Squence ? "Word" : "Phrase")) as TextAsset;
        ExamJson _ExamJson = JsonMapper.ToObject<ExamJson>(ExamText.text);
        if (Mode == GameMode.Squence)
        {
            ExamJsonCount = _ExamJson.ExamData.Count;
        }
        return _ExamJson;
    }
}
