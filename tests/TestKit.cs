// What every test starts from: a fresh game (no objects, records or statics) with the host's
// scene builders, as a new start of the program.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Kit
{
	/// <summary>Resets the engine and the scripts' statics, builds the kept managers and loads the scene.</summary>
	public static void Fresh(string scene = "LoadingPage")
	{
		Engine.Reset();
		foreach (Type t in typeof(MenuPageHandler).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			// TypeInitializer.Invoke does nothing once the type is initialised: call the .cctor itself.
			if (t.TypeInitializer == null) continue;
			System.Reflection.Emit.DynamicMethod run = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
			System.Reflection.Emit.ILGenerator il = run.GetILGenerator();
			il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
			il.Emit(System.Reflection.Emit.OpCodes.Ret);
			((Action)run.CreateDelegate(typeof(Action)))();
		}
		Scenes.Start(scene);
	}

	public static void Run(float seconds) => Engine.RunSeconds(seconds);
	public static GameObject Find(string name) => GameObject.Find(name);
	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	public static void Near(Vector3 want, Vector3 got, float tol = 0.01f) => Assert.True((want - got).magnitude <= tol, $"{want} != {got}");
	/// <summary>Moves the mouse, presses or releases it if asked, and runs one frame.</summary>
	public static void Mouse(float x, float y, bool? down = null)
	{
		Engine.SetMouse(x, y);
		if (down.HasValue) Engine.MouseButton(0, down.Value);
		Engine.RunFrames(1);
	}
}
