/*
 * Sets the first label under the object to FAILED or SUCCESS from MainInfro.isFailed, or empties
 * it.
 */
using UnityEngine;
using System;

//结算画面：显示刚才这局是胜是负
public class SucessMenu : MonoBehaviour {

	public void FlashState(){

		GetComponentInChildren<UILabel>().text = MainInfro.isFailed ? "FAILED" : "SUCCESS";
	}

	public void StateClear(){

		GetComponentInChildren<UILabel>().text = string.Empty;
	}
}
