// Stand-in for NGUI, the UI plug-in: labels, sprites and the click listener. It draws nothing;
// a click is the "OnClick" message that the host sends to the clicked object.
using UnityEngine;

public class UILabel : MonoBehaviour {

	public string text = "";
}

public class UISprite : MonoBehaviour {

	public string spriteName;

	public void MakePixelPerfect(){ }
}

public class UIEventListener : MonoBehaviour {

	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick(){
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go){
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}
