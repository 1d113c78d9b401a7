using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

//One test a job of the main menu, through the example's scene and clicks as the host sends them.
public class MainMenuTests : Launch {

	[Fact]
	public void OpeningShowsSavedValuesAndStartsBillingAndAds(){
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
		Assert.Equal("READY!", Scene.Text("La_Shengcun_Time"));
		Assert.Equal("archer", Sprite("Bu_player"));
		Assert.Equal("s", Sprite("Sp_Rank"));
		Assert.Equal("Archer Lv.2 skill_acher", Scene.Text("Play_name") + " " + Scene.Text("Play_lv") + " " + Sprite("Info_Skill_Image"));
		Assert.True(SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited);
		Assert.Contains("Billing init Success", log.ToString());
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
		Scene.Click("Bu_cry_1");
		Assert.Equal("70", Scene.Text("Cry_Number"));
		Assert.Equal(4, PlayerPrefs.GetInt(MainValue.PREHEART, 0));
		Scene.Click("Bu_Heart");
		Assert.Equal("mainMenu heartadd(Clone)", Scene.Screen());
		Scene.Click("Bu_Heart_Close");
		Assert.Equal("mainMenu", Scene.Screen());
		Scene.Click("Bu_Heart");
		Scene.Click("Bu_Heart_Buy");
		Assert.Equal("mainMenu", Scene.Screen());
		Assert.Equal(5, PlayerPrefs.GetInt(MainValue.PREHEART, 0));
		Scene.Click("Bu_cry_6");
		Assert.Equal("0", Scene.Text("Cry_Number"));
		Assert.Equal(1, PlayerPrefs.GetInt(MainValue.HEARTINFINITE, 0));
		Scene.Click("Bu_Heart");
		Assert.Equal("mainMenu", Scene.Screen());
	}

	[Fact]
	public void SurvivalUnlockedForCrystalsLoadsWithAHeart(){
		Start((MainValue.PRECRY, 25));
		Scene.Click("Bu_Shengcun");
		Assert.Equal(5, PlayerPrefs.GetInt(MainValue.PRECRY, 0));
		Assert.Equal(1, PlayerPrefs.GetInt(MainValue.SHENGCUNLOCK, 0));
		Assert.Equal(MainValue.MODE_SHENGCUN, MainInfro.GameModel);
		Assert.Equal("Preload(Clone)", Scene.Screen());
		Assert.Null(GameObject.Find("MainPanel"));
		Assert.Null(GameObject.Find("Help"));
	}

	[Fact]
	public void SurvivalWithoutAHeartOpensTheHeartDialog(){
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
		Assert.Null(GameObject.Find("Help"));
		Relaunch();
		MainInfro.is_New_Player = 1;
		MainInfro.isFailed = true;
		Open();
		Assert.Equal("Lost? Level up your hero and try again", Scene.Text("Help"));
	}
}
