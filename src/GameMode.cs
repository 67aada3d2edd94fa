/// <summary>
/// Which list GetExamData reads: Choice is the phrase list, Squence the word list.
/// </summary>
public enum GameMode
{
    Choice,
    Squence
}
