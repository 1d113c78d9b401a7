/*
 * Drives the menu through Launch: Start or Relaunch seeds saved values by key, Scene.Click presses
 * named buttons, and labels, MainInfro and PlayerPrefs are read back.
 */
using System;
using UnityEngine;
using Xunit;

//The rules and branches that the main menu rests on.
public class RuleTests : Launch {

	[Fact]
	public void ItemCountsStopAt99WithNothingTaken(){
		// every count is already 99, so each further buy is refused; gold and crystals stay at
		// 1000 and 20, so nothing was charged.
		Start((MainValue.PREDEFEN, 99), (MainValue.PREHPADD, 99), (MainValue.PRESKILLBAN, 99), (MainValue.PREDARGON, 99));
		Scene.Click("Bu_renwu");
		foreach (string item in new[] { "Bu_Defen", "Bu_hpadd", "Bu_SkillBan", "Bu_Dragon" }) Scene.Click(item);
		Assert.Equal("99 99 99 99", string.Join(" ", Scene.Text("Defen_Number"), Scene.Text("Hpadd_Number"), Scene.Text("Skillban_Number"), Scene.Text("Dargon_Number")));
		Assert.Equal("1000 20", Scene.Text("Gold_Number") + " " + Scene.Text("Cry_Number"));
	}

	[Fact]
	public void TooLittleGoldForAnItemFallsToTheGoldExchange(){
		// 100 gold buys no skill ban, so 10 crystals go to the gold exchange: crystals 20 to 10,
		// gold 100 to 1100.
		Start((MainValue.PREGOLD, 100));
		Scene.Click("Bu_renwu");
		Scene.Click("Bu_SkillBan");
		Assert.Equal("0", Scene.Text("Skillban_Number"));
		Assert.Equal("1100 10", Scene.Text("Gold_Number") + " " + Scene.Text("Cry_Number"));
	}

	//too few crystals: nothing taken, and the store is asked for crystals, which it answers unpaid
	[Theory]
	[InlineData("Bu_Defen", "buycoin2", true)]
	[InlineData("Bu_Gold", "buycoin2", false)]
	[InlineData("Bu_Shengcun", "buycoin1", false)]
	[InlineData("Bu_Crly", "buycoin2", false)]
	[InlineData("Bu_cry_4", "buycoin2", true)]
	[InlineData("Bu_cry_2", "buycoin1", true)]
	public void TooFewCrystalsAsksTheStore(string button, string product, bool inShop){
		Start((MainValue.PRECRY, 4));
		// buttons marked inShop need Bu_renwu pressed first.
		if (inShop) Scene.Click("Bu_renwu");
		Scene.Click(button);
		// log holds the store's messages; an unpaid answer is logged as Failed.
		Assert.Contains("Product " + product + " purchase Failed", log.ToString());
		Assert.Equal("4", Scene.Text("Cry_Number"));
		Assert.Equal(4, MainInfro.CryNumber);
	}

	[Theory]
	[InlineData("Bu_Shengcun", 21)]
	[InlineData("Bu_Crly", 51)]
	public void PaidPurchaseAddsItsCrystals(string button, int crystals){
		Start((MainValue.PRECRY, 1));
		// a paid answer adds the product's crystals to the 1 held: 21 and 51 mean 20 and 50.
		UM_InAppPurchaseManager.answerPaid = true;
		Scene.Click(button);
		Assert.Equal(crystals + "", Scene.Text("Cry_Number"));
		Assert.Equal(crystals, PlayerPrefs.GetInt(MainValue.PRECRY, 0));
	}

	[Theory]
	[InlineData(1, "READY!")]
	[InlineData(0, "0:00:00")]
	public void SurvivalTimerEndsReadyOnlyWhenUnlocked(int unlocked, string end){
		Relaunch((MainValue.SHENGCUNLOCK, unlocked));
		// two seconds ahead of now, in whole seconds of DateTime ticks.
		MainInfro.Shengcun_SaveTime = (int)(DateTime.Now.Ticks/TimeSpan.TicksPerSecond) + 2;
		Open();
		// one or zero seconds may show, depending on when the second turns.
		Assert.Matches("^0:00:0[01]$", Scene.Text("La_Shengcun_Time"));
		PlayerLoop.Run(3);
		Assert.Equal(end, Scene.Text("La_Shengcun_Time"));
	}
}
