/*
 * Shows the hint for steps 1 to 3 and hides the object at step 0; a step outside the array throws.
 */
using UnityEngine;
using System;

//新手引导：1 主菜单，2 商店，3 失败后回到主菜单；0 隐藏
public class HelpMainSc : MonoBehaviour {

	private string[] hints = {"", "Tap Task to play your first level", "Buy items here before the fight", "Lost? Level up your hero and try again"};

	public void HelpStep(int step){

		gameObject.SetActive(step != 0);

		GetComponent<UILabel>().text = hints[step];
	}
}
