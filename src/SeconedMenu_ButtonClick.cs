/*
 * Shows a summary screen built from progress kept in PlayerPrefs, and uploads all of that progress
 * as JSON when the player goes back, opens the ranking or confirms a device change. Start first
 * totals every stored best score through Score, then sums the unlock percents for each of four
 * abilities and shows them. Awake binds four buttons. GoToLastMenu, GOTORANK and
 * ChangeDevicesYesButton all end in ToJson, which builds one UserJsonSaveData from PlayerPrefs and
 * hands the string to SendData. The button colliders are switched off while an upload or the
 * device dialog is pending, and only Start or the cancel button switches them back on.
 */
using UnityEngine;
using LitJson;
using System.Text;


public class SeconedMenu_ButtonClick : MonoBehaviour 
{

	public GameObject GOBACK;
	public GameObject GONEXT;
	public GameObject GORANK;
	public GameObject CHANGEDEVICES;

	
	string JsonString;
	string CurrentJsonString;
	JsonData _JsonData;
	string ToNet = string.Empty;
	public UILabel TotalScoreLabel;
	public UILabel IDLabel;//用户名
	public UILabel EnergyChoiceLabel;//信息处理概率
	public UILabel EnergySequenceLabel;//顺序性能处理概率
	public UILabel EnergyMemeroyLabel;//速记能力概率
	public UILabel EnergyHearingLabel;//听力性能处理概率
	string ID = string.Empty;//用户ID
	int TotalScore;//总分
	string Web = string.Empty;
	string MyName = string.Empty;
	int PropertyChoice;//信息处理能力值
	int PropertyHearing;//听性能力值
	int PropertySequence;//快速性能值
	int PropertyMemeroy;//速记性能值
	public UILabel PayLabel;//支付窗口上显示支付的分册字样
	
	public GameObject LoadingPanel;
	public UILabel LadoingLabel;
	public GameObject ChangeDevicesBoard;
	int DataTotalScore;
	
	int Mode;
	int ModeUnlockPercent;
	int theScore = 0;
	/// <summary>
	/// Handlers are bound in Awake, so they are in place before Start runs.
	/// </summary>
	void Awake () 
	{
		/////////////////////////注册代理
		UIEventListener.Get(GOBACK).onClick = GoToLastMenu;
		UIEventListener.Get (GONEXT).onClick = GoToNextMenu;//注册前往下一级界面的函数
		UIEventListener.Get (GORANK).onClick = GOTORANK;//进入排行榜
		UIEventListener.Get (CHANGEDEVICES).onClick = ToChangeDevices;//注册手机更换

   	}
	
	void Start()
	{
		// Score runs first so TotalScoreLabel already holds the total when ToJson later copies its
		// text.
		Score ();
		// Both flags are reset to false each time this scene starts; the back and device-change
		// paths set them to true.
		PlayerPrefs.SetString("GoBack","false");//设定可以返回进入
		PlayerPrefs.SetString("CleanIMEI","false");

		// The outer index picks the ability, and j 0–5 and k 0–6 read keys Book0–Book5 ×
		// Module0–Module6, which is 42 keys per ability.
		for(int i=0;i<4;i++)
		{
			for(int j=0;j<6;j++)
			{
				for(int k=0;k<7;k++)
				{
					switch(i)
					{
					case 0:
						PropertyChoice+=PlayerPrefs.GetInt("Book"+j+"Module"+k+"ChoiceCurrentUnlockedPercent");
						break;
					case 1:
						PropertyHearing+=PlayerPrefs.GetInt("Book"+j+"Module"+k+"HearingCurrentUnlockedPercent");
						break;
					case 2:
						PropertySequence+=PlayerPrefs.GetInt("Book"+j+"Module"+k+"SequenceCurrentUnlockedPercent");
						break;
					case 3:
						PropertyMemeroy+=PlayerPrefs.GetInt("Book"+j+"Module"+k+"MemeroyCurrentUnlockedPercent");
						break;
					default:
						break;
					}
				}
			}
		}
		// Each sum is scaled by 0.33 and shown with two decimals; a sum of 150 shows "49.50%".
		EnergyChoiceLabel.text=(PropertyChoice*0.33f).ToString("#0.00")+"%";
		EnergySequenceLabel.text=(PropertySequence*0.33f).ToString("#0.00")+"%";
		EnergyMemeroyLabel.text=(PropertyMemeroy*0.33f).ToString("#0.00")+"%";
		EnergyHearingLabel.text=(PropertyHearing*0.33f).ToString("#0.00")+"%";

		// The stored name is decoded only for display; ToJson uploads the raw stored value.
		IDLabel.text=HttpDataAPI.Instance.Decode(PlayerPrefs.GetString("PlayerName"));

		// Colliders are re-enabled on entry so all four buttons respond again.
		GOBACK.GetComponent<BoxCollider>().enabled=true;
		GONEXT.GetComponent<BoxCollider>().enabled=true;
		GORANK.GetComponent<BoxCollider>().enabled=true;
		CHANGEDEVICES.GetComponent<BoxCollider>().enabled=true;
	}
	
	
	//下一步按键函数
	void GoToNextMenu(GameObject go)
		{
			Application.LoadLevel("ChoiceBook");
		}
		
