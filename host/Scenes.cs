using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The game's build settings and its scenes, built in code as the editor would load them: each
/// scene's scripts on their objects, and every public field filled as the inspector would.
/// </summary>
public static class Scenes
{
	public static readonly string[] Names = { "Menu", "VehicleSelection", "LevelSelection",
		"Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8", "Level9" };

	// The panels, results, still cameras and other objects that are inactive when a scene starts.
	static readonly string[] Inactive = { "store", "storePic", "storePic1", "settingBackground", "LoadImage",
		"NotEnoughMoney", "BuyPanel", "LevelComplete", "New", "Canvas", "MainCamera", "Camera", "Accelorometer", "Steering" };

	public static void Build(int index)
	{
		if (index == 0)
		{
			if (!GoogleAnalytics.instance)
				Object.DontDestroyOnLoad(Add("GoogleAnalytics", typeof(GoogleAnalytics)));
			Add("UiManager", typeof(UiManager));
			Add("UiFunctions", typeof(UiFunctions));
			Add("StartAppBackPlugin", typeof(StartAppBackPlugin));
		}
		else if (index == 1)
			Add("VehicleSelectionScript", typeof(VehicleSelectionScript));
		else if (index == 2)
			Add("LevelSelectionScript", typeof(LevelSelectionScript));
		else
		{
			Add("Car", typeof(RCC_CarControllerV3), typeof(CollisionDetection), typeof(Collider));
			Add("SubPoint", typeof(SubPointsScript)).tag = "SubPoint";
			Add("SubPoint2", typeof(SubPointsScript)).tag = "SubPoint2";
			Add("FinishLine", typeof(LapManager)).tag = "Finish";
			Add("PauseMenu", typeof(UiFunctions));
			Add("Countdown", typeof(WaitScript)).GetComponent<WaitScript>().timer = 3;
		}
		if (index < 3)
			Add("Purchaser", typeof(Purchaser));
		foreach (var script in Engine.Objects.Select(o => o.GetComponent<MonoBehaviour>()).Where(s => s != null).ToList())
			Fill(script, false);
		foreach (var image in Engine.Objects.Where(o => o.name.StartsWith("LevelImages")))
			image.AddComponent<Image>();
	}

	static GameObject Add(string name, params Type[] components)
	{
		var o = new GameObject(name);
		foreach (var type in components)
			o.AddComponent(type);
		return o;
	}

	// A field of a script's type gets the scene's instance of it, or that script on an inactive
	// object. Any other field gets the object named after it, made the first time it is asked for;
	// an array gets one object per car or level, the first one active.
	static void Fill(MonoBehaviour script, bool hidden)
	{
		foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			var type = field.FieldType;
			if (type.IsArray)
			{
				var array = Array.CreateInstance(type.GetElementType(), 9);
				for (int i = 0; i < 9; i++)
					array.SetValue(Make(type.GetElementType(), field.Name + i, hidden || i > 0), i);
				field.SetValue(script, array);
			}
			else if (typeof(Object).IsAssignableFrom(type))
				field.SetValue(script, Make(type, field.Name, hidden));
		}
	}

	static object Make(Type type, string name, bool hidden)
	{
		if (type == typeof(AudioClip))
			return new AudioClip();
		if (typeof(MonoBehaviour).IsAssignableFrom(type))
		{
			var script = Engine.Objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
			if (script != null)
				return script;
			var holder = new GameObject(type.Name);
			holder.SetActive(false);
			script = holder.AddComponent(type);
			Fill((MonoBehaviour)script, true);
			return script;
		}
		var found = hidden ? null : Engine.Objects.Find(o => o.name == name);
		if (found == null)
		{
			found = new GameObject(name);
			if (hidden || Inactive.Contains(name))
				found.SetActive(false);
		}
		return type == typeof(GameObject) ? found : found.GetComponent(type) ?? found.AddComponent(type);
	}
}
