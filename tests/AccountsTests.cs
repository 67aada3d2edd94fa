/*
 * Drives the MainMenu and SeconedMenu scenes through scripted Game steps while a
 * VocabServer.Server answers the account and progress requests on a loopback port. xUnit builds a
 * new AccountsTests for every test, so each test gets a fresh server and a store file of its own,
 * and the game reaches that server through the http_proxy variable. Dispose stops the server,
 * deletes the file and puts the environment back. The IMEI variable plays the device: each test
 * starts as DEV-A, and the device tests switch it between logins. SignUp, Login and Player bring a
 * test to the signed-up, logged-in or in-menu state it starts from.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>MainMenu and SeconedMenu against the server stand-in, started on a free loopback port.</summary>
public class AccountsTests : IDisposable
{
	const string Ui = "UI Root/Camera/";
	readonly VocabServer.Server server;
	/// <summary>
	/// A new Guid per instance keeps the name unique. Since the file does not exist yet, the server
	/// starts with no accounts and no progress, and the file only appears after its first save.
	/// </summary>
	readonly string store = Path.Combine(Path.GetTempPath(), "vocab-accounts-" + Guid.NewGuid() + ".json");
	/// <summary>
	/// This is the value from before the test, possibly null, which Dispose writes back; setting
	/// null removes the variable again.
	/// </summary>
	readonly string proxy = Environment.GetEnvironmentVariable("http_proxy");

	public AccountsTests()
	{
		server = new VocabServer.Server(store);
		// Start(0) lets the system pick a free port and returns it. The server strips the scheme
		// and host from absolute-form targets, so a request sent through this proxy is answered by
		// its LV path.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Start(0));
		// Player also stores DEV-A as PlayerIMEI, so a preset player and this device agree.
		Environment.SetEnvironmentVariable("IMEI", "DEV-A");
		// A static field keeps its value from one test instance to the next, so any account status
		// left by an earlier test is cleared here.
		HttpDataAPI.AccountStatus = string.Empty;
	}

	public void Dispose()
	{
		server.Stop();
		// File.Delete does not throw when no save ever created the file.
		File.Delete(store);
		Environment.SetEnvironmentVariable("http_proxy", proxy);
		Environment.SetEnvironmentVariable("IMEI", null);
	}

	/// <param name="wait">How long to wait after 确定: the full sign-up takes about 6 s, the ID check 1 s.</param>
	static Game SignUp(string id, string password, string name, double wait = 6)
	{
		// Waits 2 s for the menu, opens the sign-up panel, fills ID, password and name, and
		// confirms. Province, city, school and class stay at their defaults. The returned game
		// lets a caller go on in whatever scene was reached.
		Game game = new Game("MainMenu");
		game.Do("wait 2", "tap 注册", "type SignIDLabel " + id, "type SignPassWordLabel " + password, "type SignNameLabel " + name, "tap 确定", "wait " + wait);
		return game;
	}

	/// <summary>Logs in on a fresh start; the loading label is kept to read after its panel closes.</summary>
	static UILabel Login(Game game, string id, string password)
	{
		game.Do("wait 2", "type InputIDLabel " + id, "type InputPassWordLabel " + password, "tap 登入");
		// The label is looked up before the 7 s wait, while the loading panel is still on screen.
		UILabel loading = GameObject.Find(Ui + "LoadingPanel/LoadingLabel").GetComponent<UILabel>();
		game.Do("wait 7");
		return loading;
	}

	static Game Player(string id)
	{
		// The setup action presets a remembered player on DEV-A, so SeconedMenu opens as if that
		// player were logged in. The server's appdata save needs no account, so none is
		// registered.
		return new Game("SeconedMenu", () => { PlayerPrefs.SetString("PlayerID", id); PlayerPrefs.SetString("PlayerIMEI", "DEV-A"); });
	}

	[Fact]
	public void SignUpFillsTheListsRegistersAndOpensThePlayerMenu()
	{
		Game game = new Game("MainMenu");
		game.Do("wait 2", "tap 注册");
		// Before any choice, each list shows its first entry.
		Assert.Equal("北京", game.Text(Ui + "SignPanel/PopupListProvince/SignProvinceLabel"));
		Assert.Equal("一组", game.Text(Ui + "SignPanel/PopupListChildrenClass/SignChildrenClassLabel"));
		// Choosing 江苏 refills the lists below it, each again at its first entry.
		game.Do("select PopupListProvince 江苏");
		Assert.Equal("南京市", game.Text(Ui + "SignPanel/PopupListCity/SignCityLabel"));
		Assert.Equal("育英中学", game.Text(Ui + "SignPanel/PopupListSchool/SignSchoolLabel"));
		Assert.Equal("初一一班", game.Text(Ui + "SignPanel/PopupListClass/SignClassLabel"));
		game.Do("type SignIDLabel alice", "type SignPassWordLabel pw1", "type SignNameLabel 张三", "tap 确定", "wait 6");
		Assert.Contains(@"NAME=\u5F20\u4E09&SD=\u80B2\u82F1\u4E2D\u5B66", game.Log);
		Assert.Equal("SeconedMenu", game.Scene);
		Assert.Equal("张三", game.Text(Ui + "IDLabel"));
		Assert.Equal("alice", PlayerPrefs.GetString("PlayerID"));
	}

	[Fact]
	public void SignUpRefusesMissingFieldsAndTakenIDsAndCancelCloses()
	{
		// alice now exists on the server, so the next attempt uses a taken ID.
		SignUp("alice", "pw1", "张三");
		Game game = new Game("MainMenu");
		// No name is typed, so confirming stops at the missing-fields message.
		game.Do("wait 2", "tap 注册", "type SignIDLabel alice", "type SignPassWordLabel pw2", "tap 确定");
		Assert.Equal("资料填写不全", game.Text(Ui + "LoadingPanel/LoadingLabel"));
		// The 1.5 s wait lets the message close. With the name filled in, the 1 s ID check finds
		// alice already registered.
		game.Do("wait 1.5", "type SignNameLabel 李四", "tap 确定", "wait 1");
		Assert.Equal("此帐号已重复注册", game.Text(Ui + "LoadingPanel/LoadingLabel"));
		game.Do("wait 1.5", "tap 取消");
		Assert.Null(GameObject.Find(Ui + "SignPanel"));
		Assert.Equal("MainMenu", game.Scene);
	}

	[Fact]
	public void SignUpGivesUpWhenTheServerCannotBeReached()
	{
		// A 1 s wait lets only the ID check finish, so the server is stopped while the rest of the
		// sign-up is still under way.
		Game game = SignUp("alice", "pw1", "张三", 1);
		server.Stop();
		game.Do("wait 5");
		// Reads the private static OnUpdateEvent by reflection: once the sign-up gives up, no
		// handler is expected to remain on it.
		Assert.Null(typeof(UpdateEvent).GetField("OnUpdateEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));

		// This sign-up starts with no server at all and shows the failure message within its 1 s
		// wait.
		game = SignUp("bob", "pw1", "李四", 1);
		Assert.Equal("注册失败", game.Text(Ui + "LoadingPanel/LoadingLabel"));
		game.Do("wait 1.5");
		Assert.Null(GameObject.Find(Ui + "LoadingPanel"));
	}

	[Fact]
	public void LoginRestoresTheSaveAndOpensThePlayerMenu()
	{
		SignUp("alice", "pw1", "张三");
		Game game = new Game("MainMenu");
		UILabel loading = Login(game, "alice", "pw1");
		Assert.Equal("登入成功", loading.text);
		Assert.Equal("SeconedMenu", game.Scene);
		Assert.Equal("张三", game.Text(Ui + "IDLabel"));
		// PlayerPrefs keeps the name in the encoded form; it is decoded only for the label.
		Assert.Equal(@"\u5F20\u4E09", PlayerPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void LoginRefusesEmptyFieldsUnknownIDsAndWrongPasswords()
	{
		SignUp("alice", "pw1", "张三");
		Game game = new Game("MainMenu");
		game.Do("wait 2", "tap 登入");
		// With both fields empty, the message is there right after the tap, with no login wait.
		Assert.Equal("请输入帐号密码", game.Text(Ui + "LoadingPanel/LoadingLabel"));
		game.Do("wait 1.5");
		// An unknown ID and a wrong password end the same way. The server's loginstatus compares
		// the stored password with the PID parameter.
		Assert.Equal("登入失败", Login(game, "nobody", "pw1").text);
		Assert.Equal("登入失败", Login(game, "alice", "wrong").text);
		Assert.Equal(string.Empty, PlayerPrefs.GetString("PlayerID"));
		Assert.Equal("MainMenu", game.Scene);
	}

	[Fact]
	public void LoginFromAnotherDeviceFailsUntilTheDeviceIsCleared()
	{
		SignUp("alice", "pw1", "张三");
		Environment.SetEnvironmentVariable("IMEI", "DEV-B");
		// alice was signed up on DEV-A. The server's loginstatus checks only ID and password, so
		// refusing DEV-B is decided on the game side.
		Assert.Equal("登入失败", Login(new Game("MainMenu"), "alice", "pw1").text);

		Environment.SetEnvironmentVariable("IMEI", "DEV-A");
		Game a = new Game("MainMenu");
		Login(a, "alice", "pw1");
		// 更换设备 and then 确定 clears the device for this account and returns to MainMenu.
		a.Do("tap 更换设备", "tap 确定");
		Assert.Equal("MainMenu", a.Scene);

		Environment.SetEnvironmentVariable("IMEI", "DEV-B");
		Game b = new Game("MainMenu");
		Login(b, "alice", "pw1");
		// With no device on record the login is accepted, and the upload that follows carries
		// DEV-B, any name and module 0.
		Assert.Contains("No imei login", b.Log);
		Assert.Matches("\"IMEI\":\"DEV-B\",\"Name\":\"[^\"]*\",\"Module\":\"0\"", b.Log);
		Assert.Equal("SeconedMenu", b.Scene);

		Environment.SetEnvironmentVariable("IMEI", "DEV-A");
		// DEV-B now holds the account, so DEV-A is refused in turn.
		Assert.Equal("登入失败", Login(new Game("MainMenu"), "alice", "pw1").text);
	}

	[Fact]
	public void AnAccountSavedFromTheTestDeviceLogsInAnywhere()
	{
		// An account signed up with IMEI 999999999 is expected to log in from DEV-B, with the game
		// logging that the ID is a test one.
		Environment.SetEnvironmentVariable("IMEI", "999999999");
		SignUp("tester", "pw1", "测试");
		Environment.SetEnvironmentVariable("IMEI", "DEV-B");
		Game game = new Game("MainMenu");
		Login(game, "tester", "pw1");
		Assert.Contains("this ID is test", game.Log);
		Assert.Equal("SeconedMenu", game.Scene);
	}

	/// <summary>The book, its open modules and the book's steps as the upload carries them.</summary>
	const string Uploaded = "\"BOOK\":\"2\",\"ID\":\"alice\",\"IMEI\":\"DEV-A\",\"Name\":\"\\\\u5F20\\\\u4E09\",\"Module\":\"2\",\"Memeroy\":\"3\"";

	[Fact]
	public void LoginRestoresScoresStepsAndPaidBooksFromTheSave()
	{
		Game game = SignUp("alice", "pw1", "张三");
		PlayerPrefs.SetInt("Book1Module120MemeroyBestScore", 130);
		PlayerPrefs.SetInt("Book1Module1100ChoiceBestScore", 125);
		PlayerPrefs.SetInt("Book1Module1MemeroyCurrentUnlockedPercent", 3);
		PlayerPrefs.SetInt("PayBook1", 1);
		PlayerPrefs.SetInt("HowManyBook", 2);
		PlayerPrefs.SetInt("Book2ModuleLOCKED", 2);
		PlayerPrefs.SetInt("Book2ModuleLOCKEDMemeroyCurrentUnlockedPercent", 3);
		game.Do("tap 返回");
		Assert.Contains(Uploaded, game.Log);
		Assert.Equal("MainMenu", game.Scene);

		game = new Game("MainMenu");
		Login(game, "alice", "pw1");
		Assert.Equal(130, PlayerPrefs.GetInt("Book1Module120MemeroyBestScore"));
		Assert.Equal(3, PlayerPrefs.GetInt("Book1Module1MemeroyCurrentUnlockedPercent"));
		Assert.Equal(1, PlayerPrefs.GetInt("PayBook1"));
		Assert.Equal(0, PlayerPrefs.GetInt("PayBook2"));
		// Three saved Memeroy steps come back as a pass list naming steps 10, 20 and 30.
		Assert.Equal("M10P/M20P/M30P/", PlayerPrefs.GetString("Book1Module1Pass"));
		// 255 = 130 + 125, the two best scores saved before the upload.
		Assert.Equal("255", game.Text(Ui + "TotalScoreLabel"));
		// Each unlocked step adds 0.33%, so the 3 steps of Book1 Module1 give 0.99%.
		Assert.Equal("0.99%", game.Text(Ui + "EnergyMemeroyLabel"));
		// Only the log written after this point is searched, so the match must come from the
		// upload the ranking button sends.
		int before = game.Log.Length;
		game.Do("tap 排行榜");
		Assert.Contains(Uploaded, game.Log.Substring(before));
	}

	[Fact]
	public void TheRememberedPlayerGoesOnByTheInGameButton()
	{
		Game game = new Game("MainMenu", () => PlayerPrefs.SetString("PlayerID", "alice"));
		game.Do("wait 2");
		// With a remembered PlayerID the login buttons stay hidden, and the in-game button takes
		// the player straight on.
		Assert.Null(GameObject.Find(Ui + "ButtonPanel"));
		game.Do("tap 进入游戏");
		Assert.Equal("SeconedMenu", game.Scene);
	}

	[Fact]
	public void SpaceClearsAllSavedData()
	{
		Game game = new Game("MainMenu", () => { PlayerPrefs.SetString("PlayerID", "alice"); PlayerPrefs.SetInt("PayBook1", 1); });
		// A string key and an int key are checked; both must be gone after the key press.
		game.Do("key space");
		Assert.False(PlayerPrefs.HasKey("PlayerID"));
		Assert.False(PlayerPrefs.HasKey("PayBook1"));
	}

	[Fact]
	public void EncodeAndDecodeANameInTheServersForm()
	{
		new Game("MainMenu");
		Assert.Equal(@"\u5F20\u4E09", HttpDataAPI.Instance.Encode("张三"));
		Assert.Equal("张三", HttpDataAPI.Instance.Decode(@"\u5F20\u4E09"));
	}

	[Fact]
	public void ThePlayerMenuShowsScoreSkillsAndNameAndNextOpensChoiceBook()
	{
		Game game = new Game("SeconedMenu", () =>
		{
			PlayerPrefs.SetString("PlayerName", @"\u5F20\u4E09");
			PlayerPrefs.SetInt("Book1Module110SequenceBestScore", 120);
			PlayerPrefs.SetInt("Book2Module3100ChoiceBestScore", 140);
			PlayerPrefs.SetInt("Book1Module1ChoiceCurrentUnlockedPercent", 10);
			PlayerPrefs.SetInt("Book2Module3HearingCurrentUnlockedPercent", 5);
		});
		// 260 = 120 + 140: best scores from different books and modes add up.
		Assert.Equal("260", game.Text(Ui + "TotalScoreLabel"));
		// At 0.33% a step, 10 steps give 3.30%, 5 give 1.65% and none give 0.00%.
		Assert.Equal("3.30%", game.Text(Ui + "EnergyChoiceLabel"));
		Assert.Equal("1.65%", game.Text(Ui + "EnergyHearingLabel"));
		Assert.Equal("0.00%", game.Text(Ui + "EnergySequenceLabel"));
		Assert.Equal("张三", game.Text(Ui + "IDLabel"));
		game.Do("tap 下一步");
		Assert.True(game.Reached("ChoiceBook"));
	}

	[Fact]
	public void RankingUploadsThenOpensTheRankingPage()
	{
		Game game = Player("alice");
		game.Do("tap 排行榜");
		// No account was registered, yet the upload is made with the remembered ID.
		Assert.Contains("\"ID\":\"alice\"", game.Log);
		// The ranking page is handed to the Android activity's web view, which shows in the log.
		Assert.Contains("[android] com.unity3d.player.UnityPlayer.currentActivity.StartWebView(http://voc.vocab-service.example:82/mobile/RankingList.aspx?ID=", game.Log);
		Assert.Null(GameObject.Find(Ui + "LoadingPanel"));
		Assert.Equal("SeconedMenu", game.Scene);
	}

	[Fact]
	public void BackUploadsClearsAllDataAndLoadsMainMenu()
	{
		Game game = Player("alice");
		game.Do("tap 返回");
		Assert.Contains("\"ID\":\"alice\"", game.Log);
		Assert.Equal("MainMenu", game.Scene);
		// Going back also clears the remembered player.
		Assert.Equal(string.Empty, PlayerPrefs.GetString("PlayerID"));
	}

	[Fact]
	public void ChangeDeviceYesClearsTheDeviceAndCancelClosesTheBoard()
	{
		Game game = Player("alice");
		game.Do("tap 更换设备", "tap 下一步");
		// While the board is open, the buttons behind it do not react.
		Assert.Contains("下一步 does not respond", game.Log);
		game.Do("tap 取消");
		// Cancel only closes the board, and 下一步 works again afterwards.
		Assert.Null(GameObject.Find(Ui + "ChangeDevicesBoard"));
		game.Do("tap 下一步");
		Assert.True(game.Reached("ChoiceBook"));

		game = Player("alice");
		game.Do("tap 更换设备", "tap 确定");
		// Confirming uploads an empty IMEI, which frees the account for another device; the device
		// login test relies on this.
		Assert.Contains("\"IMEI\":\"\"", game.Log);
		Assert.Equal("MainMenu", game.Scene);
		Assert.Equal(string.Empty, PlayerPrefs.GetString("PlayerID"));
	}

	[Fact]
	public void TapOnTheBackgroundSpawnsTheTapEffect()
	{
		Game game = new Game("SeconedMenu");
		// The tap lands on the background itself, not on a button; the spawned effect carries
		// Unity's (Clone) suffix.
		game.Do("tap " + Ui + "Background");
		Assert.NotNull(GameObject.Find(Ui + "ClickEffect(Clone)"));
	}
}