		//返回上一级按键
	void GoToLastMenu(GameObject go)
		{
			PlayerPrefs.SetString("GoBack","true");
			// Disabling the colliders blocks repeated clicks while the upload runs.
			GOBACK.GetComponent<BoxCollider>().enabled=false;
			GORANK.GetComponent<BoxCollider>().enabled=false;
			GONEXT.GetComponent<BoxCollider>().enabled=false;
			CHANGEDEVICES.GetComponent<BoxCollider>().enabled=false;
			ToJson ();
		}
	
	void GOTORANK(GameObject Button)
		{
		// Only the rank path sets the loading text before the upload.
		LadoingLabel.text="资料传输中\n请稍后";
		//ToRank
		GOBACK.GetComponent<BoxCollider>().enabled=false;
		GONEXT.GetComponent<BoxCollider>().enabled=false;
		GORANK.GetComponent<BoxCollider>().enabled=false;
		CHANGEDEVICES.GetComponent<BoxCollider>().enabled=false;
		ToJson ();
		}

	//改变机器
	void ToChangeDevices(GameObject Button)
	{
		// The confirm board is shown, and the buttons stay locked until Yes or Cancel is pressed.
		ChangeDevicesBoard.SetActive(true);
		
		GOBACK.GetComponent<BoxCollider>().enabled=false;
		GONEXT.GetComponent<BoxCollider>().enabled=false;
		GORANK.GetComponent<BoxCollider>().enabled=false;
		CHANGEDEVICES.GetComponent<BoxCollider>().enabled=false;
	}
	
	//改变机器确认按钮
	public void ChangeDevicesYesButton()
	{
		// The stored IMEI is blanked before ToJson, so the uploaded ProgressData.IMEI is empty.
		PlayerPrefs.SetString("CleanIMEI","true");
		PlayerPrefs.SetString("PlayerIMEI",string.Empty);
		ToJson();
	}
	
	//改变机器取消按钮
	public void ChangeDevicesCanelButton()
	{
		// Cancel undoes ToChangeDevices by re-enabling the four colliders and hiding the board.
		GOBACK.GetComponent<BoxCollider>().enabled=true;
		GONEXT.GetComponent<BoxCollider>().enabled=true;
		GORANK.GetComponent<BoxCollider>().enabled=true;
		CHANGEDEVICES.GetComponent<BoxCollider>().enabled=true;
		ChangeDevicesBoard.SetActive(false);
	}

