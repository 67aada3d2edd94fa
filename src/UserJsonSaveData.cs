using System.Collections.Generic;

/// <summary>
/// The progress document that SeconedMenu_ButtonClick and HttpDataAPI upload as JSON and
/// HttpDataAPI.GetSave restores. A first save leaves OnlineData and PayData null.
/// </summary>
public class UserJsonSaveData
{
    public UserProgressData ProgressData;
    public UserHistory History;
    public UserPayData PayData;
    public List<UserOnlineData> OnlineData;
}

public class UserProgressData
{
    public string BOOK;
    public string ID;
    public string IMEI;
    public string Name;
    public string Module;
    public string Memeroy;
    public string Choice;
    public string Hearing;
    public string Sequence;
    public string SCORE;
    public string Book1Module;
    public string Book2Module;
}

public class UserHistory
{
    public string DataTime;
    public string MatchCount;
    public string Memeroy;
    public string Choice;
    public string Hearing;
    public string Sequence;
}

/// <summary>
/// Paid flags of books 1 to 5, index 0 being book 1.
/// </summary>
public class UserPayData
{
    public List<int> PayBook;
}

/// <summary>
/// One book and module: each mode's unlocked step, the best score of each of the ten steps and
/// the phrase game's one best score.
/// </summary>
public class UserOnlineData
{
    public int BOOK;
    public int Module;
    public int Memeroy;
    public int Choice;
    public int Sequence;
    public int Hearing;
    public List<int> MemeroyScore;
    public List<int> SequenceScore;
    public List<int> HearingScore;
    public int ChoiceScore;
}
