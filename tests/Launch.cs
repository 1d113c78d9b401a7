using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

//the game keeps its state in statics, so the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Each test starts the game as a new launch would, on the example's scene.
public class Launch {

	protected StringWriter log = new StringWriter();

	//A new launch over these saved values (today's daily gift already taken, unless a test saves otherwise).
	protected static void Relaunch(params (string key, int value)[] saved){
		File.Delete("PlayerPrefs.txt");
		PlayerPrefs.SetInt("OldDay", (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay));
		foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
		Restart();
	}

	//A new launch over what is saved: every static of the game and its stand-ins back as at start.
	protected static void Restart(){
		foreach (Type type in typeof(mainpanel).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).Append(typeof(SA_Singleton<UM_InAppPurchaseManager>))) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly)) field.SetValue(null, null);
			if (type.TypeInitializer == null) continue;
			DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}
	}

	//The main scene built and its first frame run (Awake, Start), the game's log kept.
	protected void Open(){
		Console.SetOut(log);
		Scene.Build();
		PlayerLoop.Frame();
	}

	protected void Start(params (string key, int value)[] saved){
		Relaunch(saved);
		Open();
	}

	protected static string Sprite(string name){
		return GameObject.Find(name).GetComponent<UISprite>().spriteName;
	}
}
