/*
 * Tests the foot: following the mouse and holding the hammer, losing toes to enemies, and the
 * death path into the outro and restart. DamagedToes counts toes whose sprite name ends with
 * "damaged".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FootTests {
	static int DamagedToes() {
		return footControl.instance.toes.Count(t => t.GetComponent<SpriteRenderer>().sprite.name.EndsWith("damaged"));
	}

	[Fact]
	public void FootFollowsTheMouseWithinTheScreenAndGripsTheHammerBetweenItsToes() {
		Game.Load();
		footControl foot = footControl.instance;
		HingeJoint2D hinge = foot.hammer.GetComponent<HingeJoint2D>();
		// A target far off screen leaves toe 2 clamped to the right edge at center height plus
		// one, to one decimal.
		Game.Mouse(20, 20);
		Game.Run(3);
		Assert.Equal(GameCamera.right.x, foot.toes[2].position.x, 1);
		Assert.Equal(GameCamera.center.y + 1, foot.toes[2].position.y, 1);
		// Pressing with the toes away from the hammer does not grip it; at (1.75, -2.3) the toes
		// reach it, and pressing turns the hinge on.
		Input.mouseHeld = true;
		Game.Run(0.1f);
		Assert.False(hinge.enabled);
		Input.mouseHeld = false;
		Game.Mouse(1.75f, -2.3f);
		Game.Run(2);
		Input.mouseHeld = true;
		Game.Run(0.1f);
		Assert.True(hinge.enabled);
		Assert.Contains("[sound] klinga", Game.printed.ToString());
		// With blockHolding set, releasing the button keeps the grip, and the release only takes
		// effect once the flag is cleared.
		gameControl.instance.blockHolding = true;
		Input.mouseHeld = false;
		Game.Run(0.1f);
		Assert.True(hinge.enabled);
		gameControl.instance.blockHolding = false;
		Game.Run(0.1f);
		Assert.False(hinge.enabled);
		// After the release the hammer is almost still, with a squared speed under 1e-6.
		Assert.True(foot.hammer.rigidbody2D.velocity.sqrMagnitude < 1e-6);
	}

	[Fact]
	public void EnemiesPassingTheBottomOrTouchingTheFootCostAToe() {
		Game.Load();
		enemyScript e = Game.Spawn("enemy1");
		// Two below the bottom edge, one frame costs a toe. The sound and the red tint show a
		// frame later, and the enemy is destroyed.
		Game.Place(e, new Vector3(3, GameCamera.bottom.y - 2, 0));
		Engine.Step(1 / 60f);
		Assert.Equal(1, DamagedToes());
		Engine.Step(1 / 60f);
		Assert.Contains("[sound] krzyk bohatera", Game.printed.ToString());
		Assert.True(Game.Tint().r > 0);
		Assert.True(e == null);
		Game.Hit(Game.Spawn("enemy1"), footControl.instance.toes[0]);
		Assert.Equal(2, DamagedToes());
		// A touch 1.8 s after the previous one costs nothing, but one 0.3 s later does, so the
		// protection after a lost toe ends between those times.
		Game.Run(1.8f);
		Game.Hit(Game.Spawn("enemy1"), footControl.instance.toes[0]);
		Assert.Equal(2, DamagedToes());
		Game.Run(0.3f);
		Game.Hit(Game.Spawn("enemy1"), footControl.instance.toes[0]);
		Assert.Equal(3, DamagedToes());
		// After DeadNow, touches no longer cost toes.
		footControl.instance.DeadNow();
		Game.Run(2.1f);
		Game.Hit(Game.Spawn("enemy1"), footControl.instance.toes[0]);
		Assert.Equal(3, DamagedToes());
	}

	[Fact]
	public void DeathStartsTheOutroWhichCountsTheMetersDownAndAClickRestarts() {
		Game.Load();
		Game.Run(1.1f);
		// Dropping the hammer six below the bottom kills the foot and sets its gravityScale to 30.
		footControl.instance.hammer.position = new Vector3(0, GameCamera.bottom.y - 6, 0);
		Engine.Step(1 / 60f);
		Assert.True(footControl.instance.dead);
		Assert.Equal(30, footControl.instance.rigidbody2D.gravityScale);
		Game.Load();
		Game.Run(1.1f);
		// Five Damage calls start the outro between 1.9 and 2.1 s later, and the outro then counts
		// the meters from 12 down to 0.
		for (int i = 0; i < 5; i++)
			footControl.instance.Damage();
		gameControl.instance.meters = 12;
		Game.Run(1.9f);
		Assert.False(outroScript.instance.started);
		Game.Run(0.2f);
		Assert.True(outroScript.instance.started);
		Game.Run(5);
		string printed = Game.printed.ToString();
		Assert.True(printed.IndexOf("[gui] 12 metrów") < printed.IndexOf("[gui] 0 metrów"));
		Assert.Equal("hero dead", outroScript.instance.hero.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(outroScript.instance.dymek.renderer.enabled);
		Assert.Contains("[sound] krzyk bohatera", printed);
		Input.mouseHeld = true;
		Game.Run(0.1f);
		// Carriage returns are removed so the ending also matches Windows line breaks.
		Assert.EndsWith("[scene] restart\n[scene] gameplay\n", Game.printed.ToString().Replace("\r", ""));
	}
}
