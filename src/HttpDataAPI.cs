/*
 * Connects the game to a remote HTTP service through Unity's WWW class. It covers account checks,
 * registration, login, loading and uploading a JSON progress save, and the province, city, school
 * and class dropdown lists. Public methods encode their inputs into fields, then start a coroutine
 * or upload that builds the request URL from those fields. PlayerPrefs is the shared store between
 * the steps: GetSave copies a downloaded save into many keys, and ToJson_Have reads the same keys
 * back to build the upload that SaveData posts and UpdateSaveData polls. The list calls depend on
 * one another, because city, school, class and GetPD reuse the encoded province, city and school
 * strings kept by the earlier calls.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class HttpDataAPI : MonoBehaviour
{
    
   	public string url;
    public  List<string> Province;
    public  List<string> City;
    public  List<string> School;
    public  List<string> Class;
    public  List<string> PDLIST;
    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static HttpDataAPI Instance = null;
    /// <summary>
    /// When true, coroutines also log raw server replies and the parsed status.
    /// </summary>
    public bool isDebugLog;
    public static bool LoginCheck;
    /// <summary>
    /// Set by WWWGetAccountisExist to "Repeat", "NORepeat" or "Failure". It stays empty while the
    /// request is pending or when the reply matches none of the markers. WWWCreatAccount reads it
    /// to refuse a duplicate registration.
    /// </summary>
    public static string AccountStatus = string.Empty;

    /// <summary>
    /// Receives the encrypted form of whatever IDdes was given.
    /// </summary>
    public string _IDdes;
    /// <summary>
    /// Holds the encrypted id from the most recent call. The coroutines build their URLs from it,
    /// and UpdateSaveData reuses it later for the ranking URL.
    /// </summary>
    public string ID;
    public string Password;
    /// <summary>
    /// Name, SD, GD and LD hold Encode output set by CreatAccount. Name is also what gets stored as
    /// PlayerName after a registration.
    /// </summary>
    public string Name;
    public string SD;
    public string GD;
    public string LD;
    /// <summary>
    /// These colliders are re-enabled after a failed registration so the form can be used again.
    /// </summary>
    public BoxCollider[] SignBoxCollider;
    /// <summary>
    /// Holds the encrypted form of the value passed to LoginStatus.
    /// </summary>
    private string MID;
    public string APPID;
    

    private JsonData _JsonData;
    /// <summary>
    /// The upload started by SaveData, which UpdateSaveData checks until it is done.
    /// </summary>
    private WWW WWWOnUpdate;
    /// <summary>
    /// Only replaced when SaveData receives a non-null panel, so it can still point at a panel from
    /// an earlier upload.
    /// </summary>
    private GameObject PublicLoadingPanel;

    /// <summary>
    /// These four colliders are enabled again once an upload finishes while the SeconedMenu scene
    /// is loaded.
    /// </summary>
    public BoxCollider GOBACK;
    public BoxCollider GONEXT;
    public BoxCollider GORANK;
    public BoxCollider CHANGEDEVICES;

    /// <summary>
    /// The encoded strings below persist between calls. For example, GetClass sends the
    /// EnProvinceString and EnCityString left by earlier GetCity and GetSchool calls.
    /// </summary>
    private string ProvinceString;
    private string EnProvinceString;
    private int count;
    private string CityString;
    private string EnCityString;
    private string ClassString;
    private string EnSchoolString;
    private string PDString;
    private string EnPDString;
    

    /// <summary>
    /// Replaced with a fresh form on every SaveData call, so fields from an earlier upload are not
    /// carried over.
    /// </summary>
    private WWWForm _OnUpdatePostForm = new WWWForm();
    private string CurrentJsonString = string.Empty;
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {

    }
    #region WWW Post
    #region 检查平板账号是否已存在
    /// <summary>
    /// Clears AccountStatus before the request, so a caller polling it sees an empty value until
    /// the reply arrives.
    /// </summary>
    public void GetAccountisExist(string _ID)
    {
        ID = desEncryptBase64(_ID);  
        AccountStatus = string.Empty;
        StartCoroutine("WWWGetAccountisExist");
    }
    /// <summary>
    /// The checks run in order, so a reply containing both "YES" and "NO" counts as "Repeat". A
    /// reply with none of the markers leaves the status empty.
    /// </summary>
    IEnumerator WWWGetAccountisExist()
    {
        WWW www = new WWW("http://voc.vocab-service.example:82/LV/CheckAccount.aspx?ID=" + ID);
        yield return www;
        if (www.text.Contains("YES"))
        {
            AccountStatus = "Repeat";
        }
        else if (www.text.Contains("NO"))
        {
            AccountStatus = "NORepeat";
        }
        else if (www.text.Contains("Failure"))
        {
            AccountStatus = "Failure";
        }
        if (isDebugLog)
        {
            Debug.Log(www.text);
            Debug.Log(AccountStatus);
        }
    }
    #endregion

    #region 创建平板账号
    /// <summary>
    /// The id and password are DES-encrypted, while the name and the SD, GD and LD values only go
    /// through Encode. The plain _ID is passed on so it can be stored in PlayerPrefs unchanged.
    /// </summary>
    public void CreatAccount(string _ID, string _PSW, string _Name, string _SD, string _GD, string _LD, UILabel _CreateLabel, GameObject _CreatePanel, string _MID)
    {
        Name = Encode(_Name);
        ID = desEncryptBase64(_ID);
        Password = desEncryptBase64(_PSW);
        SD = Encode(_SD);
        GD = Encode(_GD);
        LD = Encode(_LD);
        StartCoroutine(WWWCreatAccount(_CreateLabel, _CreatePanel, _ID, _MID));
    }
    /// <summary>
    /// The request starts at once, but the dots animation runs first. Labels change after 1, 2 and
    /// 3 seconds, plus one more second, so the reply is examined no sooner than about 4 seconds
    /// after the call.
    /// </summary>
    IEnumerator WWWCreatAccount(UILabel _CreateLabel, GameObject _CreatePanel, string _PlayerID, string MID)
    {
        WWW www = new WWW("http://voc.vocab-service.example:82/LV/Regist.aspx?ID=" + ID + "&PWS=" + Password + "&NAME=" + Name + "&SD=" + SD + "&GD=" + GD + "&LD=" + LD);
        
        // This log line repeats the request URL without the password parameter.
        Debug.Log("http://voc.vocab-service.example:82/LV/Regist.aspx?ID=" + ID + "&NAME=" + Name + "&SD=" + SD + "&GD=" + GD + "&LD=" + LD);
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(1.0f);
            switch (i)
            {
                case 0:
                    _CreateLabel.text = "Loading.";
                    break;
                case 1:
                    _CreateLabel.text = "Loading..";
                    break;
                case 2:
                    _CreateLabel.text = "Loading...";
                    yield return new WaitForSeconds(1.0f);
                    break;
            }
        }
        yield return www;
        // Uses the status left by an earlier GetAccountisExist. If that check never ran or is
        // still pending, the status is empty and the server reply decides the outcome.
        if (AccountStatus ==  "Repeat")
        {
           
            _CreateLabel.text = "此帐号已重复注册";

        }
        else
        {
            Debug.Log(www.text);
            if (www.text.Contains("OK"))
            {
                // Every PlayerPrefs key is wiped before the new account is seeded, so progress
                // from any earlier player on this device is lost. ToJson then uploads an all-zero
                // save for the new id.
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetString("PlayerIMEI", MID);
                Debug.Log(PlayerPrefs.GetString("PlayerIMEI"));
                PlayerPrefs.SetString("PlayerName", Name);
                PlayerPrefs.SetString("PlayerID", _PlayerID);
                PlayerPrefs.SetString("LoginTime", DateTime.Now.ToString("yyyy-MM-dd/HH-mm"));
                _CreateLabel.text = "注册成功";
                ToJson();
            }
            else
            {
                // Any reply without "OK" is treated as failure. The panel closes after half a
                // second and the sign-up colliders are enabled again.
                _CreateLabel.text = "注册失败";
                yield return new WaitForSeconds(0.5f);
                _CreatePanel.SetActive(false);
                for (int i = 0; i < SignBoxCollider.Length; i++)
                {
                    SignBoxCollider[i].enabled = true;
                }
            }
        }
        
        if (isDebugLog)
        {
            Debug.Log(www.text);
        }
    }
    #endregion

    #region 验证登入
    /// <summary>
    /// The id, password, app id and MID are all encrypted before the coroutine builds the query
    /// string. The plain id goes along to be compared with the stored PlayerID.
    /// </summary>
    public void LoginStatus( string _ID, string _PSW, string _APPID, string _MID, UILabel _LoadingLabel, GameObject _LoadingPanel)
    {
        ID = desEncryptBase64(_ID);  
        Password = desEncryptBase64(_PSW);
        APPID = desEncryptBase64(_APPID);
		MID = desEncryptBase64(_MID);
        StartCoroutine(WWWLoginStatus(_LoadingLabel, _LoadingPanel, _ID));
    }

    /// <summary>
    /// Uses the same animation as registration, so the reply is read after about 4 seconds.
    /// </summary>
    IEnumerator WWWLoginStatus(UILabel _LoadingLabel, GameObject _LoadingPanel, string PlayerID)
    {
        WWW www = new WWW("http://voc.vocab-service.example:82/LV/LoginStatus.aspx?ID=" + ID + "&PID=" + Password + "&UID=" + APPID + "&MID=" + MID);
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(1.0f);
            switch (i)
            {
                case 0:
                    _LoadingLabel.text = "Loading.";
                    break;
                case 1:
                    _LoadingLabel.text = "Loading..";
                    break;
                case 2:
                    _LoadingLabel.text = "Loading...";
                    yield return new WaitForSeconds(1.0f);
                    break;
            }
        }
        yield return www;
        Debug.Log(www.text);
        if (www.text.Contains("Success"))
        {
            // Prefs are wiped only when a different player logs in, so a returning player keeps
            // the local progress.
            if (PlayerID != (PlayerPrefs.GetString("PlayerID")))
            {
                PlayerPrefs.DeleteAll();
            }
            PlayerPrefs.SetString("PlayerID", PlayerID);
            PlayerPrefs.SetString("LoginTime",DateTime.Now.ToString("yyyy-MM-dd/HH-mm"));
            _LoadingLabel.text = "登入成功";
            yield return new WaitForSeconds(1.0f);
            Application.LoadLevel("SeconedMenu");
        }
        else if(www.text.Contains("Failure"))
        {
            PlayerPrefs.SetString("PlayerID", string.Empty);
            _LoadingLabel.text = "登入失败";
            yield return new WaitForSeconds(0.5f);
            _LoadingPanel.SetActive(false);
        }
        if (isDebugLog)
        {
            Debug.Log(www.text);
        }
    }
    #endregion

    #region 取得账号资料
    /// <summary>
    /// Only the id and app id are encrypted here. The plain password is kept for the LoginStatus
    /// call that may follow, which encrypts it itself.
    /// </summary>
    public void GetData(string _ID, string _PassWord, string _APPID, UILabel _LoadingLabel, GameObject _LoadingPanel)
    {
        APPID = desEncryptBase64(_APPID);
        ID = desEncryptBase64(_ID);
        StartCoroutine(WWWGetData(_ID, _PassWord, _LoadingLabel, _LoadingPanel));
    }

    /// <summary>
    /// The whole reply is saved as CurrentData before it is checked, because GetSave reads it from
    /// PlayerPrefs rather than from the WWW object.
    /// </summary>
    IEnumerator WWWGetData(string _ID, string _PassWord, UILabel _LoadingLabel, GameObject _LoadingPanel)
    {
        WWW www = new WWW("http://voc.vocab-service.example:82/LV/AppData.aspx?Type=2&ID=" + ID + "&UID=" + APPID);
        Debug.Log("http://voc.vocab-service.example:82/LV/AppData.aspx?Type=2&ID=" + ID + "&UID=" + APPID);
        yield return www;
        Debug.Log(www.text);
        PlayerPrefs.SetString("CurrentData", www.text);
        // A reply containing "Name" is taken as an existing save. GetSave runs first so that
        // PlayerDataIMEI holds the value from this reply before the comparisons below.
        if (www.text.Contains("Name"))
        {
            GetSave();
            PlayerPrefs.SetInt("MemeroyPlay", 0);
            PlayerPrefs.SetInt("SequencePlay", 0);
            PlayerPrefs.SetInt("ChoicePlay", 0);
            PlayerPrefs.SetInt("Hearing", 0);
            // Device matching happens only in MainMenu. A matching PlayerDataIMEI goes through the
            // full login. An empty value or the literal "999999999" uploads the local prefs with
            // ToJson_Have, which leads through SaveData and UpdateSaveData to SeconedMenu. Any
            // other value fails.
            if (Application.loadedLevelName == "MainMenu")
            {
                yield return new WaitForSeconds(1.0f);
                if (PlayerPrefs.GetString("PlayerDataIMEI") == PlayerPrefs.GetString("PlayerIMEI"))
                {
                    Debug.Log("is Logining");
                    LoginStatus(_ID, _PassWord, "00001", PlayerPrefs.GetString("PlayerIMEI"), _LoadingLabel, _LoadingPanel);
                }
                else if (PlayerPrefs.GetString("PlayerDataIMEI") == string.Empty)
                {
                    Debug.Log("No imei login");
                    PlayerPrefs.SetString("LoginTime", DateTime.Now.ToString("yyyy-MM-dd/HH-mm"));
                    ToJson_Have();
                }
                else if (PlayerPrefs.GetString("PlayerDataIMEI") == "999999999")
                {
                    Debug.Log("this ID is test");
                    PlayerPrefs.SetString("LoginTime", DateTime.Now.ToString("yyyy-MM-dd/HH-mm"));
                    ToJson_Have();
                }
                else
                {
                    _LoadingLabel.text = "登入失败";
                    yield return new WaitForSeconds(0.5f);
                    _LoadingPanel.SetActive(false);
                }
            }
        }
        else
        {
            _LoadingLabel.text = "登入失败";
            yield return new WaitForSeconds(1.0f);
            _LoadingPanel.SetActive(false);
        }

        if (isDebugLog)
        {
            Debug.Log(www.text);
        }

    }


    /// <summary>
    /// The save is skipped entirely if the stored reply contains "NO" anywhere. In that case
    /// PlayerDataIMEI keeps whatever value it had before.
    /// </summary>
    private void GetSave()
    {
        if (PlayerPrefs.GetString("CurrentData").Contains("NO") != true)
        {
            CurrentJsonString = PlayerPrefs.GetString("CurrentData");
            _JsonData = JsonMapper.ToObject(CurrentJsonString);

            Debug.Log(CurrentJsonString);

            UserJsonSaveData TempUserJsonSaveData = JsonMapper.ToObject<UserJsonSaveData>(CurrentJsonString);
            // The save's IMEI is always recorded. Progress is only copied into prefs when it
            // matches the local PlayerIMEI or is empty.
            PlayerPrefs.SetString("PlayerDataIMEI", TempUserJsonSaveData.ProgressData.IMEI);
            if (PlayerPrefs.GetString("PlayerDataIMEI") == PlayerPrefs.GetString("PlayerIMEI") || PlayerPrefs.GetString("PlayerDataIMEI") == string.Empty)
            {
                // int.Parse throws if BOOK or any of the percent fields below is not an integer,
                // which stops the copy partway through.
                PlayerPrefs.SetInt("HowManyBook", int.Parse(TempUserJsonSaveData.ProgressData.BOOK));
                PlayerPrefs.SetString("PlayerID", TempUserJsonSaveData.ProgressData.ID);
                PlayerPrefs.SetString("PlayerName", Encode(TempUserJsonSaveData.ProgressData.Name));
                PlayerPrefs.SetString("Book" + TempUserJsonSaveData.ProgressData.BOOK + "Module" + TempUserJsonSaveData.ProgressData.Module, TempUserJsonSaveData.ProgressData.Module);



                // These keys put the literal "ModuleLOCKED" after the book number. With
                // HowManyBook 2, the first becomes
                // "Book2ModuleLOCKEDMemeroyCurrentUnlockedPercent", which is the key ToJson_Have
                // reads back.
                PlayerPrefs.SetInt("Book" + PlayerPrefs.GetInt("HowManyBook") + "ModuleLOCKEDMemeroyCurrentUnlockedPercent", int.Parse(TempUserJsonSaveData.ProgressData.Memeroy));
                PlayerPrefs.SetInt("Book" + PlayerPrefs.GetInt("HowManyBook") + "ModuleLOCKEDChoiceCurrentUnlockedPercent", int.Parse(TempUserJsonSaveData.ProgressData.Choice));
                PlayerPrefs.SetInt("Book" + PlayerPrefs.GetInt("HowManyBook") + "ModuleLOCKEDHearingCurrentUnlockedPercent", int.Parse(TempUserJsonSaveData.ProgressData.Hearing));
                PlayerPrefs.SetInt("Book" + PlayerPrefs.GetInt("HowManyBook") + "ModuleLOCKEDSequenceCurrentUnlockedPercent", int.Parse(TempUserJsonSaveData.ProgressData.Sequence));
                PlayerPrefs.SetString("PlayerTotalScore", TempUserJsonSaveData.ProgressData.SCORE);
                // A missing Book1Module or Book2Module is stored as 0 rather than parsed.
                if (TempUserJsonSaveData.ProgressData.Book1Module == null)
                {
                    PlayerPrefs.SetInt("Book1ModuleLOCKED", 0);
                }
                else
                {
                    PlayerPrefs.SetInt("Book1ModuleLOCKED", int.Parse(TempUserJsonSaveData.ProgressData.Book1Module));
                }
                if (TempUserJsonSaveData.ProgressData.Book2Module == null)
                {
                    PlayerPrefs.SetInt("Book2ModuleLOCKED", 0);
                }
                else
                {
                    PlayerPrefs.SetInt("Book2ModuleLOCKED", int.Parse(TempUserJsonSaveData.ProgressData.Book2Module));
                }

                // Each entry fills that book and module's four unlock percents and its best
                // scores.
                if (TempUserJsonSaveData.OnlineData != null)
                {
                    for (int i = 0; i < TempUserJsonSaveData.OnlineData.Count; i++)
                    {
                        PlayerPrefs.SetInt("Book" + TempUserJsonSaveData.OnlineData[i].BOOK + "Module" + TempUserJsonSaveData.OnlineData[i].Module + "HearingCurrentUnlockedPercent", TempUserJsonSaveData.OnlineData[i].Hearing);
                        PlayerPrefs.SetInt("Book" + TempUserJsonSaveData.OnlineData[i].BOOK + "Module" + TempUserJsonSaveData.OnlineData[i].Module + "SequenceCurrentUnlockedPercent", TempUserJsonSaveData.OnlineData[i].Sequence);
                        PlayerPrefs.SetInt("Book" + TempUserJsonSaveData.OnlineData[i].BOOK + "Module" + TempUserJsonSaveData.OnlineData[i].Module + "ChoiceCurrentUnlockedPercent", TempUserJsonSaveData.OnlineData[i].Choice);
                        PlayerPrefs.SetInt("Book" + TempUserJsonSaveData.OnlineData[i].BOOK + "Module" + TempUserJsonSaveData.OnlineData[i].Module + "MemeroyCurrentUnlockedPercent", TempUserJsonSaveData.OnlineData[i].Memeroy);
                        // Score index p-1 goes to a key built from p*10. For BOOK 1, Module 3 and
                        // p 2, the key is "Book1Module320MemeroyBestScore". Each score list needs
                        // at least ten entries, or the index is out of range.
                        for (int p = 1; p < 11; p++)
                        {
                            PlayerPrefs.SetInt("Book" + TempUserJsonSaveData.OnlineData[i].BOOK + "Module" + TempUserJsonSaveData.OnlineData[i].Module + p * 10 + "MemeroyBestScore", TempUserJsonSaveData.OnlineData[i].MemeroyScore[p - 1]);
                            PlayerPrefs.SetInt("Book" + TempUserJsonSaveData.OnlineData[i].BOOK + "Module" + TempUserJsonSaveData.OnlineData[i].Module + p * 10 + "SequenceBestScore", TempUserJsonSaveData.OnlineData[i].SequenceScore[p - 1]);
                            PlayerPrefs.SetInt("Book" + TempUserJsonSaveData.OnlineData[i].BOOK + "Module" + TempUserJsonSaveData.OnlineData[i].Module + p * 10 + "HearingBestScore", TempUserJsonSaveData.OnlineData[i].HearingScore[p - 1]);
                        }
                        PlayerPrefs.SetInt("Book" + TempUserJsonSaveData.OnlineData[i].BOOK + "Module" + TempUserJsonSaveData.OnlineData[i].Module + "100ChoiceBestScore", TempUserJsonSaveData.OnlineData[i].ChoiceScore);
                    }
                }

                if (TempUserJsonSaveData.PayData != null)
                {
                    // Expects at least five PayBook entries, stored as PayBook1 through PayBook5.
                    for (int i = 1; i < 6; i++)
                    {
                        PlayerPrefs.SetInt("PayBook" + i, TempUserJsonSaveData.PayData.PayBook[i - 1]);
                    }
                }

                // Rebuilds the "Book{q}Module{p}Pass" string for books 1-2 and modules 1-6.
                // Because the game type i is the outer loop, case 0 clears every string before any
                // other type appends to it. For example, Hearing 2, Sequence 1, Choice 10 and
                // Memeroy 0 give "H10P/H20P/S10P/C100P/".
                for (int i = 0; i < 4; i++)
                {
                    for (int q = 1; q < 3; q++)
                    {
                        for (int p = 1; p < 7; p++)
                        {
                            Debug.Log(PlayerPrefs.GetString("Book1Module2Pass"));
                            switch (i)
                            {
                                case 0:
                                    PlayerPrefs.SetString("Book" + q + "Module" + p + "Pass", string.Empty);
                                    for (int j = 1; j <= PlayerPrefs.GetInt("Book" + q + "Module" + p + "HearingCurrentUnlockedPercent"); j++)
                                    {
                                        PlayerPrefs.SetString("Book" + q + "Module" + p + "Pass", PlayerPrefs.GetString("Book" + q + "Module" + p + "Pass") + "H" + j * 10 + "P/");
                                    }
                                    break;
                                case 1:
                                    for (int k = 1; k <= PlayerPrefs.GetInt("Book" + q + "Module" + p + "SequenceCurrentUnlockedPercent"); k++)
                                    {
                                        PlayerPrefs.SetString("Book" + q + "Module" + p + "Pass", PlayerPrefs.GetString("Book" + q + "Module" + p + "Pass") + "S" + k * 10 + "P/");
                                    }
                                    break;
                                case 2:
                                    // Choice appends one "C100P/" for each unit from 10 up to the
                                    // percent. A value of 12 adds three copies, and any value
                                    // below 10 adds none.
                                    for (int k = 10; k <= PlayerPrefs.GetInt("Book" + q + "Module" + p + "ChoiceCurrentUnlockedPercent"); k++)
                                    {
                                        PlayerPrefs.SetString("Book" + q + "Module" + p + "Pass", PlayerPrefs.GetString("Book" + q + "Module" + p + "Pass") + "C100P/");
                                    }
                                    break;
                                case 3:
                                    for (int k = 1; k <= PlayerPrefs.GetInt("Book" + q + "Module" + p + "MemeroyCurrentUnlockedPercent"); k++)
                                    {
                                        PlayerPrefs.SetString("Book" + q + "Module" + p + "Pass", PlayerPrefs.GetString("Book" + q + "Module" + p + "Pass") + "M" + k * 10 + "P/");
                                    }
                                    break;
                            }
                        }
                    }
                }
                Debug.Log(PlayerPrefs.GetString("Book1Module2Pass"));
            }
        }
    }
    /// <summary>
    /// Builds the save for a newly registered account with every progress and history value set to
    /// "0" and no OnlineData or PayData. It uploads the save under the stored PlayerID with app id
    /// "00001" and no loading panel.
    /// </summary>
    private void ToJson()
    {
        UserJsonSaveData _UserJsonSaveData = new UserJsonSaveData();
        UserProgressData _UserProgressData = new UserProgressData();
        UserHistory _UserHistory = new UserHistory();

        _UserProgressData.BOOK = "0";
        _UserProgressData.ID = PlayerPrefs.GetString("PlayerID");
        _UserProgressData.Name = PlayerPrefs.GetString("PlayerName");
        _UserProgressData.IMEI = PlayerPrefs.GetString("PlayerIMEI");
        _UserProgressData.Module = "0";
        _UserProgressData.Memeroy = "0";
        _UserProgressData.Choice = "0";
        _UserProgressData.Hearing = "0";
        _UserProgressData.Sequence = "0";
        _UserProgressData.SCORE = "0";
        _UserProgressData.Book1Module = "0";
        _UserProgressData.Book2Module = "0";
        Debug.Log(PlayerPrefs.GetString("PlayerIMEI"));
        _UserHistory.DataTime = PlayerPrefs.GetString("LoginTime");
        _UserHistory.MatchCount = string.Empty;
        _UserHistory.Memeroy = "0";
        _UserHistory.Choice = "0";
        _UserHistory.Hearing = "0";
        _UserHistory.Sequence = "0";

        _UserJsonSaveData.ProgressData = _UserProgressData;
        _UserJsonSaveData.History = _UserHistory;

        string JsonText = JsonMapper.ToJson(_UserJsonSaveData);
        Debug.Log(JsonText);
        SaveData(PlayerPrefs.GetString("PlayerID"), 
                       "00001",
                       JsonText, null);

    }
    /// <summary>
    /// Builds a full snapshot from PlayerPrefs that mirrors what GetSave writes. The snapshot
    /// covers five pay flags, the current book's progress, play counts and 30 OnlineData entries
    /// (books 1-5 by modules 1-6), each with ten scores per list.
    /// </summary>
    public void ToJson_Have()
    {
        UserJsonSaveData _UserJsonSaveData = new UserJsonSaveData();
        UserProgressData _UserProgressData = new UserProgressData();
        UserHistory _UserHistory = new UserHistory();
        UserPayData _UserPayData = new UserPayData();


        _UserPayData.PayBook = new List<int>();

        for (int i = 1; i < 6; i++)
        {
            _UserPayData.PayBook.Add(PlayerPrefs.GetInt("PayBook" + i));
        }

        _UserProgressData.BOOK = PlayerPrefs.GetInt("HowManyBook").ToString();
        _UserProgressData.ID = PlayerPrefs.GetString("PlayerID");
        _UserProgressData.IMEI = PlayerPrefs.GetString("PlayerIMEI");
        _UserProgressData.Name = PlayerPrefs.GetString("PlayerName");
        // Reads "Book{N}ModuleLOCKED" for the current book. GetSave only writes this key for books
        // 1 and 2, so other values of N read back 0 unless something else set them.
        _UserProgressData.Module = PlayerPrefs.GetInt("Book" + PlayerPrefs.GetInt("HowManyBook") + "ModuleLOCKED").ToString();
        _UserProgressData.Memeroy = PlayerPrefs.GetInt("Book" + PlayerPrefs.GetInt("HowManyBook") + "ModuleLOCKEDMemeroyCurrentUnlockedPercent").ToString();
        _UserProgressData.Choice = PlayerPrefs.GetInt("Book" + PlayerPrefs.GetInt("HowManyBook") + "ModuleLOCKEDChoiceCurrentUnlockedPercent").ToString();
        _UserProgressData.Hearing = PlayerPrefs.GetInt("Book" + PlayerPrefs.GetInt("HowManyBook") + "ModuleLOCKEDHearingCurrentUnlockedPercent").ToString();
        _UserProgressData.Sequence = PlayerPrefs.GetInt("Book" + PlayerPrefs.GetInt("HowManyBook") + "ModuleLOCKEDSequenceCurrentUnlockedPercent").ToString();
        // An empty string is sent if PlayerTotalScore was never stored.
        _UserProgressData.SCORE = PlayerPrefs.GetString("PlayerTotalScore");
        _UserProgressData.Book1Module = PlayerPrefs.GetInt("Book1ModuleLOCKED").ToString();
        _UserProgressData.Book2Module = PlayerPrefs.GetInt("Book2ModuleLOCKED").ToString();

        _UserHistory.DataTime = PlayerPrefs.GetString("LoginTime");
        _UserHistory.MatchCount = string.Empty;
        _UserHistory.Memeroy = PlayerPrefs.GetInt("MemeroyPlayCount").ToString();
        _UserHistory.Choice = PlayerPrefs.GetInt("ChoicePlayCount").ToString();
        _UserHistory.Hearing = PlayerPrefs.GetInt("HearingPlayCount").ToString();
        _UserHistory.Sequence = PlayerPrefs.GetInt("SequencePlayCount").ToString();

        _UserJsonSaveData.OnlineData = new List<UserOnlineData>();
         

        for (int i = 1; i < 6; i++)
        {
            for (int j = 1; j < 7; j++)
            {
                UserOnlineData _UserOnlineData =  new UserOnlineData();
                _UserOnlineData.BOOK = i;
                _UserOnlineData.Module = j;
                _UserOnlineData.Memeroy = PlayerPrefs.GetInt("Book" + i + "Module" + j + "MemeroyCurrentUnlockedPercent");
                _UserOnlineData.Choice = PlayerPrefs.GetInt("Book" + i + "Module" + j + "ChoiceCurrentUnlockedPercent");
                _UserOnlineData.Sequence = PlayerPrefs.GetInt("Book" + i + "Module" + j + "SequenceCurrentUnlockedPercent");
                _UserOnlineData.Hearing = PlayerPrefs.GetInt("Book" + i + "Module" + j + "HearingCurrentUnlockedPercent");
                _UserOnlineData.MemeroyScore = new List<int>();
                _UserOnlineData.SequenceScore = new List<int>();
                _UserOnlineData.HearingScore = new List<int>();
                for (int k = 1; k < 11; k++)
                {
                    _UserOnlineData.MemeroyScore.Add(PlayerPrefs.GetInt("Book" + i + "Module" + j + k * 10 + "MemeroyBestScore"));
                    _UserOnlineData.SequenceScore.Add(PlayerPrefs.GetInt("Book" + i + "Module" + j + k * 10 + "SequenceBestScore"));
                    _UserOnlineData.HearingScore.Add(PlayerPrefs.GetInt("Book" + i + "Module" + j + k * 10 + "HearingBestScore"));
                }
                _UserOnlineData.ChoiceScore = PlayerPrefs.GetInt("Book" + i + "Module" + j + "100ChoiceBestScore");
                _UserJsonSaveData.OnlineData.Add(_UserOnlineData);
            }
        }
        _UserJsonSaveData.PayData = _UserPayData;
        _UserJsonSaveData.ProgressData = _UserProgressData;
        _UserJsonSaveData.History = _UserHistory;

        string JsonText = JsonMapper.ToJson(_UserJsonSaveData);
        Debug.Log(JsonText);
        SaveData(PlayerPrefs.GetString("PlayerID"),
                       "00001",
                       JsonText, null);

    }
    #endregion
    #region 储存账号资料
    /// <summary>
    /// Posts the JSON as the "postData" form field under the encrypted id and app id. In
    /// ChoiceLevel, the scene is reloaded at once and the reply is not checked. In any other scene,
    /// UpdateSaveData is attached to UpdateEvent.OnUpdateEvent and checks the request each time
    /// that event fires.
    /// </summary>
    public void SaveData(string _ID,string _APPID, string JsonText,GameObject LoadingPanel)
    {
        APPID =  desEncryptBase64(_APPID);  
		ID = desEncryptBase64(_ID);  
        if (LoadingPanel != null)
        {
            PublicLoadingPanel = LoadingPanel;
            LoadingPanel.SetActive(true);
        }
        _OnUpdatePostForm = new WWWForm();
        _OnUpdatePostForm.AddField("postData", JsonText);
        WWWOnUpdate = new WWW("http://voc.vocab-service.example:82/LV/AppData.aspx?Type=1&ID=" + ID + "&UID=" + APPID, _OnUpdatePostForm);
        if(Application.loadedLevelName == "ChoiceLevel")
        {
            Application.LoadLevel("ChoiceLevel");
        }
        else
        {
            UpdateEvent.OnUpdateEvent += UpdateSaveData;
        }

    }
    /// <summary>
    /// Until the request is done, it only updates the progress text. Once done, both the "OK" and
    /// failure paths detach the handler, so the result is processed a single time.
    /// </summary>
    public void UpdateSaveData(GameObject e)
    {
        
        if (WWWOnUpdate.isDone)
        {
            Debug.Log(WWWOnUpdate.text);
            if (WWWOnUpdate.text.Contains("OK"))
            {
                if (PublicLoadingPanel != null)
                {
                    PublicLoadingPanel.GetComponentInChildren<UILabel>().text = "资料传输成功";
                    PublicLoadingPanel.SetActive(false);
                }
                string rankURL = "http://voc.vocab-service.example:82/mobile/RankingList.aspx?ID=" + ID;
                Debug.Log(rankURL);
                // These are two separate checks, so leaving MainMenu and handling SeconedMenu
                // follow from whichever scene is loaded when the reply arrives.
                if (Application.loadedLevelName == "MainMenu")
                {
                    Application.LoadLevel("SeconedMenu");
                }
                if (Application.loadedLevelName == "SeconedMenu")
                {
                    GOBACK.enabled = true;
                    GONEXT.enabled = true;
                    GORANK.enabled = true;
                    CHANGEDEVICES.enabled = true;
                    // If CleanIMEI or GoBack is "true", all prefs are wiped, including these
                    // flags, and the game returns to MainMenu. Otherwise the ranking page opens
                    // for the encrypted id.
                    if (PlayerPrefs.GetString("CleanIMEI") == "true")
                    {
                        PlayerPrefs.DeleteAll();
                        Application.LoadLevel("MainMenu");
                        
                    }
                    else if (PlayerPrefs.GetString("GoBack") == "true")
                    {
                        PlayerPrefs.DeleteAll();
                        Application.LoadLevel("MainMenu");
                    }
                    else
                    {
                        ToWeb(rankURL);
                    }
                }
                UpdateEvent.OnUpdateEvent -= UpdateSaveData;
            }
            else
            {
                if (PublicLoadingPanel != null)
                {
                    PublicLoadingPanel.GetComponentInChildren<UILabel>().text = "资料传输失败";
                    StartCoroutine("LoadingPanelTimer");
                }
                UpdateEvent.OnUpdateEvent -= UpdateSaveData;
            }
            if (isDebugLog)
            {
                Debug.Log(WWWOnUpdate.text);
            }
        }
        else
        {
            if (PublicLoadingPanel != null)
            {
                PublicLoadingPanel.GetComponentInChildren<UILabel>().text = "资料传输中";
            }
        }
    }
    /// <summary>
    /// Started only when a panel exists. It hides the panel after 0.8 seconds so the failure text
    /// stays visible that long.
    /// </summary>
    IEnumerator LoadingPanelTimer()
    {
        yield return new WaitForSeconds(0.8f);
        PublicLoadingPanel.SetActive(false);
        if (Application.loadedLevelName == "SeconedMenu")
        {
            GOBACK.enabled = true;
            GONEXT.enabled = true;
            GORANK.enabled = true;
            CHANGEDEVICES.enabled = true;
        }
    }
    /// <summary>
    /// Calls a Java method named StartWebView on the current Android activity, so it only works in
    /// an Android player whose activity defines that method. Detaching a handler that is already
    /// gone does nothing.
    /// </summary>
    private void ToWeb(string web)
    {
        UpdateEvent.OnUpdateEvent -= UpdateSaveData;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
        jo.Call("StartWebView", web ); 
    }

    #endregion

    #region WWW获取省份资料
    public void GetProvince(UIPopupList _UIPopupList)
    {
        StartCoroutine(WWWGetProvince(_UIPopupList));
    }
    /// <summary>
    /// The reply is split on commas and the last piece is dropped, as if a trailing comma ends the
    /// list. "a,b," gives two items, and a reply without commas gives none.
    /// </summary>
    IEnumerator WWWGetProvince(UIPopupList _UIPopupList)
    {
        
        WWW www = new WWW("http://voc.vocab-service.example:82/LV/SchoolData.aspx?QD=1");
        yield return www;
        Province = new List<string>();
        if(isDebugLog)
        {
            Debug.Log(www.text);
        }
        string[] SplitWWWText = www.text.Split(',');
        _UIPopupList.items.Clear();
        {
            for (int i = 0; i < SplitWWWText.Length - 1; i++)
            {
                Province.Add(SplitWWWText[i]);
                _UIPopupList.items.Add(Decode(Province[i]));
            }
        }
        // The first entry is selected only if there are at least two pieces and the first does not
        // contain "null". Unlike the lists below, a "null" elsewhere in this reply does not clear
        // the list.
        if (SplitWWWText.Length > 1 && SplitWWWText[0].Contains("null") != true)
        {
            _UIPopupList.selection = Decode(Province[0]);
        }
    }
    #endregion

    #region WWW获取城市资料
    public void GetCity(string _ProvinceString, UIPopupList _UIPopupList)
    {
        _UIPopupList.items.Clear();
        EnProvinceString = Encode(_ProvinceString);
        StartCoroutine(WWWGetCity(_UIPopupList));
        Debug.Log(count);
    }
    IEnumerator WWWGetCity(UIPopupList _UIPopupList)
    {
        WWW www = new WWW("http://voc.vocab-service.example:82/LV/SchoolData.aspx?QD=2&PD=" + EnProvinceString);
        yield return www;
        City = new List<string>();
        if (isDebugLog)
        {
            Debug.Log(www.text);
        }
        string[] SplitWWWText = www.text.Split(',');
        _UIPopupList.items.Clear();
        {
            for (int i = 0; i < SplitWWWText.Length - 1; i++)
            {
                City.Add(SplitWWWText[i]);
                _UIPopupList.items.Add(Decode(City[i]));
            }
        }
        if (SplitWWWText.Length > 1 && SplitWWWText[0].Contains("null") != true)
        {
            _UIPopupList.selection = Decode(City[0]);
        }
        // Any "null" in the reply clears the list and the selection, even after entries were added
        // above.
        if (www.text.Contains("null"))
        {
            _UIPopupList.items.Clear();
            _UIPopupList.selection = string.Empty;
        }
    }
    #endregion

    #region WWW获取学校资料
    /// <summary>
    /// The encoded city is kept in the field for GetClass and GetPD, and it is also passed to the
    /// coroutine under the same name.
    /// </summary>
    public void GetSchool(string _CityString, UIPopupList _UIPopupList)
    {
        EnCityString = Encode(_CityString);
        StartCoroutine(WWWGetSchool(EnCityString, _UIPopupList));
    }
    IEnumerator WWWGetSchool(string EnCityString, UIPopupList _UIPopupList)
    {
        WWW www = new WWW("http://voc.vocab-service.example:82/LV/SchoolData.aspx?QD=3&PD=" + EnProvinceString + "&CD=" + EnCityString);
        yield return www;
        School = new List<string>();
        if (isDebugLog)
        {
            Debug.Log(www.text);
        }
        string[] SplitWWWText = www.text.Split(',');
        _UIPopupList.items.Clear();
        {
            for (int i = 0; i < SplitWWWText.Length - 1; i++)
            {
                School.Add(SplitWWWText[i]);
                _UIPopupList.items.Add(Decode(School[i]));
            }
        }
        if (SplitWWWText.Length > 1 && SplitWWWText[0].Contains("null") != true)
        {
            _UIPopupList.selection = Decode(School[0]);
        }
        if (www.text.Contains("null"))
        {
            _UIPopupList.items.Clear();
            _UIPopupList.selection = string.Empty;
        }
    }
    #endregion

    #region WWW获取班级资料
    /// <summary>
    /// Needs GetCity and GetSchool to have run first, because the request also sends their stored
    /// encoded strings.
    /// </summary>
    public void GetClass(string _SchoolString, UIPopupList _UIPopupList)
    {
        EnSchoolString = Encode(_SchoolString);
        StartCoroutine(WWWGetClass(EnSchoolString,_UIPopupList));
    }
    IEnumerator WWWGetClass(string EnSchoolString, UIPopupList _UIPopupList)
    {
        WWW www = new WWW("http://voc.vocab-service.example:82/LV/SchoolData.aspx?QD=4&PD=" + EnProvinceString + "&CD=" + EnCityString + "&SD=" + EnSchoolString);
        yield return www;
        Class = new List<string>();
        if (isDebugLog)
        {
            Debug.Log(www.text);
        }
        string[] SplitWWWText = www.text.Split(',');
        _UIPopupList.items.Clear();
        {
            for (int i = 0; i < SplitWWWText.Length - 1; i++)
            {
                Class.Add(SplitWWWText[i]);
                _UIPopupList.items.Add(Decode(Class[i]));
            }
        }
        if (SplitWWWText.Length > 1 && SplitWWWText[0].Contains("null") != true)
        {
            _UIPopupList.selection = Decode(Class[0]);
        }
        if (www.text.Contains("null"))
        {
            _UIPopupList.items.Clear();
            _UIPopupList.selection = string.Empty;
        }
    }
    #endregion

    #region WWW获取国别资料
    /// <summary>
    /// The request is built only from the stored province, city and school strings.
    /// </summary>
    public void GetPD(string _PDString, UIPopupList _UIPopupList)
    {
        EnPDString = _PDString;
        StartCoroutine(WWWGetPD(EnPDString, _UIPopupList));
    }
    IEnumerator WWWGetPD(string EnPDString, UIPopupList _UIPopupList)
    {
        WWW www = new WWW("http://voc.vocab-service.example:82/LV/SchoolData.aspx?QD=5&PD=" + EnProvinceString + "&CD=" + EnCityString + "&SD=" + EnSchoolString);
        yield return www;
        PDLIST = new List<string>();
        if (isDebugLog)
        {
            Debug.Log(www.text);
        }
        string[] SplitWWWText = www.text.Split(',');
        _UIPopupList.items.Clear(); 
        {
            for (int i = 0; i < SplitWWWText.Length - 1; i++)
            {
                PDLIST.Add(SplitWWWText[i]);
                _UIPopupList.items.Add(Decode(PDLIST[i]));
            }
        }
        if (SplitWWWText.Length > 1 && SplitWWWText[0].Contains("null") != true)
        {
            _UIPopupList.selection = Decode(PDLIST[0]);
        }
        if (www.text.Contains("null"))
        {
            _UIPopupList.items.Clear();
            _UIPopupList.selection = string.Empty;
        }
    }
    #endregion

    #endregion

    #region Encode /Decode
    public void IDdes(string ID)
    {
        _IDdes = desEncryptBase64(ID);
    }
    /// <summary>
    /// Encrypts the UTF-8 bytes with DES using the library's default CBC mode and PKCS7 padding,
    /// then Base64-encodes the result. A 5-byte input pads to 8 bytes and becomes 12 Base64
    /// characters. With a fixed key and IV, the same input produces the same output each time.
    /// </summary>
    private string desEncryptBase64(string source)
    {
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        byte[] key = System.Text.Encoding.ASCII.GetBytes("CHANGEME");
        byte[] vector = System.Text.Encoding.ASCII.GetBytes("CHANGEME");
        byte[] inputByteArray = System.Text.Encoding.UTF8.GetBytes(source);//得到需要加密的字节数组    
        des.Key = key;
        des.IV = vector;
        string encrypt = string.Empty;
        using (MemoryStream ms = new MemoryStream())
        {
            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, vector), CryptoStreamMode.Write))
            {
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock writes the padded last block. The stream contents are read only
                // after it, so the final 8 bytes are included.
                cs.FlushFinalBlock();
                encrypt = Convert.ToBase64String(ms.ToArray());
            }
        }
        return encrypt;
    }
    public string Decode(string Source)
    {
        string DecodeString = string.Empty;
        string Data = Source;
        for (int i = Source.Length / 6, j = 0; j <= i - 1; j++)
        {
            string TempString = Data.Substring(0, 6).Substring(2);
            Data = Data.Substring(6);
            byte[] bts = new byte[2];
            bts[1] = byte.Parse(TempString.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            bts[0] = byte.Parse(TempString.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            DecodeString += Encoding.Unicode.GetString(bts);
        }
        return DecodeString;
    }

    public string Encode(string Source)
    {
        string EncodeString = string.Empty;
        char[] charSource = Source.ToCharArray();
        for (int i = 0; i < charSource.Length; i++)
        {
            byte[] charBytes = Encoding.Unicode.GetBytes(charSource[i].ToString());
            string TempEncode = "\\u" + charBytes[1].ToString("X2") + charBytes[0].ToString("X2");
            EncodeString += TempEncode;
        }
        return EncodeString;
    }
    #endregion

}
