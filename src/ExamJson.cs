using System.Collections.Generic;

/// <summary>
/// One module's word list or phrase list as read from Resources/Json by GetExamData.
/// </summary>
public class ExamJson
{
    public List<ExamWord> ExamData;
}
