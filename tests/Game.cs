using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// loads example's `gameplay` scene and plays it, frame by frame, as the start does
public static class Game {
	/// <summary>
	/// Holds the console output since the last Load.
	/// </summary>
	public static StringWriter printed;

	public static void Load() {
		Scenes.Register();
		Time.timeScale = 1;
		// Input is static, so it is reset or it would carry over from the previous test.
		Input.mouseHeld = Input.enterPressed = false;
		Mouse(0, -2);
		// Redirected before loading, so messages from the scene's start are captured.
		Console.SetOut(printed = new StringWriter());
		Engine.Load("gameplay");
		// One frame so Awake and Start have run.
		Engine.Step(1 / 60f);
	}

	public static void Run(float seconds) {
		// Math.Round: 0.05 s gives 3 frames and 1.05 s gives 63.
		for (int i = 0; i < Math.Round(seconds * 60); i++)
			Engine.Step(1 / 60f);
	}

	public static void Mouse(float x, float y) {
		// Treats (400, 300) as the screen centre and 60 pixels as one world unit, the inverse of
		// the start's mapping.
		Input.mousePosition = new Vector3(x * 60 + 400, y * 60 + 300, 0);
	}

	public static enemyScript Spawn(string enemy) {
		Engine.All<spawnerScript>()[0].Spawn(enemy);
		return Engine.All<enemyScript>().Last();
	}

	// puts the enemy clear of everything, then touching a part (hammerTop, hammerStick, a toe) on its right, and runs the frame where they meet
	public static enemyScript Hit(enemyScript e, Transform part) {
		// Staying clear for 3 frames makes the next placement begin a new contact.
		Place(e, new Vector3(-6, 4, 0));
		Run(0.05f);
		Place(e, part.position + new Vector3(0.6f, 0.2f, 0));
		Engine.Step(1 / 60f);
		return e;
	}

	public static void Place(enemyScript e, Vector3 at) {
		e.transform.position = at;
		e.RememberFirst();
	}

	public static Color Tint() {
		// Reads the private tintColor field by name, so renaming that field breaks this.
		return (Color) typeof(TintControl).GetField("tintColor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Engine.All<TintControl>()[0]);
	}
}