	public void ToJson()
	{
		UserJsonSaveData _UserJsonSaveData=new UserJsonSaveData();
		UserProgressData _UserProgressData=new UserProgressData();
		UserHistory _UserHistory=new UserHistory();
		UserPayData _UserPayData = new UserPayData();
		// PayBook holds five entries, PayBook1 to PayBook5, so index 0 belongs to book 1.
		_UserPayData.PayBook = new System.Collections.Generic.List<int>();
		for (int i  = 1; i < 6; i++) {
			_UserPayData.PayBook.Add(PlayerPrefs.GetInt("PayBook"+i));
		}

		_UserProgressData.BOOK = PlayerPrefs.GetInt("HowManyBook").ToString();
		_UserProgressData.ID = PlayerPrefs.GetString("PlayerID");
		_UserProgressData.IMEI = PlayerPrefs.GetString("PlayerIMEI");
		_UserProgressData.Name = PlayerPrefs.GetString("PlayerName");
		// Keys come from the current HowManyBook value; with 2, this reads "Book2ModuleLOCKED",
		// and the next lines read "Book2ModuleLOCKEDMemeroyCurrentUnlockedPercent" and the like.
		_UserProgressData.Module=PlayerPrefs.GetInt("Book"+PlayerPrefs.GetInt("HowManyBook")+"ModuleLOCKED").ToString();
		_UserProgressData.Memeroy = PlayerPrefs.GetInt("Book"+PlayerPrefs.GetInt("HowManyBook")+"ModuleLOCKEDMemeroyCurrentUnlockedPercent").ToString();
		_UserProgressData.Choice = PlayerPrefs.GetInt("Book"+PlayerPrefs.GetInt("HowManyBook")+"ModuleLOCKEDChoiceCurrentUnlockedPercent").ToString();
		_UserProgressData.Hearing = PlayerPrefs.GetInt("Book"+PlayerPrefs.GetInt("HowManyBook")+"ModuleLOCKEDHearingCurrentUnlockedPercent").ToString();
		_UserProgressData.Sequence = PlayerPrefs.GetInt("Book"+PlayerPrefs.GetInt("HowManyBook")+"ModuleLOCKEDSequenceCurrentUnlockedPercent").ToString();
		// SCORE is the label text that Score set in Start, so it is sent as a string.
		_UserProgressData.SCORE=TotalScoreLabel.text;
		_UserProgressData.Book1Module = PlayerPrefs.GetInt("Book1ModuleLOCKED").ToString();
		_UserProgressData.Book2Module = PlayerPrefs.GetInt("Book2ModuleLOCKED").ToString();
		
		_UserHistory.DataTime = PlayerPrefs.GetString("LoginTime");
		//history时间
		_UserHistory.MatchCount= string.Empty;
		_UserHistory.Memeroy = PlayerPrefs.GetInt("MemeroyPlayCount").ToString();
		_UserHistory.Choice=PlayerPrefs.GetInt("ChoicePlayCount").ToString();
		_UserHistory.Hearing = PlayerPrefs.GetInt("HearingPlayCount").ToString();
		_UserHistory.Sequence = PlayerPrefs.GetInt("SequencePlayCount").ToString();
		
		
		_UserJsonSaveData.OnlineData=new System.Collections.Generic.List<UserOnlineData>();
		// Five books × six modules give 30 UserOnlineData entries, with books and modules numbered
		// from 1.
		for(int i=1;i<6;i++)
		{
			for(int j=1;j<7;j++)
			{
				UserOnlineData _UserOnlineData=new UserOnlineData();
				_UserOnlineData.BOOK=i;
				_UserOnlineData.Module=j;
				_UserOnlineData.Memeroy = PlayerPrefs.GetInt("Book"+i+"Module"+j+"MemeroyCurrentUnlockedPercent");
				_UserOnlineData.Choice = PlayerPrefs.GetInt("Book"+i+"Module"+j+"ChoiceCurrentUnlockedPercent");
				_UserOnlineData.Sequence = PlayerPrefs.GetInt("Book"+i+"Module"+j+"SequenceCurrentUnlockedPercent");
				_UserOnlineData.Hearing = PlayerPrefs.GetInt("Book"+i+"Module"+j+"HearingCurrentUnlockedPercent");
				_UserOnlineData.MemeroyScore= new System.Collections.Generic.List<int>();
				_UserOnlineData.SequenceScore = new System.Collections.Generic.List<int>();
				_UserOnlineData.HearingScore = new System.Collections.Generic.List<int>();
				
				// k*10 gives levels 10 to 100, so the keys look like
				// "Book1Module340MemeroyBestScore", with ten values per list; Choice uses only the
				// single level-100 key.
				for(int k=1;k<11;k++)
				{
					_UserOnlineData.MemeroyScore.Add(PlayerPrefs.GetInt("Book"+i+"Module"+j+(k*10)+"MemeroyBestScore"));
					_UserOnlineData.SequenceScore.Add(PlayerPrefs.GetInt("Book"+i+"Module"+j+(k*10)+"SequenceBestScore"));
					_UserOnlineData.HearingScore.Add(PlayerPrefs.GetInt("Book"+i+"Module"+j+(k*10)+"HearingBestScore"));
				}
				_UserOnlineData.ChoiceScore = PlayerPrefs.GetInt("Book"+i+"Module"+j+"100ChoiceBestScore");
				_UserJsonSaveData.OnlineData.Add(_UserOnlineData);
			}
		}
		_UserJsonSaveData.PayData = _UserPayData;
		_UserJsonSaveData.ProgressData=_UserProgressData;
		_UserJsonSaveData.History=_UserHistory;
		// The serialized text is kept in the field because SendData reads it from there.
		JsonString=JsonMapper.ToJson(_UserJsonSaveData);
		
		Debug.Log(JsonString);
		
		SendData ();
		
	}
	
	void SendData()
	{
		// The upload is keyed by PlayerID, and the loading panel is handed on to the HTTP helper.
		HttpDataAPI.Instance.SaveData(PlayerPrefs.GetString("PlayerID"),"00001",JsonString,LoadingPanel);
	}

	void Score()
	{

		// These are the same best-score keys that ToJson uploads, so the total equals the sum of
		// all uploaded score values; theScore starts at 0 and Score runs once per Start.
		for(int i=1;i<6;i++)
		{
			for(int j=1;j<7;j++)
			{
				for(int k=1;k<11;k++)
				{
					theScore+=PlayerPrefs.GetInt("Book"+i+"Module"+j+(k*10)+"MemeroyBestScore");
					theScore+=PlayerPrefs.GetInt("Book"+i+"Module"+j+(k*10)+"SequenceBestScore");
					theScore+=PlayerPrefs.GetInt("Book"+i+"Module"+j+(k*10)+"HearingBestScore");
				}
				theScore+=PlayerPrefs.GetInt("Book"+i+"Module"+j+"100ChoiceBestScore");
			}
		}
		// The total is stored under the key "TotalSocre", spelled as written here.
		PlayerPrefs.SetInt("TotalSocre",theScore);
		TotalScoreLabel.text=theScore.ToString();
	}
}
