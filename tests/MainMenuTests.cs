/*
 * Drives the main menu through the example's scene. Each test relaunches over chosen saved values
 * and may set statics between Relaunch and Open so the first frame sees them. It then clicks
 * objects by name and checks labels, visible panels and saved PlayerPrefs. Each click runs one
 * frame, and back is one frame with Escape held.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

//What the main menu does, one test each, through the example's scene and clicks as the host sends them.
public class MainMenuTests : Launch {

	[Fact]
	public void OpeningShowsSavedValuesAndStartsBillingAndAds(){
		// Statics are set after Relaunch, which reruns every static initializer, and before Open,
		// whose first frame reads them.
		Relaunch((MainValue.PREGOLD, 1500), (MainValue.PRECRY, 30), (MainValue.PREDEFEN, 2), (MainValue.PREHPADD, 99), ("acher", 2), (MainValue.SHENGCUNLOCK, 1));
		MainInfro.whatPlayer = "acher";
		MainInfro.Rank = 4;
		MainInfro.Start_Number = 7;
		Open();
		Assert.Equal("mainMenu", Scene.Screen());
		Assert.Equal("1500", Scene.Text("Gold_Number"));
		Assert.Equal("30", Scene.Text("Cry_Number"));
		Assert.Equal("2", Scene.Text("Defen_Number"));
		Assert.Equal("99", Scene.Text("Hpadd_Number"));
		Assert.Equal("0", Scene.Text("Dargon_Number"));
		Assert.Equal("7/120", Scene.Text("La_renwu"));
		// Survival is unlocked and its save time is the launch itself, so no wait is left.
		Assert.Equal("READY!", Scene.Text("La_Shengcun_Time"));
		Assert.Equal("archer", Sprite("Bu_player"));
		Assert.Equal("s", Sprite("Sp_Rank"));
		Assert.Equal("Archer Lv.2 skill_acher", Scene.Text("Play_name") + " " + Scene.Text("Play_lv") + " " + Sprite("Info_Skill_Image"));
		Assert.True(SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited);
		// The billing stub reports a successful connection inside Init, so this line shows Init
		// ran on opening.
		Assert.Contains("Billing init Success", log.ToString());
		// The ad stub is ready only after Initialize.
		Assert.True(Advertisement.IsReady());
	}

	[Fact]
	public void TaskModeOpensTheShopThenTheLevelPage(){
		Start();
		Scene.Click("Bu_renwu");
		Assert.Equal(MainValue.MODE_RENWU, MainInfro.GameModel);
		Assert.Equal("ShopObject", Scene.Screen());
		Scene.Click("Bu_Game_Begin");
		Assert.Equal("Custommenu", Scene.Screen());
		Scene.Click("Bu_playswich");
		Assert.Equal("ShopObject", Scene.Screen());
	}

	[Fact]
	public void HeartsAreBoughtWithCrystalsOrInTheHeartDialog(){
		Start((MainValue.PRECRY, 80));
		Scene.Click("Bu_renwu");
		// 80 - 10 = 70 crystals for one heart, added to the default 3.
		Scene.Click("Bu_cry_1");
		Assert.Equal("70", Scene.Text("Cry_Number"));
		Assert.Equal(4, PlayerPrefs.GetInt(MainValue.PREHEART, 0));
		// Escape leaves the shop so that Bu_Heart is on screen to click.
		PlayerLoop.Frame(KeyCode.Escape);
		Scene.Click("Bu_Heart");
		Assert.Equal("mainMenu heartadd(Clone)", Scene.Screen());
		Scene.Click("Bu_Heart_Close");
		Assert.Equal("mainMenu", Scene.Screen());
		Scene.Click("Bu_Heart");
		Scene.Click("Bu_Heart_Buy");
		Assert.Equal("mainMenu", Scene.Screen());
		Assert.Equal(5, PlayerPrefs.GetInt(MainValue.PREHEART, 0));
		Scene.Click("Bu_renwu");
		// Expected to spend the remaining crystals on infinite hearts, after which Bu_Heart opens
		// no dialog.
		Scene.Click("Bu_cry_6");
		Assert.Equal("0", Scene.Text("Cry_Number"));
		Assert.Equal(1, PlayerPrefs.GetInt(MainValue.HEARTINFINITE, 0));
		PlayerLoop.Frame(KeyCode.Escape);
		Scene.Click("Bu_Heart");
		Assert.Equal("mainMenu", Scene.Screen());
	}

	[Fact]
	public void SurvivalUnlockedForCrystalsLoadsWithAHeart(){
		Start((MainValue.PRECRY, 25));
		Scene.Click("Bu_Shengcun");
		// Unlocking takes 20 of the 25 crystals, and the menu objects are expected gone once the
		// preload clone is up.
		Assert.Equal(5, PlayerPrefs.GetInt(MainValue.PRECRY, 0));
		Assert.Equal(1, PlayerPrefs.GetInt(MainValue.SHENGCUNLOCK, 0));
		Assert.Equal(MainValue.MODE_SHENGCUN, MainInfro.GameModel);
		Assert.Equal("Preload(Clone)", Scene.Screen());
		Assert.Null(GameObject.Find("MainPanel"));
		Assert.Null(GameObject.Find("Help"));
	}

	[Fact]
	public void SurvivalWithoutAHeartOpensTheHeartDialog(){
		// With no hearts saved, survival is expected to stop at the heart dialog instead of
		// loading.
		Start((MainValue.UNLOCKNUM, 40), (MainValue.PREHEART, 0));
		Scene.Click("Bu_Shengcun");
		Assert.Equal("mainMenu heartadd(Clone)", Scene.Screen());
	}

	[Fact]
	public void HeroSwitchPlacesTheHeroScreen(){
		Start();
		Scene.Click("Bu_player");
		Assert.Equal("playswich(Clone)", Scene.Screen());
		Assert.Null(GameObject.Find("MainPanel"));
	}

	[Fact]
	public void TutorialHintFollowsThePanels(){
		Start();
		Assert.Equal("Tap Task to play your first level", Scene.Text("Help"));
		Scene.Click("Bu_renwu");
		Assert.Equal("Buy items here before the fight", Scene.Text("Help"));
		Scene.Click("Bu_Game_Begin");
		// Starting a game removes the hint; a relaunch as a returning player who lost is expected
		// to show step 3.
		Assert.Null(GameObject.Find("Help"));
		Relaunch();
		MainInfro.is_New_Player = 1;
		MainInfro.isFailed = true;
		Open();
		Assert.Equal("Lost? Level up your hero and try again", Scene.Text("Help"));
	}

	[Fact]
	public void DailyGiftIsGivenOnceADay(){
		// OldDay 0 is a past day, so the gift is due; Escape does not dismiss it, and taking it
		// gives 1000 + 200 = 1200 gold.
		Start(("OldDay", 0));
		Assert.Equal("DayAdd", Scene.Screen());
		PlayerLoop.Frame(KeyCode.Escape);
		Assert.Equal("DayAdd", Scene.Screen());
		Scene.Click("Bu_DayAdd");
		Assert.Equal("mainMenu", Scene.Screen());
		Assert.Equal("1200", Scene.Text("Gold_Number"));
		Assert.Equal(1200, PlayerPrefs.GetInt(MainValue.PREGOLD, 0));
		// Restart keeps the save file, which now holds today, so the next launch shows no gift.
		Restart();
		Open();
		Assert.Equal("mainMenu", Scene.Screen());
		Assert.Equal("1200", Scene.Text("Gold_Number"));
		//last taken on the last day of the year before
		Start(("OldDay", (int)(new DateTime(DateTime.Now.Year - 1, 12, 31).Ticks / TimeSpan.TicksPerDay)));
		Assert.Equal("DayAdd", Scene.Screen());
	}

	[Fact]
	public void ResultScreenShowsTheGameJustPlayed(){
		// A gift is due here too, yet only the result screen is expected on screen.
		Relaunch(("OldDay", 0));
		MainInfro.is_GameOver = true;
		MainInfro.isFailed = true;
		Open();
		Assert.Equal("SucessObject", Scene.Screen());
		Assert.Equal("FAILED", Scene.Text("La_Sucess"));
		// Showing the result is expected to clear is_GameOver so that it shows only once.
		Assert.False(MainInfro.is_GameOver);
		Scene.Click("Sucess_Button_back");
		Assert.Equal("Custommenu", Scene.Screen());
		Assert.Equal("", Scene.Text("La_Sucess"));
		Relaunch();
		MainInfro.is_GameOver = true;
		Open();
		Assert.Equal("SUCCESS", Scene.Text("La_Sucess"));
		Scene.Click("Sucess_Button");
		Assert.Equal("InfoPanel", Scene.Screen());
	}

	[Fact]
	public void HeroPanelOpensForAnOwnedHeroAndSellsALockedOne(){
		Relaunch(("magic", 3), (MainValue.PRECRY, 90));
		MainInfro.whatPlayer = "magic";
		Open();
		Scene.Click("Bu_lvup_info");
		Assert.Equal("InfoPanel", Scene.Screen());
		Assert.Equal("Mage Lv.3", Scene.Text("Play_name") + " " + Scene.Text("Play_lv"));
		Relaunch((MainValue.PRECRY, 90));
		MainInfro.whatPlayer = "acher";
		Open();
		// An unowned archer is bought instead of opened: 90 - 80 = 10 crystals, level 1 saved,
		// still on the main menu.
		Scene.Click("Bu_lvup_info");
		Assert.Equal("mainMenu", Scene.Screen());
		Assert.Equal("10", Scene.Text("Cry_Number"));
		Assert.Equal(1, PlayerPrefs.GetInt("acher", 0));
	}

	[Fact]
	public void LockedHeroIsBoughtOnlyWithEnoughCrystals(){
		Relaunch((MainValue.PRECRY, 99));
		MainInfro.whatPlayer = "magic";
		Open();
		// 99 crystals fall one short of the 100 the mage is expected to cost.
		Scene.Click("Bu_Buyplay");
		Assert.Contains("not enough crystal", log.ToString());
		Assert.Equal("99", Scene.Text("Cry_Number"));
		Assert.Equal(0, MainInfro.LV_MAGIC);
		Relaunch((MainValue.PRECRY, 100));
		MainInfro.whatPlayer = "magic";
		Open();
		Scene.Click("Bu_renwu");
		// Beginning a game with the locked mage is expected to buy it for all 100 crystals and
		// stay in the shop.
		Scene.Click("Bu_Game_Begin");
		Assert.Equal("ShopObject", Scene.Screen());
		Assert.Equal("0", Scene.Text("Cry_Number"));
		Assert.Equal(1, PlayerPrefs.GetInt("magic", 0));
		Assert.Null(GameObject.Find("Bu_Buyplay"));
	}

	[Fact]
	public void ShopItemsCostCrystalsOrGoldAndAreSaved(){
		Start((MainValue.PREGOLD, 800), (MainValue.PRECRY, 10));
		Scene.Click("Bu_renwu");
		// Costs 5 + 5 crystals and 300 + 500 gold, which uses exactly the 10 crystals and 800 gold
		// saved.
		foreach (string item in new[] { "Bu_Defen", "Bu_hpadd", "Bu_SkillBan", "Bu_Dragon" }) Scene.Click(item);
		Assert.Equal("1 1 1 1", string.Join(" ", Scene.Text("Defen_Number"), Scene.Text("Hpadd_Number"), Scene.Text("Skillban_Number"), Scene.Text("Dargon_Number")));
		Assert.Equal("0 0", Scene.Text("Gold_Number") + " " + Scene.Text("Cry_Number"));
		foreach (string key in new[] { MainValue.PREDEFEN, MainValue.PREHPADD, MainValue.PRESKILLBAN, MainValue.PREDARGON }) Assert.Equal(1, PlayerPrefs.GetInt(key, 0));
		Assert.Equal(0, PlayerPrefs.GetInt(MainValue.PREGOLD, -1) + PlayerPrefs.GetInt(MainValue.PRECRY, -1));
	}

	[Fact]
	public void GoldExchangeTradesCrystalsForGoldAndIsSaved(){
		Start((MainValue.PRECRY, 10));
		// CrySub 10 crystals for GoldAdd 1000 gold: 1000 + 1000 = 2000.
		Scene.Click("Bu_Gold");
		Assert.Equal("2000 0", Scene.Text("Gold_Number") + " " + Scene.Text("Cry_Number"));
		Assert.Equal(2000, PlayerPrefs.GetInt(MainValue.PREGOLD, 0));
		Assert.Equal(0, PlayerPrefs.GetInt(MainValue.PRECRY, -1));
	}

	[Fact]
	public void GoldBuysCrystalsOnlyWhenThereIsEnough(){
		Start((MainValue.PREGOLD, 1500));
		Scene.Click("Bu_renwu");
		// 1000 gold buys 5 crystals: 1500 - 1000 = 500 gold and 20 + 5 = 25 crystals. The second
		// click lacks gold and changes nothing.
		Scene.Click("Bu_cry_1000");
		Assert.Equal("500 25", Scene.Text("Gold_Number") + " " + Scene.Text("Cry_Number"));
		Assert.Equal(25, PlayerPrefs.GetInt(MainValue.PRECRY, 0));
		Scene.Click("Bu_cry_1000");
		Assert.Contains("not enough gold", log.ToString());
		Assert.Equal("500 25", Scene.Text("Gold_Number") + " " + Scene.Text("Cry_Number"));
	}

	[Fact]
	public void WatchedVideoGivesFreeGold(){
		Start();
		// The ad stub always reports the video Finished, so GoldFree 200 is added to 1000.
		Scene.Click("Bu_video");
		Assert.Equal("1200", Scene.Text("Gold_Number"));
		Assert.Equal(1200, PlayerPrefs.GetInt(MainValue.PREGOLD, 0));
	}

	[Fact]
	public void SurvivalTimerCountsDownEachSecond(){
		Relaunch();
		// 8141 s is 2 h 15 min 41 s; the countdown shows 40 or 39, depending on whether a second
		// boundary passes before Open.
		MainInfro.Shengcun_SaveTime = (int)(DateTime.Now.Ticks/TimeSpan.TicksPerSecond) + 8141;
		Open();
		string first = Scene.Text("La_Shengcun_Time");
		Assert.Matches("^2:15:(40|39)$", first);
		PlayerLoop.Run(1);
		// Substring(5) takes the seconds from h:mm:ss, and Run(1) is one second of frames.
		Assert.Equal(int.Parse(first.Substring(5)) - 1, int.Parse(Scene.Text("La_Shengcun_Time").Substring(5)));
	}

	[Fact]
	public void BackGoesUpAPanelAndTheExitDialogQuits(){
		Start();
		// Escape steps back from the hero panel, goes from the level page straight to the main
		// menu, and on the main menu toggles the exit dialog.
		Scene.Click("Bu_lvup_info");
		PlayerLoop.Frame(KeyCode.Escape);
		Assert.Equal("mainMenu", Scene.Screen());
		Scene.Click("Bu_renwu");
		Scene.Click("Bu_Back_Menu");
		Assert.Equal("mainMenu", Scene.Screen());
		Scene.Click("Bu_renwu");
		Scene.Click("Bu_Game_Begin");
		PlayerLoop.Frame(KeyCode.Escape);
		Assert.Equal("mainMenu", Scene.Screen());
		PlayerLoop.Frame(KeyCode.Escape);
		Assert.Equal("mainMenu ExitGame_Ui", Scene.Screen());
		PlayerLoop.Frame(KeyCode.Escape);
		Assert.Equal("mainMenu", Scene.Screen());
		PlayerLoop.Frame(KeyCode.Escape);
		Scene.Click("Bu_BackGame");
		Assert.Equal("mainMenu", Scene.Screen());
		PlayerLoop.Frame(KeyCode.Escape);
		Scene.Click("Bu_EeitGame");
		Assert.True(Application.quitted);
	}

	[Fact]
	public void FloatingLabelRisesAndGoesAway(){
		Start();
		Scene.Click("Bu_video");
		GameObject floating = GameObject.Find("AnimoLabel(Clone)");
		// The clone carries the prefab's name plus (Clone), and its root label shows the gold
		// added.
		Assert.Equal("+200", floating.GetComponent<UILabel>().text);
		Assert.Equal("金币", floating.GetComponentInChildren<UISprite>().spriteName);
		float y = floating.transform.localPosition.y;
		PlayerLoop.Run(0.5f);
		Assert.True(floating.transform.localPosition.y > y);
		// 1.5 s in all passes the one-second life, so the clone is destroyed.
		PlayerLoop.Run(1);
		Assert.Null(GameObject.Find("AnimoLabel(Clone)"));
	}
}
