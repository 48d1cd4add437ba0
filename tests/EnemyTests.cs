/*
 * Checks enemy behaviour in the `gameplay` scene through the Game helper. Each test starts from a
 * fresh Game.Load, creates enemies with the first spawner, and moves them with Game.Place or
 * Game.Hit. It then advances frames and checks positions, hp, explosion objects and the sound
 * lines collected in Game.printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests {
	// an enemy0 that falls straight down: without its wave
	static enemyScript Still() {
		var e = (enemy0Script) Game.Spawn("enemy0");
		e.width = 0;
		return e;
	}

	[Fact]
	public void SpawnPutsEnemiesAboveTheTopAndExplosionsEndWithTheirAnimation() {
		Game.Load();
		// Spawn takes a comma-separated list and creates one enemy per name, in the order given,
		// named with Unity's "(Clone)" suffix.
		Engine.All<spawnerScript>()[0].Spawn("enemy0,enemy1");
		enemyScript[] enemies = Engine.All<enemyScript>();
		Assert.Equal(new[] { "enemy0(Clone)", "enemy1(Clone)" }, enemies.Select(e => e.name));
		foreach (enemyScript e in enemies) {
			Assert.Equal(GameCamera.top.y + 1, e.transform.position.y, 3);
			Assert.InRange(e.transform.position.x, GameCamera.left.x, GameCamera.right.x);
		}
		// Thirty frames later enemy1's x is unchanged, so it moves only vertically.
		float x = enemies[1].transform.position.x;
		Game.Run(0.5f);
		Assert.Equal(x, enemies[1].transform.position.x);
		// Explode leaves exactly one destroyOnAnimEnd object at the given point, and it is gone
		// after half a second.
		spawnerScript.Explode(new Vector2(1, 2));
		Assert.Equal("(1.00, 2.00)", Engine.All<destroyOnAnimEnd>().Single().transform.position.ToString());
		Game.Run(0.5f);
		Assert.Empty(Engine.All<destroyOnAnimEnd>());
	}

	[Fact]
	public void HammerHitsBounceAndHurtEnemies() {
		Game.Load();
		// A hammerTop hit with the hammer moving brings enemy0 to hp 0 and creates an explosion,
		// while the hammerStick hit further down leaves no explosion and plays Blow1 instead.
		footControl.instance.hammer.rigidbody2D.velocity = new Vector2(3, 0);
		enemyScript e = Game.Hit(Still(), footControl.instance.hammerTop);
		Assert.Equal(0, e.hp);
		Assert.Single(Engine.All<destroyOnAnimEnd>());
		Rigidbody2D hammer = footControl.instance.hammer.rigidbody2D;
		float enemyBounced = e.rigidbody2D.velocity.x, hammerBounced = hammer.velocity.x;
		Game.Run(0.05f);
		// Over three frames the enemy keeps speeding up to the right while the hammer slows, and
		// the hit also shakes the camera.
		Assert.True(enemyBounced > 0 && e.rigidbody2D.velocity.x > enemyBounced);
		Assert.True(hammer.velocity.x < hammerBounced);
		Assert.NotEqual(0, ((Vector2) Camera.main.transform.localPosition).sqrMagnitude);
		Assert.Contains("[sound] Fire8", Game.printed.ToString());
		// Still would otherwise fall, so an unchanged printed position after 30 frames shows the
		// hit enemy no longer moves on its own.
		e.rigidbody2D.velocity = new Vector2(0, 0);
		Vector3 at = e.transform.position;
		Game.Run(0.5f);
		Assert.Equal(at.ToString(), e.transform.position.ToString());
		// Reloading clears the scene and printed, so the checks below see only the stick hit.
		Game.Load();
		Game.Hit(Still(), footControl.instance.hammerStick);
		Engine.Step(1 / 60f);
		Assert.Contains("[sound] Blow1", Game.printed.ToString());
		Assert.Empty(Engine.All<destroyOnAnimEnd>());
	}

	[Fact]
	public void Enemy1ArmorTakesTheFirstStrongHit() {
		Game.Load();
		// Tracing hp: the stick hit leaves 2, the first top hit leaves 1 and knocks the armor
		// loose as its own rigidbody, and the next top hit produces both sounds after one more
		// frame.
		var e = (enemy1Script) Game.Hit(Game.Spawn("enemy1"), footControl.instance.hammerStick);
		Assert.Equal(2, e.hp);
		Game.Hit(e, footControl.instance.hammerTop);
		Assert.Equal(1, e.hp);
		Assert.Null(e.armor.parent);
		Assert.NotNull(e.armor.rigidbody2D);
		Game.Hit(e, footControl.instance.hammerTop);
		Engine.Step(1 / 60f);
		Assert.Contains("[sound] Sword1", Game.printed.ToString());
		Assert.Contains("[sound] zgon pingwina", Game.printed.ToString());
	}

	[Fact]
	public void Enemy0WavesWithinTheScreenAndLosesItsAddonsToAStrongHit() {
		Game.Load();
		enemyScript e = Game.Spawn("enemy0");
		Game.Place(e, new Vector3(GameCamera.left.x, GameCamera.top.y, 0));
		// These start values are replaced by the first sample.
		float left = 100, right = -100;
		// 250 frames is about 4.2 seconds of waving from the top-left corner; the x range must
		// stay on screen and span at least a third of its width.
		for (int i = 0; i < 250; i++) {
			Engine.Step(1 / 60f);
			left = Mathf.Min(left, e.transform.position.x);
			right = Mathf.Max(right, e.transform.position.x);
		}
		Assert.InRange(left, GameCamera.left.x, GameCamera.right.x);
		Assert.InRange(right - left, GameCamera.width / 3, GameCamera.width);
		// A strong hit stops enemy0's Animator and detaches every removable addon, each gaining
		// its own Rigidbody2D.
		var hit = (enemy0Script) Game.Hit(Game.Spawn("enemy0"), footControl.instance.hammerTop);
		Assert.False(hit.GetComponent<Animator>().enabled);
		Assert.All(hit.removableAddons, a => Assert.True(a.parent == null && a.rigidbody2D != null));
	}

	[Fact]
	public void Enemy2StaysNearTheTopThrowsChildrenAtTheFootAndIsHurtByThem() {
		Game.Load();
		enemyScript e = Game.Spawn("enemy2");
		Game.Mouse(4, -2);
		// The mouse and the foot are both put at x = 4, so the thrown child aims there.
		footControl.instance.transform.position = new Vector3(4, -2.8f, 0);
		Game.Run(1.05f);
		Rigidbody2D child = Engine.All<Rigidbody2D>().Single(b => b.gameObject.layer == Scenes.DZIECKO);
		// The child's x velocity is its distance to the foot over 20; for example, a child at x =
		// 0 moves at 0.2 per second.
		Assert.Equal((4 - child.transform.position.x) / 20, child.velocity.x, 2);
		Game.Run(3);
		Assert.InRange(e.transform.position.y, GameCamera.top.y - 4.1f, GameCamera.top.y - 4);
		// A later child on the same layer must be a different body, and hitting the enemy with it
		// leaves hp 2.
		Rigidbody2D last = Engine.All<Rigidbody2D>().Last(b => b.gameObject.layer == Scenes.DZIECKO);
		Assert.NotSame(child, last);
		Game.Hit(e, last.transform);
		Assert.Equal(2, e.hp);
	}

	[Fact]
	public void ObjectsFarOutsideTheScreenAreDestroyed() {
		Game.Load();
		enemyScript far = Game.Spawn("enemy1"), near = Game.Spawn("enemy1");
		// 11 units past the right edge is removed within one frame, 9 units is kept. Destroyed
		// Unity objects compare equal to null with ==, which is why the check is not Assert.Null.
		Game.Place(far, new Vector3(GameCamera.right.x + 11, 0, 0));
		Game.Place(near, new Vector3(GameCamera.right.x + 9, 0, 0));
		Engine.Step(1 / 60f);
		Assert.True(far == null);
		Assert.False(near == null);
	}
}
