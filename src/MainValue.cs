/*
 * Names the PlayerPrefs keys under which counts and unlocks are saved, and numbers the two game
 * modes. Changing a key's text makes saves made under the old key unreadable.
 */
using UnityEngine;
using System;

//存档用的键名和游戏模式编号
public class MainValue {

	public const string UNLOCKNUM = "UnlockNum";

	public const string PREGOLD = "GoldNumber";

	public const string PRECRY = "CryNumber";

	public const string PREDEFEN = "DefenNumber";

	public const string PRESKILLBAN = "SkillbanNumber";

	public const string PREDARGON = "DargonNumber";

	public const string PREHPADD = "HpaddNumber";

	public const string SHENGCUNLOCK = "ShengcunUnlock";

	public const string PREHEART = "HeartNumber";

	public const string HEARTINFINITE = "HeartInfinite";

	public const int MODE_RENWU = 1;//任务模式

	public const int MODE_SHENGCUN = 2;//生存模式
}
