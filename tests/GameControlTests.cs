/*
 * Tests gameControl's flags and the intro: meter counting, the two ways the intro ends, sound
 * queuing, and background scrolling.
 */
using UnityEngine;
using Xunit;

public class GameControlTests {
	[Fact]
	public void MetersCountOnlyWhileCanCountMeters() {
		Game.Load();
		Game.Run(1);
		// No meters are counted before canCountMeters is set, then about one per second, checked
		// to one decimal.
		Assert.Equal(0, gameControl.instance.meters);
		gameControl.instance.canCountMeters = true;
		Game.Run(2);
		Assert.Equal(2, gameControl.instance.meters, 1);
	}

	[Fact]
	public void IntroEventsUnblockTheFootAndBringTheBirdAndEnterFinishesIt() {
		Game.Load();
		// The foot is blocked at 0.9 s and usable by 3.1 s, with one bird present. Enter then
		// removes the intro, starts the spawner's Animator, sets both flags and plays the music.
		Game.Run(0.9f);
		Assert.False(gameControl.instance.canUseFoot);
		Game.Run(2.2f);
		Assert.True(gameControl.instance.canUseFoot);
		Assert.Single(Engine.All<birdScript>());
		Input.enterPressed = true;
		Game.Run(0.1f);
		Assert.True(introScript.instance == null);
		Assert.True(gameControl.instance.spawner.GetComponent<Animator>().enabled);
		Assert.True(gameControl.instance.hammerCanDrop && gameControl.instance.canCountMeters);
		Assert.Contains("[music] muzyka", Game.printed.ToString());
	}

	[Fact]
	public void StrikingTheBirdStartsTheGame() {
		Game.Load();
		// The foot grips the hammer before the bird is hit. The hit drops the intro and speeds the
		// background past -150, and it eases back to -20 within 2.1 s.
		Game.Mouse(1.75f, -2.3f);
		Game.Run(2);
		Input.mouseHeld = true;
		Game.Run(1.1f);
		Game.Hit(Engine.All<birdScript>()[0], footControl.instance.hammerTop);
		Assert.True(introScript.instance.rigidbody2D.velocity.y < 0);
		Assert.True(backgroundScript.instance.scrollSpeed < -150);
		Game.Run(2.1f);
		Assert.Equal(-20, backgroundScript.instance.scrollSpeed);
		Assert.True(gameControl.instance.spawner.GetComponent<Animator>().enabled);
		Assert.Contains("[music] muzyka", Game.printed.ToString());
	}

	[Fact]
	public void KnownSoundsPlayOnTheNextFrameAndUnknownOnesAreLogged() {
		Game.Load();
		// Known sounds are queued and printed after the next step, while unknown names are logged
		// at once. Exactly one sound line appears.
		GameAudio.playSound("Blow1");
		GameAudio.playSound("nic");
		Assert.DoesNotContain("[sound]", Game.printed.ToString());
		Assert.Contains("nie ma takiego dzwieku: nic", Game.printed.ToString());
		Engine.Step(1 / 60f);
		Assert.Equal("[sound] Blow1", Assert.Single(Game.printed.ToString().Split('\n'), l => l.StartsWith("[sound]")).Trim());
	}

	[Fact]
	public void BackgroundScrollsWrapsAndEasesToANewSpeed() {
		Game.Load();
		backgroundScript background = backgroundScript.instance;
		Game.Run(1);
		// The two background pieces stay 10 apart. Halfway through SmoothChange the speed is -15
		// to the nearest whole unit, and the target is reached by 1.1 s.
		Assert.Equal(10, background.background1.position.y - background.background2.position.y, 3);
		background.SmoothChange(-20, 1);
		Game.Run(0.5f);
		Assert.Equal(-15, background.scrollSpeed, 0);
		Game.Run(0.6f);
		Assert.Equal(-20, background.background1.rigidbody2D.velocity.y);
	}
}
