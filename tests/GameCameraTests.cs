using UnityEngine;
using Xunit;

public class GameCameraTests {
	[Fact]
	public void StrongHitStopsTimeForAboutThreeHundredthsOfASecondOnlyWithSleepEffect() {
		foreach (bool sleepEffect in new[] { true, false }) {
			Game.Load();
			gameControl.instance.sleepEffect = sleepEffect;
			Game.Hit("enemy0", footControl.instance.hammerTop);
			int stoppedFrames = 0;
			for (Engine.Step(1 / 60f); Time.deltaTime == 0; Engine.Step(1 / 60f))
				stoppedFrames++;
			Assert.Equal(sleepEffect ? 2 : 0, stoppedFrames);
			Assert.Equal(1, Time.timeScale);
		}
	}
}
