/*
 * Floating label. Init sets the text, sprite, uniform scale, start position and speed; each Update
 * raises it by speed*100 units per second and destroys it once a second has passed.
 */
using UnityEngine;
using System;

//飘字：显示加减的数目和图标，向上飘大约一秒后消失
public class NewLabelAnimo : MonoBehaviour {

	private float speed;

	private float liveTime = 0;

	public void Init(string text,string name,float scal,float Speed,Vector3 postion){

		GetComponentInChildren<UILabel>().text = text;

		GetComponentInChildren<UISprite>().spriteName = name;

		transform.localScale = new Vector3(scal,scal,scal);

		transform.localPosition = postion;

		speed = Speed;
	}

	void Update(){

		transform.localPosition += new Vector3(0,speed*100*Time.deltaTime,0);

		liveTime += Time.deltaTime;

		if (liveTime >= 1) {

			Destroy(gameObject);
		}
	}
}
