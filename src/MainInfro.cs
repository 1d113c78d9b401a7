/*
 * Keeps the game's state in statics that every script reads and writes. The saved counts are read
 * from PlayerPrefs once, when the class is first touched, falling back to 1000 gold, 20 crystals
 * and 3 hearts.
 */
using UnityEngine;
using System;

//全局游戏数据；存过档的数值从PlayerPrefs读回。
public class MainInfro {

	public static bool is_GameOver = false;//游戏场景结束后设为true

	public static bool isFailed = false;

	public static int is_New_Player = 0;//0代表新玩家

	public static string whatPlayer = "warrior";

	public static int Rank = 0;

	public static int Start_Number = 0;//已完成的任务数

	public static int GameModel = 0;

	public static int Custom = 0;

	public static int Sence = 0;

	public static int GoldNumber = PlayerPrefs.GetInt(MainValue.PREGOLD,1000);

	public static int CryNumber = PlayerPrefs.GetInt(MainValue.PRECRY,20);

	public static int defen_number = PlayerPrefs.GetInt(MainValue.PREDEFEN,0);

	public static int skillban_number = PlayerPrefs.GetInt(MainValue.PRESKILLBAN,0);

	public static int dargon_number = PlayerPrefs.GetInt(MainValue.PREDARGON,0);

	public static int hpadd_number = PlayerPrefs.GetInt(MainValue.PREHPADD,0);

	public static int is_shengcun_Unock = PlayerPrefs.GetInt(MainValue.SHENGCUNLOCK,0);

	/// <summary>
	/// The warrior is always owned at level 1 and is not read from a save.
	/// </summary>
	public static int LV_WARRIOR = 1;

	public static int LV_MAGIC = PlayerPrefs.GetInt("magic",0);//0代表还没买

	public static int LV_ACHER = PlayerPrefs.GetInt("acher",0);

	public static int Heart_Number = PlayerPrefs.GetInt(MainValue.PREHEART,3);

	public static int is_Heart_infinite = PlayerPrefs.GetInt(MainValue.HEARTINFINITE,0);

	//价格：紫水晶
	public static int defen_pay = 5;

	public static int hpadd_pay = 5;

	//价格：金币
	public static int skillban_pay = 300;

	public static int dargon_pay = 500;

	//CrySub个紫水晶换GoldAdd个金币
	public static int CrySub = 10;

	public static int GoldAdd = 1000;

	public static int GoldFree = 200;//看视频和每日礼包的金币

	//生存模式可以开始的时间（秒），和initState的算法一样
	public static int Shengcun_SaveTime = (int)(System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond);

	public static bool is_ShengCun_Cry = false;
}
