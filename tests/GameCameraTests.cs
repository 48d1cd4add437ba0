/*
 * Tests the camera and screen effects: the time stop after a strong hit, ShakeControl offsets and
 * rotation, and TintControl fades read back through Game.Tint.
 */
using UnityEngine;
using Xunit;

public class GameCameraTests {
	[Fact]
	public void StrongHitStopsTimeForAboutThreeHundredthsOfASecondOnlyWithSleepEffect() {
		foreach (bool sleepEffect in new[] { true, false }) {
			Game.Load();
			gameControl.instance.sleepEffect = sleepEffect;
			Game.Hit(Game.Spawn("enemy1"), footControl.instance.hammerTop);
			int stoppedFrames = 0;
			// Counts the frames after the hit whose deltaTime is zero. Two frames at 60 a second
			// is about 0.033 s, and timeScale must be back at 1 afterwards.
			for (Engine.Step(1 / 60f); Time.deltaTime == 0; Engine.Step(1 / 60f))
				stoppedFrames++;
			Assert.Equal(sleepEffect ? 2 : 0, stoppedFrames);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void ShakesMoveTheCameraUntilTheirTimeRunsOut() {
		Game.Load();
		Transform camera = Camera.main.transform;
		ShakeControl.Shake(new SimpleShake(1, 0.5f, false));
		ShakeControl.Shake(new RotationShake(10, 0.5f, false));
		// Both shakes last 0.5 s, so after 0.6 s the position and rotation are back to zero.
		Game.Run(0.1f);
		Assert.NotEqual(0, ((Vector2) camera.localPosition).sqrMagnitude);
		Assert.NotEqual(0, camera.localRotation.z);
		Game.Run(0.5f);
		Assert.Equal("(0.00, 0.00)", camera.localPosition.ToString());
		Assert.Equal(0, camera.localRotation.z);
		// Each DirectionShake leaves the camera held at its vector; the extra flags only change
		// which offset remains, and the last one returns to zero 0.6 s later.
		ShakeControl.Shake(new DirectionShake(new Vector2(2, 0), 0.5f, 0.5f));
		Game.Run(0.5f);
		Assert.Equal("(2.00, 0.00)", camera.localPosition.ToString());
		ShakeControl.Shake(new DirectionShake(new Vector2(0, -2), 0.5f, 0.5f), true);
		Game.Run(0.5f);
		Assert.Equal("(0.00, -2.00)", camera.localPosition.ToString());
		ShakeControl.Shake(new DirectionShake(new Vector2(0, 1), 0.5f, 0.5f), false, true);
		Game.Run(0.5f);
		Assert.Equal("(0.00, 1.00)", camera.localPosition.ToString());
		Game.Run(0.6f);
		Assert.Equal("(0.00, 0.00)", camera.localPosition.ToString());
	}

	[Fact]
	public void TintFadesToItsColourOverItsDurationThenCallsOnFadeFinish() {
		Game.Load();
		bool finished = false;
		TintControl.StartFade(new Color(1, 0, 0, 1), 0.5f, () => finished = true);
		Game.Run(0.25f);
		// A quarter second into a half-second fade, red is 0.5 to one decimal, and the callback
		// has run by 0.55 s.
		Assert.Equal(0.5f, Game.Tint().r, 1);
		Assert.False(finished);
		Game.Run(0.3f);
		Assert.True(Game.Tint() == new Color(1, 0, 0, 1) && finished);
	}
}
