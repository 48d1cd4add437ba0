// The start: loads the scene `gameplay` and runs it at 60 frames a second from commands typed one a line:
// mouse X Y (a world point), press, release, enter, wait S (then prints a status line).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Scenes must be registered before Engine.Load can find the scene by name.
Scenes.Register();
Engine.Load("gameplay");
string line;
while ((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// Words that do not parse with the invariant culture become NaN, and any NaN turns the whole
	// line into an unknown command below.
	float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
	// A blank line has no words, so FirstOrDefault gives null and the line is ignored.
	switch (numbers.Any(float.IsNaN) ? "?" : words.FirstOrDefault()) {
		// Needs two numbers, so "mouse 1" falls through to the default branch and is reported.
		case "mouse" when numbers.Length > 1:
			// World units per pixel: orthographicSize is half the view height, so size 5 on a
			// 600-pixel screen gives 1/60.
			float unit = Camera.main.orthographicSize * 2 / Screen.height;
			Input.mousePosition = new Vector3(numbers[0] / unit + Screen.width / 2f, numbers[1] / unit + Screen.height / 2f, 0);
			break;
		case "press": Input.mouseHeld = true; break;
		case "release": Input.mouseHeld = false; break;
		case "enter": Input.enterPressed = true; break;
		case "wait" when numbers.Length > 0:
			// Runs S*60 frames, rounded up: "wait 0.5" steps 30 frames.
			for (int i = 0; i < numbers[0] * 60; i++)
				Engine.Step(1 / 60f);
			Console.WriteLine(Status());
			break;
		case null: break;
		default: Console.WriteLine("? " + line); break;
	}
}

static string Status() {
	footControl foot = footControl.instance;
	string enemies = string.Join(" ", Engine.All<enemyScript>().Select(e => $"{e.name} {e.transform.position} hp={e.hp}"));
	return FormattableString.Invariant($"t={Time.time:0.00} {Engine.scene} foot {foot.transform.position} hammer {foot.hammer.position} held={foot.hammer.GetComponent<HingeJoint2D>().enabled} meters={gameControl.instance.meters:0} | {enemies}");
}
