/*
 * Fills the hero panel from MainInfro.whatPlayer: any value other than magic or acher shows as
 * Warrior, and the icon is skill_ plus that value. Both look up objects by name, so they throw
 * while the panel is inactive.
 */
using UnityEngine;
using System;

//主角信息面板：选中主角的名字、等级和技能图标
public class NewLvUpSc : MonoBehaviour {

	public void FlashPlayInfo(){

		UILabel Play_name = GameObject.Find("Play_name").GetComponent<UILabel>();

		UILabel Play_lv = GameObject.Find("Play_lv").GetComponent<UILabel>();

		if (MainInfro.whatPlayer.Equals("magic")) {
			Play_name.text = "Mage";
			Play_lv.text = "Lv."+MainInfro.LV_MAGIC;
		}else if (MainInfro.whatPlayer.Equals("acher")) {
			Play_name.text = "Archer";
			Play_lv.text = "Lv."+MainInfro.LV_ACHER;
		}else {
			Play_name.text = "Warrior";
			Play_lv.text = "Lv."+MainInfro.LV_WARRIOR;
		}
	}

	public void FlashSkill(){

		GameObject.Find("Info_Skill_Image").GetComponent<UISprite>().spriteName = "skill_"+MainInfro.whatPlayer;
	}
}
