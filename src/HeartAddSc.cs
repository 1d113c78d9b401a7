/*
 * Heart dialog. setPanel must run before clicks work: it wires child 0 to send BuyHeart1 to the
 * given panel and then destroy the dialog, and child 1 to destroy it only.
 */
using UnityEngine;
using System;

//体力不够时的对话框：第一个按键买一颗心，第二个关闭
public class HeartAddSc : MonoBehaviour {

	private GameObject panel;

	public void setPanel(GameObject panel){

		this.panel = panel;

		UIEventListener.Get(transform.GetChild(0).gameObject).onClick = BuyHeart;

		UIEventListener.Get(transform.GetChild(1).gameObject).onClick = Close;
	}

	void BuyHeart(GameObject obj){

		panel.SendMessage("BuyHeart1",obj);

		Close(obj);
	}

	void Close(GameObject obj){

		Destroy(gameObject);
	}
}
