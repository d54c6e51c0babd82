using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the scenes that the start builds with the start's own commands. The scripts share statics, so
/// every test runs alone, in this one class, from erased PlayerPrefs.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance of the class for each test, so each test gets its own empty
	/// writer.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Tests change statics that outlive a scene: a fail sets timeScale to 0, the sound toggle
		// sets volume to 0, and Yes sets Engine.quit. This puts them back before each test.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Engine.quit = false;
		Console.SetOut(output);
	}

	/// <summary>
	/// Runs the commands in order with no catch, so a throwing command fails the test instead of
	/// printing "error: " as the start's loop does.
	/// </summary>
	static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Scenes.Command(line);
	}

	/// <summary>
	/// Searches every object, active or not. A name that matches no object throws a
	/// NullReferenceException instead of returning false.
	/// </summary>
	static bool On(string name) => Engine.objects.Find(o => o.name == name).activeSelf;
	/// <summary>
	/// Uses GameObject.Find, which skips inactive objects, so it only reaches objects that are
	/// active when it is called.
	/// </summary>
	static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// PlayerPrefs.GetFloat gives 0 when the key is missing or holds an int.
	/// </summary>
	static float Cash => PlayerPrefs.GetFloat(Constant._Cash);
	static float TimeLeft => Get<GameController>("GameController").totalTime;
	static string[] Prices() => Enumerable.Range(1, 4).Select(n => Get<Text>("Price" + n).text).ToArray();

	/// <summary>
	/// Console.WriteLine ends each line with Environment.NewLine, so the last element is an empty
	/// string.
	/// </summary>
	string[] Lines() => output.ToString().Split(Environment.NewLine);

	/// <summary>The calls the activity stand-in received, such as "pay(0)", optionally of one method.</summary>
	string[] Calls(string method = "") =>
		Lines().Where(l => l.StartsWith("activity: " + method)).Select(l => l.Substring("activity: ".Length)).ToArray();

	/// <summary>
	/// The load asked for on the 100th frame runs at the end of Frame through LoadPending, so the
	/// scene has already changed when the command returns.
	/// </summary>
	[Fact]
	public void Splash_LoadsMainMenuOnThe100thFrame()
	{
		Scenes.Begin();
		Do("frames 99");
		Assert.Equal("Splash", Engine.scene);
		Do("frames 1");
		Assert.Equal("MainMenu", Engine.scene);
	}

	[Fact]
	public void FirstLaunch_WritesDefaults_AndDeleteKeyErasesAll()
	{
		Scenes.Begin("MainMenu");
		Do("frames 1");
		Assert.Equal(500f, Cash);
		string[] keys = { Constant._LevelSelected, Constant._LevelCompleted, Constant._Weapon, Constant._Weapon1, Constant._Weapon2, Constant._Weapon3, Constant._Weapon4 };
		// Expected values in key order: level selected, level completed, selected weapon and
		// weapon 1 are 1; weapons 2 to 4 are 0.
		Assert.Equal(new[] { 1, 1, 1, 1, 0, 0, 0 }, keys.Select(PlayerPrefs.GetInt));
		Assert.All(keys, k => Assert.True(PlayerPrefs.HasKey(k)));
		// Engine.keyDown lasts one frame; Frame clears it after Update, so the key needs the frame
		// that follows it.
		Do("key Delete", "frames 1");
		Assert.All(keys.Append(Constant._Cash), k => Assert.False(PlayerPrefs.HasKey(k)));
	}

	[Fact]
	public void Start_KeepsSavedProgress_AndAwakeKeepsWeapon4Selected()
	{
		// Values are saved before Begin, so they show that the first-launch defaults do not
		// overwrite existing progress.
		PlayerPrefs.SetFloat(Constant._Cash, 42);
		PlayerPrefs.SetInt(Constant._LevelCompleted, 5);
		PlayerPrefs.SetInt(Constant._Weapon4, 1);
		PlayerPrefs.SetInt(Constant._Weapon, 4);
		Scenes.Begin("MainMenu");
		Do("frames 1");
		Assert.Equal(42f, Cash);
		Assert.Equal(5, PlayerPrefs.GetInt(Constant._LevelCompleted));
		Assert.Equal(4, PlayerPrefs.GetInt(Constant._Weapon));
	}

	[Fact]
	public void MainMenu_SwitchesPanels_AndReportsStates()
	{
		Scenes.Begin("MainMenu");
		Do("frames 1", "mmManager.Play");
		Assert.True(On("wPanel"));
		Assert.False(On("mPanel"));
		Do("mmManager.MoveLevelPanel");
		Assert.True(On("lPanel"));
		Assert.False(On("wPanel"));
		Assert.False(On("ad_btn"));
		Do("mmManager.BackWeaponPanel");
		Assert.True(On("wPanel"));
		Assert.False(On("lPanel"));
		Assert.True(On("ad_btn"));
		Do("mmManager.BackMainMenu");
		Assert.True(On("mPanel"));
		Assert.False(On("wPanel"));
		Do("mmManager.Play", "mmManager.MoveLevelPanel", "mmManager.MoveLoadingPanel");
		Assert.True(On("Loading"));
		Assert.False(On("lPanel"));
		// One changeState per reported switch, in call order. The list changes if any button
		// reports a different state.
		Assert.Equal(new[] { 1, 4, 5, 4, 1, 4, 5 }.Select(n => "changeState(" + n + ")"), Calls("changeState"));
	}

	[Fact]
	public void Exit_AsksHost_NoHidesPanel_YesQuits()
	{
		Scenes.Begin("MainMenu");
		// "exitPanel.SetActive true" works like a button wired to the panel, through Engine.Send's
		// SetActive case. No then hides the panel without quitting.
		Do("mmManager.exit", "exitPanel.SetActive true", "mmManager.No");
		Assert.Equal(new[] { "exit()" }, Calls("exit"));
		Assert.False(On("exitPanel"));
		Assert.False(Engine.quit);
		Do("mmManager.Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void StoreButtons_OpenUrlsAndAskHost_AndOppoShowsAllChannelButtons()
	{
		Scenes.Begin("MainMenu", "channel=oppo");
		// Checked before any frame, so the channel buttons are set while the scene loads.
		Assert.True(On("kf") && On("ys") && On("moreBtn"));
		Do("mmManager.MoreFun", "mmManager.RateUs", "mmManager.moreGame", "mmManager.clickYS");
		Assert.Contains("OpenURL " + Constant.__MoreApp, Lines());
		Assert.Contains("OpenURL " + Constant.__RateUs, Lines());
		// Leaves out the getter and changeState lines so that only the two host calls remain.
		Assert.Equal(new[] { "moreGame()", "clickYS()" }, Calls().Where(c => !c.StartsWith("get") && !c.StartsWith("changeState")));
	}

	[Theory]
	[InlineData("none", false)]
	[InlineData("vivo", true)]
	public void ChannelButtons_HiddenForNone_MoreOnlyForOppo(string channel, bool shown)
	{
		Scenes.Begin("MainMenu", "channel=" + channel);
		Assert.Equal(shown, On("kf"));
		Assert.Equal(shown, On("ys"));
		Assert.False(On("moreBtn"));
	}

	[Fact]
	public void Sound_ToggleIsSaved_AndNextSceneAppliesIt()
	{
		Scenes.Begin("MainMenu");
		// A saved isSound of 1 means muted. The click after the toggle prints "(muted)" because
		// volume is already 0.
		Do("mmManager.setSound", "mmManager.Play");
		Assert.Equal(0, AudioListener.volume);
		Assert.False(On("sound_on"));
		Assert.True(On("sound_off"));
		Assert.Equal(1, PlayerPrefs.GetInt("isSound"));
		Assert.Contains("sound: click (muted)", Lines());
		// Volume is set back to 1 by hand so that the load of Level1 has to apply the saved
		// setting itself.
		AudioListener.volume = 1;
		Do("load Level1");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(On("sound_off"));
		Do("GameController.changeSound");
		Assert.Equal(1, AudioListener.volume);
		Assert.True(On("sound_on"));
		Assert.False(On("sound_off"));
		Assert.Equal(0, PlayerPrefs.GetInt("isSound"));
	}

	[Fact]
	public void CashText_ShowsSavedCashEveryFrame()
	{
		Scenes.Begin("MainMenu");
		Do("frames 1");
		Assert.Equal("金币: $500", Get<Text>("CashCalculate").text);
		// payCallBack adds 1000: 500 becomes 1500, and the text shows it after the next frame.
		Do("WeaponManager.payCallBack", "frames 1");
		Assert.Equal("金币: $1500", Get<Text>("CashCalculate").text);
	}

	[Fact]
	public void WeaponShop_WithCash_ShowsLocks_BuysAndKeepsPurchases()
	{
		PlayerPrefs.SetFloat(Constant._Cash, 6000);
		Scenes.Begin("MainMenu");
		Do("frames 1");
		// Costs 1000 + 2000 + 3000 = 6000, which matches the saved cash, so buying weapons 2 to 4
		// leaves 0.
		Assert.Equal(new[] { "$0", "$1000", "$2000", "$3000" }, Prices());
		// Choosing an unowned weapon shows it with its lock and hides nextbutton, and keeps weapon
		// 1 selected.
		Do("WeaponManager.OnClickWeapon 2");
		Assert.True(On("Weapon2") && On("Lock2"));
		Assert.False(On("Weapon1") || On("nextbutton"));
		Assert.Equal(1, PlayerPrefs.GetInt(Constant._Weapon));
		Do("WeaponManager.BuyWeapon2", "WeaponManager.BuyWeapon3", "WeaponManager.BuyWeapon4");
		Assert.Equal(0f, Cash);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { Constant._Weapon2, Constant._Weapon3, Constant._Weapon4 }.Select(PlayerPrefs.GetInt));
		Assert.False(On("Lock2"));
		Assert.True(On("nextbutton"));
		Do("WeaponManager.OnClickWeapon 3", "load MainMenu");
		Assert.Equal(new[] { 1, 1, 3 }, new[] { Constant._Weapon2, Constant._Weapon3, Constant._Weapon }.Select(PlayerPrefs.GetInt));
	}

	[Theory]
	[InlineData(true, "pay(0)")]
	[InlineData(false, "showTip(金币不足)")]
	public void WeaponShop_WithoutCash_AsksToPayOrShowsTip(bool order, string call)
	{
		Scenes.Begin(order ? new[] { "MainMenu", "order" } : new[] { "MainMenu" });
		Do("frames 1", "WeaponManager.BuyWeapon2");
		Assert.Equal(new[] { call }, Calls().Where(c => c.StartsWith("pay") || c.StartsWith("showTip")));
		// 500 is short of weapon 2's $1000. Neither the pay request nor the tip changes cash or
		// ownership.
		Assert.Equal(500f, Cash);
		Assert.Equal(0, PlayerPrefs.GetInt(Constant._Weapon2));
	}

	[Fact]
	public void WeaponShop_RewardMode_OffersVideos_AndAwakeRelocksUnboughtWeapons()
	{
		Scenes.Begin("MainMenu", "reward");
		Do("frames 1");
		// In reward mode, weapons 2 and 3 are offered for a video and weapon 4 keeps its price.
		Assert.Equal(new[] { "$0", "免费领取", "免费领取", "$3000" }, Prices());
		Do("WeaponManager.BuyWeapon2", "WeaponManager.BuyWeapon3", "WeaponManager.BuyWeapon4");
		Assert.Equal(new[] { "openVideo(1)", "openVideo(2)" }, Calls("openVideo"));
		Assert.Equal(new[] { "showTip(金币不足)" }, Calls("showTip"));
		Assert.Equal(500f, Cash);
		Do("WeaponManager.getM4");
		Assert.Equal(2, PlayerPrefs.GetInt(Constant._Weapon));
		Do("WeaponManager.getAK");
		Assert.Equal(new[] { 1, 1, 3 }, new[] { Constant._Weapon2, Constant._Weapon3, Constant._Weapon }.Select(PlayerPrefs.GetInt));
		Assert.False(On("Lock3"));
		Do("load MainMenu");
		// After the reload, the weapons got through videos are locked again and the selection goes
		// back to weapon 1.
		Assert.Equal(new[] { 0, 0, 1 }, new[] { Constant._Weapon2, Constant._Weapon3, Constant._Weapon }.Select(PlayerPrefs.GetInt));
	}

	[Fact]
	public void PayCallBacks_AddCash()
	{
		Scenes.Begin("MainMenu");
		// 500 + 1000 from payCallBack leaves 1100 for the other two callbacks together, giving
		// 2600.
		Do("frames 1", "WeaponManager.payCallBack", "WeaponManager.payCallBack_yyb", "mmManager.payCallBack");
		Assert.Equal(2600f, Cash);
	}

	[Fact]
	public void Level_Starts_CountsDown_PausesOnce_Resumes_Restarts()
	{
		Time.timeScale = 0;
		// Pause state and timeScale are set on purpose so that the level start has to clear them.
		Constant.gamepause = Constant.gameover = Constant.gameComeplete = true;
		Scenes.Begin("Level2");
		Do("frames 60");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Constant.gamepause || Constant.gameover || Constant.gameComeplete);
		float left = TimeLeft;
		// 60 frames of 1/60 s at timeScale 1 take one second from 180. The range allows for float
		// rounding.
		Assert.InRange(left, 178.99f, 179.01f);
		Do("GameController.OnPause", "GameController.OnPause", "frames 30");
		Assert.True(On("pausePanel"));
		// totalTime stays the same over 30 paused frames.
		Assert.Equal(left, TimeLeft);
		Assert.Equal(new[] { "changeState(2)", "changeState(0)" }, Calls("changeState"));
		Do("GameController.OnResume", "frames 30");
		Assert.False(On("pausePanel"));
		Assert.True(TimeLeft < left);
		Do("GameController.OnRestart");
		Assert.Equal("Level2", Engine.scene);
		Assert.Equal(180, TimeLeft);
		Do("GameController.MainMenu");
		Assert.Equal("MainMenu", Engine.scene);
	}

	/// <summary>
	/// Cases: completing level 1 at completed 1 unlocks 2. Level 2 at completed 5 leaves 5. Level
	/// 10 leaves 10 and NextLevel goes to MainMenu. The selected level still becomes selected + 1
	/// in each case.
	/// </summary>
	[Theory]
	[InlineData(1, 1, "Level2", 2)]
	[InlineData(5, 2, "Level3", 5)]
	[InlineData(10, 10, "MainMenu", 10)]
	public void Complete_AddsCash_UnlocksOnlyFromHighestLevel_NextLevelLoadsTheOneAfter(int completed, int selected, string next, int completedAfter)
	{
		PlayerPrefs.SetInt(Constant._LevelCompleted, completed);
		PlayerPrefs.SetInt(Constant._LevelSelected, selected);
		Scenes.Begin("Level" + selected);
		Do("frames 1", "GameController.OnComplete");
		Assert.True(On("gCompletePanel"));
		Assert.False(On("mainPanel"));
		// The starting 500 plus 100 for a completed level.
		Assert.Equal(600f, Cash);
		Assert.Equal(completedAfter, PlayerPrefs.GetInt(Constant._LevelCompleted));
		Assert.Equal("changeState(3)", Calls("changeState").Last());
		Assert.Contains("sound: complete", Lines());
		Do("GameController.NextLevel");
		Assert.Equal(next, Engine.scene);
		Assert.Equal(selected + 1, PlayerPrefs.GetInt(Constant._LevelSelected));
	}

	[Fact]
	public void Fail_ShowsPanel_AndReportsState3()
	{
		Scenes.Begin("Level1");
		Do("frames 1", "GameController.OnFail");
		Assert.True(On("gFailPanel"));
		Assert.False(On("mainPanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("changeState(3)", Calls("changeState").Last());
		Assert.Contains("sound: fail", Lines());
	}

	[Fact]
	public void AddHealth_Pauses_AsksForVideo3_HealsBy250_CancelResumes()
	{
		Scenes.Begin("Level1");
		Do("frames 1", "GameController.addHp");
		float left = TimeLeft;
		Do("frames 30", "GameController.sure", "GameController.fullHealth");
		Assert.True(On("addHpPanel"));
		Assert.Equal(left, TimeLeft);
		Assert.Equal(new[] { "openVideo(3)" }, Calls("openVideo"));
		// HealPlayer caps at maximumHitPoints 500, so 100 + 250 gives 350.
		Assert.Equal(350, Get<FPSPlayer>("FPS Player").hitPoints);
		Do("GameController.cancel", "frames 30");
		Assert.False(On("addHpPanel"));
		Assert.True(TimeLeft < left);
	}

	[Fact]
	public void TouchControls_SetInput_RunClearsBack_ChangeWeaponReportsState0()
	{
		Scenes.Begin("Level1");
		// Run while back is held clears backHold and sets forwardHold. ChangeWeapon 1 sets
		// mouseWheel to 1.
		Do("frames 1", "MobileInput.__MoveLeft true", "MobileInput.__MoveBackward true", "MobileInput.__Run true", "MobileInput.__ChangeWeapon 1");
		InputControl input = Get<InputControl>("FPS Player");
		Assert.True(input.leftHold && input.forwardHold);
		Assert.False(input.backHold);
		Assert.Equal(1f, input.mouseWheel);
		Assert.Equal("changeState(0)", Calls("changeState").Last());
	}

	[Fact]
	public void ConstantHostCalls_ReachTheActivity()
	{
		Scenes.Begin("MainMenu");
		// Clears what the load printed, so only the direct calls below are compared.
		output.GetStringBuilder().Clear();
		Constant c = Constant.GetInstance;
		c.getStatus();
		c.openInsert();
		c.openBanner();
		c.destroyBanner();
		c.gameOver();
		c.setScene(1);
		c.addHp();
		Assert.Equal(new[] { "getStatus()", "openInsert()", "openBanner()", "destroyBanner()", "gameOver()", "setScene(1)", "addHp()" }, Calls());
	}

	[Fact]
	public void AdManager_ReachesTheActivity_BannerAfterSetScene_AndDropsCallsWithoutOne()
	{
		string[] ads = { "admanager.openInsertAD 1", "admanager.openVideoAD 2", "admanager.openBannerAD", "admanager.destroyBannerAD",
			"admanager.exit", "admanager.pay 0", "admanager.setBuDanScene 1", "admanager.addHp" };
		Scenes.Begin("MainMenu");
		output.GetStringBuilder().Clear();
		Do(ads);
		// Opening a banner is preceded by setScene(1), and destroying it by setScene(0).
		Assert.Equal(new[] { "openInsert(1)", "openVideo(2)", "setScene(1)", "openBanner()", "setScene(0)", "destroyBanner()",
			"exit()", "pay(0)", "setBuDanScene(1)", "addHp()" }, Calls());
		// The statics dictionary in AndroidJavaObject is static, so this null stays under
		// "com.unity3d.player.UnityPlayer.currentActivity" for every later lookup, until something
		// sets it again.
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").SetStatic<AndroidJavaObject>("currentActivity", null);
		output.GetStringBuilder().Clear();
		Do(ads);
		Assert.Empty(Calls());
	}
}
