/*
 * Daily gift dialog. setMain wires the first child button to GetGift, which adds GoldFree gold,
 * saves the gold and today's day number (ticks divided by ticks per day), refreshes the panel and
 * calls PanelState(0).
 */
using UnityEngine;
using System;

//每日礼包：领取后加金币，记下今天，回到主菜单
public class DayAddSc : MonoBehaviour {

	private mainpanel main;

	public void setMain(mainpanel main){

		this.main = main;

		UIEventListener.Get(transform.GetChild(0).gameObject).onClick = GetGift;
	}

	void GetGift(GameObject obj){

		MainInfro.GoldNumber += MainInfro.GoldFree;

		PlayerPrefs.SetInt(MainValue.PREGOLD,MainInfro.GoldNumber);

		PlayerPrefs.SetInt("OldDay",(int)(System.DateTime.Now.Ticks / System.TimeSpan.TicksPerDay));

		main.flashGold();

		gameObject.SetActive(false);

		main.PanelState(0);
	}
}
