// The console stand-in for the Unity player: it builds the main scene and the prefabs that the editor
// would hold, starts the scene, then takes typed commands, one a line: click NAME, back, wait SECONDS, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the main scene in code and stands in for the player, finding objects by name for both
/// clicks and reads.
/// </summary>
public static class Scene {

	//名字后面的 # 是带UILabel的物体，* 是带UISprite的物体
	static GameObject Add(GameObject parent, string name, string children = ""){
		// A trailing # adds a UILabel and * a UISprite; TrimEnd drops the mark, so "Gold_Number#"
		// is found as Gold_Number.
		GameObject go = new GameObject(name.TrimEnd('#', '*'));
		go.transform.parent = parent == null ? null : parent.transform;
		if (name.EndsWith("#")) go.AddComponent<UILabel>();
		if (name.EndsWith("*")) go.AddComponent<UISprite>();
		// Children get no children of their own; an empty list adds none.
		foreach (string child in children.Split(' ', StringSplitOptions.RemoveEmptyEntries)) Add(go, child);
		return go;
	}

	//主场景：InitObject和各个脚本按名字找的物体，以及Inspector里设的字段
	public static mainpanel Build(){
		GameObject BigMap = Add(null, "BigMap");
		GameObject root = Add(Add(BigMap, "Anchor"), "MainPanel", "Gold_Number# Cry_Number# Bu_Gold Bu_Crly Bu_Back_Menu Midmenu");
		Add(root, "mainMenu", "Bu_player* Sp_Rank* Bu_lvup_info Bu_Buyplay Bu_renwu La_renwu# Bu_Shengcun La_Shengcun_Time# Bu_Heart Bu_video");
		Add(root, "InfoPanel", "Play_name# Play_lv# Info_Skill_Image*").AddComponent<NewLvUpSc>();
		Add(root, "ShopObject", "Bu_Defen Defen_Number# Bu_SkillBan Skillban_Number# Bu_Dragon Dargon_Number# Bu_hpadd Hpadd_Number# Bu_Game_Begin Bu_cry_1 Bu_cry_2 Bu_cry_4 Bu_cry_6 Bu_cry_1000");
		Add(root, "Custommenu", "Bu_playswich");
		Add(root, "SucessObject", "La_Sucess# Sucess_Button_back Sucess_Button").AddComponent<SucessMenu>();
		Add(root, "ExitGame_Ui", "Bu_EeitGame Bu_BackGame");
		GameObject dayAdd = Add(root, "DayAdd", "Bu_DayAdd");
		dayAdd.AddComponent<DayAddSc>();
		Add(BigMap, "Help#").AddComponent<HelpMainSc>();

		GameObject label = Add(null, "AnimoLabel#", "Icon*");
		label.AddComponent<NewLabelAnimo>();
		// Registering takes the prefab out of the scene, so Find and the frame loop ignore it
		// until a clone named AnimoLabel(Clone) exists.
		Resources.Register("UI/AnimoLabel", label);
		// Child order matters: HeartAddSc wires child 0 to buying and child 1 to closing.
		GameObject heartadd = Add(null, "heartadd", "Bu_Heart_Buy Bu_Heart_Close");
		heartadd.AddComponent<HeartAddSc>();
		Resources.Register("UI/heartadd", heartadd);

		// Added after the tree is built: AddComponent runs Awake at once, and the fields below are
		// set before the first frame calls Start.
		mainpanel panel = root.AddComponent<mainpanel>();
		panel.unityGameID = "1000000";
		panel.DayAddObject = dayAdd;
		panel.Bu_Buyplay = GameObject.Find("Bu_Buyplay");
		UIEventListener.Get(panel.Bu_Buyplay).onClick = panel.BuyPlayer;
		return panel;
	}

	/// <summary>
	/// Within 1000 of the origin on both x and y; an object at x = 2000 counts as off screen.
	/// </summary>
	static bool OnScreen(Component c){
		return Math.Abs(c.transform.position.x) < 1000 && Math.Abs(c.transform.position.y) < 1000;
	}

	//屏幕上的面板和对话框
	public static string Screen(){
		string[] panels = { "mainMenu", "InfoPanel", "ShopObject", "Custommenu", "SucessObject", "ExitGame_Ui", "DayAdd", "heartadd(Clone)", "Preload(Clone)", "playswich(Clone)" };
		// Output keeps the array's order, e.g. "mainMenu heartadd(Clone)"; inactive or missing
		// panels drop out because Find returns null for them.
		return string.Join(" ", panels.Select(GameObject.Find).Where(p => p != null && OnScreen(p.transform)).Select(p => p.name));
	}

	public static string Text(string name){
		// Throws when the object is inactive or has no UILabel.
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	public static void Click(string name){
		GameObject button = GameObject.Find(name);
		if (button == null || !OnScreen(button.transform)) {
			Console.WriteLine("no " + name + " on screen");
			return;
		}
		// The message reaches UIEventListener's OnClick, then one frame runs so Update and invokes
		// can react.
		button.SendMessage("OnClick");
		PlayerLoop.Frame();
	}

	public static void Print(){
		Console.WriteLine("[screen: " + Screen() + "]");
		Console.WriteLine("  " + string.Join("  ", UnityEngine.Object.FindObjectsOfType<UILabel>().Where(OnScreen).Select(l => l.gameObject.name + "=" + l.text)));
	}
}

public static class Program {

	public static void Main(){
		Scene.Build();
		PlayerLoop.Frame();
		Scene.Print();
		string line;
		while (!Application.quitted && (line = Console.ReadLine()) != null) {
			// Splits once: "wait 0.5" gives word[0] = wait and arg = 0.5.
			string[] word = line.Trim().Split(' ', 2);
			string arg = word.Length > 1 ? word[1].Trim() : "";
			if (word[0] == "quit") {
				break;
			}else if (word[0] == "click") {
				Scene.Click(arg);
			}else if (word[0] == "back") {
				PlayerLoop.Frame(KeyCode.Escape);
			}else if (word[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
				PlayerLoop.Run(seconds);
			}else {
				Console.WriteLine("commands: click NAME, back, wait SECONDS, quit");
				continue;
			}
			Scene.Print();
		}
		if (Application.quitted) Console.WriteLine("the game quit");
	}
}
