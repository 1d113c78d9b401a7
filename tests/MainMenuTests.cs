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
}
