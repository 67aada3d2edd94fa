/*
 * Runs the main menu's sign-in and sign-up flow. Start shows either the enter-game button, for a
 * player whose PlayerID is already saved, or the login panels; a coroutine fades in whichever is
 * shown, and Start saves the IMEI from PurchaseExample. Login and sign-up send their data through
 * HttpDataAPI.Instance, and BoxColliders are switched off while a request or message is on screen.
 * PanelClose, LoadingPanelClose, CreateTimer or Update turn them back on; Update restores the main
 * ones whenever LoadingPanel and SignPanel are both inactive. The sign-up popups form a chain,
 * where each list's change reloads the next list from HttpDataAPI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class MainMenu_ButtonClick : MonoBehaviour {

	public GameObject ButtonIn;
	public GameObject ButtonSignUp;
	public GameObject ButtonSignOK;
	public GameObject ButtonSignCanel;
	public GameObject ButtonPanel;
	public GameObject IDPanel;
	public GameObject SignPanel;
	public GameObject LoadingPanel;

    public UISprite ButtonInSprite;
    public UISprite ButtonSignUpSprite;
    public UISprite IDSprite;
    public UISprite PasswordsSprite;

    public UILabel ButtonInLabel;
    public UILabel ButtonSignUpLabel;
    public UILabel IDLabel;
    public UILabel PasswordsLabel;

	public UILabel SignIDLabel;
	public UILabel SignPassWordLabel;
	public UILabel SignNameLabel;
	public UILabel SignProvinceLabel;
	public UILabel SignCityLabel;
	public UILabel SignSchoolLabel;
	public UILabel SignClassLabel;
    public UILabel SignChildrenClassLabel;

    public UILabel InputIDLabel;
    public UILabel InputPassWordLabel;

    public UIPopupList PopupListProvince;
    public UIPopupList PopupListCity;
    public UIPopupList PopupListSchool;
    public UIPopupList PopupListClass;
    public UIPopupList PopupListChildrenClass;

    public UILabel LoadingLabel;
    public AudioSource _Audio;

    public bool isOver = false;

    public UISprite InGameButtonSprite;
    public UILabel InGameButtonLabel;
    string IMEI;
    public GameObject InGameButton;
    public BoxCollider[] ButtonBoxCollider;

	void Update () {
		// Space wipes every PlayerPrefs key in any build, including the PlayerID that Start
		// checks.
		if(Input.GetKeyDown(KeyCode.Space)){
			PlayerPrefs.DeleteAll();
		}

		// This runs every frame, so colliders that Login disables stay off only while LoadingPanel
		// or SignPanel is active.
		if(!LoadingPanel.active && !SignPanel.active){
			ButtonIn.GetComponent<BoxCollider>().enabled = true;
			ButtonSignUp.GetComponent<BoxCollider>().enabled = true;
			ButtonSignOK.GetComponent<BoxCollider> ().enabled = true;
			ButtonSignCanel.GetComponent<BoxCollider> ().enabled = true;
			InputIDLabel.GetComponent<BoxCollider>().enabled = true;
			InputPassWordLabel.GetComponent<BoxCollider>().enabled = true;
		}
	}


	private IEnumerator InAlphaTimer () {
		yield return new WaitForSeconds(1.0f);
		// The button is activated before the fade loop, so each alpha step shows.
		InGameButton.SetActive(true);
		//淡入
		for (int i = 0; i < 5; i++) {
			yield return new WaitForSeconds(0.1f);
			// Five steps of 0.2 add 1.0 to alpha over half a second.
			InGameButtonSprite.color += new Color(255f, 255f, 255f, 0.2f);
			InGameButtonLabel.color += new Color(255f, 255f, 255f, 0.2f);
		}
		// Makes the UIButton's normal-state colour opaque, to match the faded-in sprite.
		InGameButton.GetComponent<UIButton>().defaultColor = new Color (255f,255f,255f,1f);
	}

    private IEnumerator AlphaTimer () {
        yield return new WaitForSeconds(1.0f);
        ButtonPanel.SetActive(true);
        IDPanel.SetActive(true);
        //淡入
        for (int i = 0; i < 5; i++) {
            yield return new WaitForSeconds(0.1f);
            ButtonInSprite.color += new Color(255f, 255f, 255f, 0.2f);
            ButtonSignUpSprite.color += new Color(255f, 255f, 255f, 0.2f);
            IDSprite.color += new Color(255f, 255f, 255f, 0.2f);
            PasswordsSprite.color += new Color(255f, 255f, 255f, 0.2f);

            ButtonInLabel.color += new Color(255f, 255f, 255f, 0.2f);
            ButtonSignUpLabel.color += new Color(255f, 255f, 255f, 0.2f);
            IDLabel.color += new Color(255f, 255f, 255f, 0.2f);
            PasswordsLabel.color += new Color(255f, 255f, 255f, 0.2f);
        }
        // The login and sign-up buttons become clickable only here, after the fade, because Awake
        // disabled their UIButton components.
        ButtonIn.GetComponent<BoxCollider>().enabled = true;
        ButtonIn.GetComponent<UIButton>().enabled = true;
        ButtonIn.GetComponent<UIButton>().defaultColor = new Color (255f,255f,255f,1f);

        ButtonSignUp.GetComponent<BoxCollider>().enabled = true;
        ButtonSignUp.GetComponent<UIButton>().enabled = true;
        ButtonSignUp.GetComponent<UIButton>().defaultColor = new Color (255f,255f,255f,1f);
        ButtonInSprite.color = new Color (255f, 255f, 255f, 1f);
        ButtonSignUpSprite.color = new Color (255f, 255f, 255f, 1f);

    }

	private void Awake () {
        //關閉menu上的登入選項
        ButtonIn.GetComponent<UIButton>().enabled = false;
            ButtonSignUp.GetComponent<UIButton>().enabled = false;

		UIEventListener.Get(ButtonIn).onClick = Login; // 登入
		UIEventListener.Get(ButtonSignUp).onClick = SignUp;
		UIEventListener.Get(ButtonSignCanel).onClick = Back;
		UIEventListener.Get(ButtonSignOK).onClick = SendAccount; // 送出個人資料

		UIEventListener.Get(InGameButton).onClick = InGame; // 登入

		// City, school and class changes each reload the next list down. GetPopupLists adds the
		// province-to-city link later.
		EventDelegate.Add(PopupListCity.onChange, GetSchool);
        EventDelegate.Add(PopupListSchool.onChange, GetClass);
        EventDelegate.Add(PopupListClass.onChange, GetChildrenClass);
	}

	void Start () {
        // A non-empty saved PlayerID skips login: only InGameButton is shown and faded in.
        if (PlayerPrefs.GetString("PlayerID") != string.Empty)
        {
            ButtonPanel.SetActive(false);
            IDPanel.SetActive(false);
            InGameButton.SetActive(true);
            StartCoroutine("InAlphaTimer");

        }
        else
        {
            InGameButton.SetActive(false);
            ButtonPanel.SetActive(true);
            IDPanel.SetActive(true);
            StartCoroutine("AlphaTimer");
        }
		_Audio.Play ();
		SignPanel.SetActive(false);
		LoadingPanel.SetActive(false);
		// Kept in PlayerPrefs so that CreateTimer can pass it to CreatAccount.
		IMEI = PurchaseExample.Instance.GetIMEI();
		PlayerPrefs.SetString("PlayerIMEI",IMEI);
		Debug.Log(PlayerPrefs.GetString("PlayerIMEI"));

    }

    private void InGame (GameObject go) {
        // Stores the entry time as "yyyy-MM-dd/HH-mm"; Login writes the same key in the "G"
        // format.
        PlayerPrefs.SetString("LoginTime", DateTime.Now.ToString("yyyy-MM-dd/HH-mm"));
        Application.LoadLevel("SeconedMenu");
	}

	private void Login (GameObject go) {
		
		LoadingPanel.SetActive(true);
        ButtonIn.GetComponent<BoxCollider>().enabled = false;
        ButtonSignUp.GetComponent<BoxCollider>().enabled = false;
        InputIDLabel.GetComponent<BoxCollider>().enabled = false;
        InputPassWordLabel.GetComponent<BoxCollider>().enabled = false;
        
        // An empty ID or password shows a prompt. LoadingPanelClose hides it one second later and
        // restores the two buttons, and Update then restores the ID and password colliders.
        if (InputIDLabel.text == string.Empty || InputPassWordLabel.text == string.Empty){
            LoadingLabel.text = "请输入帐号密码";

            ButtonIn.GetComponent<BoxCollider>().enabled = false;
            ButtonSignUp.GetComponent<BoxCollider>().enabled = false;

            StartCoroutine(LoadingPanelClose());				

        }else{
            LoadingLabel.text = "Loading";
            PlayerPrefs.SetString("LoginTime", DateTime.Now.ToString("G"));
            // The label and panel go to HttpDataAPI, and this method leaves the loading panel
            // open.
            HttpDataAPI.Instance.GetData(InputIDLabel.text, InputPassWordLabel.text, "00001", LoadingLabel, LoadingPanel);
        }

	}

	private void SignUp (GameObject Button) {
        for(int i = 0; i < ButtonBoxCollider.Length; i ++)
        {
            ButtonBoxCollider[i].enabled = false;
        }
		SignPanel.SetActive(true);
		GetPopupLists();
	}

	

	/// <summary>
	/// Login, sign-up, OK and Cancel are disabled before validation, so each branch below must lead
	/// to a path that restores them.
	/// </summary>
	private void SendAccount (GameObject Button) {
        LoadingPanel.SetActive(true);
        LoadingLabel.text = "Loading";
        ButtonIn.GetComponent<BoxCollider>().enabled = false;
        ButtonSignUp.GetComponent<BoxCollider>().enabled = false;
        ButtonSignOK.GetComponent<BoxCollider>().enabled = false;
        ButtonSignCanel.GetComponent<BoxCollider>().enabled = false;

        // Only ID, password and name are required; the popup-driven fields may be empty.
        if (SignIDLabel.text == string.Empty || SignPassWordLabel.text == string.Empty || SignNameLabel.text == string.Empty){
            LoadingLabel.text = "资料填写不全";
            StartCoroutine("PanelClose");

        }else{
            // The whole form stays locked until PanelClose reopens it or account creation goes
            // ahead.
            PopupListProvince.GetComponent<BoxCollider>().enabled = false;
            PopupListClass.GetComponent<BoxCollider>().enabled = false;
            PopupListCity.GetComponent<BoxCollider>().enabled = false;
            PopupListSchool.GetComponent<BoxCollider>().enabled = false;
            PopupListChildrenClass.GetComponent<BoxCollider>().enabled = false;
            SignIDLabel.GetComponent<BoxCollider>().enabled = false;
            SignPassWordLabel.GetComponent<BoxCollider>().enabled = false;
            SignNameLabel.GetComponent<BoxCollider>().enabled = false;
            InputIDLabel.GetComponent<BoxCollider>().enabled = false;
            InputPassWordLabel.GetComponent<BoxCollider>().enabled = false;
			HttpDataAPI.Instance.GetAccountisExist(SignIDLabel.text);
			// CreateTimer checks the existence result a fixed second later rather than waiting for
			// a callback.
			StartCoroutine("CreateTimer");
		}
        




	}

	private IEnumerator CreateTimer () {
		yield return new WaitForSeconds(1.0f);

		// Reads whatever HttpDataAPI.AccountStatus holds after that second. Any value other than
		// "Repeat" or "NORepeat" shows the failure text.
		switch (HttpDataAPI.AccountStatus) {
		case ("Repeat"):
            LoadingLabel.text = "此帐号已重复注册";
            
                StartCoroutine("PanelClose");
			break;
		case ("NORepeat"):
                // Here only the login and sign-up colliders come back; the form stays locked while
                // CreatAccount runs with the saved IMEI.
                ButtonIn.GetComponent<BoxCollider>().enabled = true;
                ButtonSignUp.GetComponent<BoxCollider>().enabled = true;
			HttpDataAPI.Instance.CreatAccount (SignIDLabel.text, SignPassWordLabel.text, SignNameLabel.text, SignSchoolLabel.text, SignClassLabel.text, SignChildrenClassLabel.text,LoadingLabel,LoadingPanel, PlayerPrefs.GetString("PlayerIMEI"));
			break;
		default:
			LoadingLabel.text = "注册失败";
			StartCoroutine("PanelClose");
			break;
		}


        


	}

	/// <summary>
	/// Keeps the message up for about 1.2 seconds. OK and Cancel stay off the whole time and come
	/// back last, after the form fields and after the loading panel is hidden.
	/// </summary>
	private IEnumerator PanelClose () {
        yield return new WaitForSeconds(0.2f);
        ButtonSignOK.GetComponent<BoxCollider>().enabled = false;
        ButtonSignCanel.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        PopupListProvince.GetComponent<BoxCollider>().enabled = true;
        PopupListClass.GetComponent<BoxCollider>().enabled = true;
        PopupListCity.GetComponent<BoxCollider>().enabled = true;
        PopupListSchool.GetComponent<BoxCollider>().enabled = true;
        PopupListChildrenClass.GetComponent<BoxCollider>().enabled = true;
        SignIDLabel.GetComponent<BoxCollider>().enabled = true;
        SignPassWordLabel.GetComponent<BoxCollider>().enabled = true;
        SignNameLabel.GetComponent<BoxCollider>().enabled = true;
        InputIDLabel.GetComponent<BoxCollider>().enabled = true;
        InputPassWordLabel.GetComponent<BoxCollider>().enabled = true;
		LoadingPanel.SetActive(false);
        ButtonSignOK.GetComponent<BoxCollider>().enabled = true;
        ButtonSignCanel.GetComponent<BoxCollider>().enabled = true;
    }

    private IEnumerator LoadingPanelClose(){
        yield return new WaitForSeconds(1.0f);
        LoadingPanel.SetActive(false);
        ButtonIn.GetComponent<BoxCollider>().enabled = true;
        ButtonSignUp.GetComponent<BoxCollider>().enabled = true;
    }

	private void Back (GameObject Button) {
        SignPanel.SetActive(false);
        ButtonIn.GetComponent<BoxCollider>().enabled = true;
        ButtonSignUp.GetComponent<BoxCollider>().enabled = true;

        // Destroys the HttpDataAPI component found on SignPanel when the form is cancelled.
        Destroy(SignPanel.GetComponent<HttpDataAPI>());

	}

	/// <summary>
	/// Requests all five lists at once, using the current label texts, and then links province
	/// changes to GetCity.
	/// </summary>
	private void GetPopupLists () {
        HttpDataAPI.Instance.GetProvince(PopupListProvince);
        HttpDataAPI.Instance.GetCity(SignProvinceLabel.text, PopupListCity);
        HttpDataAPI.Instance.GetSchool(SignCityLabel.text, PopupListSchool);
        HttpDataAPI.Instance.GetClass(SignSchoolLabel.text, PopupListClass);
        HttpDataAPI.Instance.GetPD(SignClassLabel.text, PopupListChildrenClass);
        EventDelegate.Add(PopupListProvince.onChange,GetCity);
        

    }
    /// <summary>
    /// Each handler reloads the next list down from the label text of the level above; GetPD fills
    /// the children-class list.
    /// </summary>
    private void GetCity(){
        HttpDataAPI.Instance.GetCity(SignProvinceLabel.text, PopupListCity);
    }
    private void GetSchool(){
        HttpDataAPI.Instance.GetSchool(SignCityLabel.text, PopupListSchool);
    }
    private void GetClass(){
        HttpDataAPI.Instance.GetClass(SignSchoolLabel.text, PopupListClass);
    }
    private void GetChildrenClass()
    {
        HttpDataAPI.Instance.GetPD(SignClassLabel.text, PopupListChildrenClass);
    }
}
