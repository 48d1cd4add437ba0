using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// loads example's `gameplay` scene and plays it, frame by frame, as the start does
public static class Game {
	public static StringWriter printed;

	public static void Load() {
		Scenes.Register();
		Time.timeScale = 1;
		Input.mouseHeld = Input.enterPressed = false;
		Mouse(0, -2);
		Console.SetOut(printed = new StringWriter());
		Engine.Load("gameplay");
	}

	public static void Run(float seconds) {
		for (int i = 0; i < seconds * 60; i++)
			Engine.Step(1 / 60f);
	}

	// spawns an enemy touching a part (hammerTop, hammerStick, a toe) on its right, and runs the frame where they meet
	public static enemyScript Hit(string enemy, Transform part) {
		Engine.All<spawnerScript>()[0].Spawn(enemy);
		enemyScript e = Engine.All<enemyScript>().Last();
		e.transform.position = part.position + new Vector3(0.6f, 0.2f, 0);
		e.RememberFirst();
		Engine.Step(1 / 60f);
		return e;
	}

	public static void Mouse(float x, float y) {
		Input.mousePosition = new Vector3(x * 60 + 400, y * 60 + 300, 0);
	}
}
