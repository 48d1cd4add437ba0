// The host's part: Unity keeps the scenes `gameplay` and `restart` as assets, and its project settings
// name the layers; here both are built in code, wired as the scripts' fields expect.
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Used both as GameObject.layer and as indexes into LayerMask.names.
	/// </summary>
	public const int foot = 8, hammerTop = 9, hammerStick = 10, DZIECKO = 11;

	public static void Register() {
		LayerMask.names[foot] = "foot";
		LayerMask.names[hammerTop] = "hammerTop";
		LayerMask.names[hammerStick] = "hammerStick";
		LayerMask.names[DZIECKO] = "DZIECKO";
		// Boxes on the foot layer then never meet hammer boxes on the hammerTop or hammerStick
		// layers.
		Physics2D.IgnoreLayerCollision(foot, hammerTop);
		Physics2D.IgnoreLayerCollision(foot, hammerStick);
		// Must run before Engine.Load of either name, which looks its builder up by that name.
		Engine.Register("gameplay", Gameplay);
		Engine.Register("restart", () => Make("restart", null, 0, 0).AddComponent<restartscript>());
	}

	/// <summary>
	/// Parent is set first because the parent setter keeps the world position; the other order
	/// would leave the object at world (x, y). Only a width above 0 adds a SpriteRenderer.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y, float width = 0, float height = 0) {
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		if (width > 0)
			g.AddComponent<SpriteRenderer>().sprite = new Sprite(name, width, height);
		return g;
	}

	static GameObject Box(GameObject g, float width, float height, int layer = 0) {
		g.layer = layer;
		g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return g;
	}

	static Rigidbody2D Body(GameObject g, float gravityScale, float drag = 0) {
		var body = g.AddComponent<Rigidbody2D>();
		body.gravityScale = gravityScale;
		body.drag = drag;
		return body;
	}

	/// <summary>
	/// Events must be listed by rising time. A length above 0 loops the clip: the spawner's 16 s
	/// clip spawns again at 17, 19 s and on.
	/// </summary>
	static Animator Clip(GameObject g, float length, params (float, string, string)[] events) {
		var animator = g.AddComponent<Animator>();
		animator.events.AddRange(events);
		animator.length = length;
		return animator;
	}

	/// <summary>
	/// A root square with sprite and collider on layer 0; gravityScale 0 keeps it from falling by
	/// itself.
	/// </summary>
	static GameObject Enemy(string name, float size) {
		GameObject g = Box(Make(name, null, 0, 0, size, size), size, size);
		Body(g, 0);
		g.AddComponent<destroyOutsideTheScreen>();
		return g;
	}

	/// <summary>
	/// Engine.Load runs this with building set, so AddComponent sends no Awake; Awake follows once
	/// the whole scene and its fields are built.
	/// </summary>
	static void Gameplay() {
		var cameraObject = Make("camera", null, 0, 0);
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<GameCamera>();
		cameraObject.AddComponent<ShakeControl>();
		cameraObject.AddComponent<TintControl>();

		var spawner = Make("spawner", null, 0, 0);
		Clip(spawner, 16, (1, "Spawn", "enemy0"), (3, "Spawn", "enemy1"), (5, "Spawn", "enemy0,enemy1"), (8, "Spawn", "enemy1,enemy0"), (12, "Spawn", "enemy2"));
		var spawnerScript = spawner.AddComponent<spawnerScript>();

		// enemy0, enemy1, enemy2, dziecko, explosion and bird are templates: Engine.Prefab takes
		// each and its children out of the scene, so only their clones are awoken and updated.
		GameObject enemy0 = Enemy("enemy0", 1);
		enemy0.AddComponent<Animator>();
		enemy0.AddComponent<enemy0Script>().removableAddons = new[] { Make("czapka", enemy0.transform, 0, 0.6f, 0.8f, 0.3f).transform, Make("skrzydło", enemy0.transform, 0.6f, 0, 0.3f, 0.6f).transform };
		GameObject enemy1 = Enemy("enemy1", 1);
		enemy1.AddComponent<enemy1Script>().armor = Make("zbroja", enemy1.transform, 0, 0, 1.1f, 1.1f).transform;
		// A 0.6 box on the DZIECKO layer with gravityScale 1, so its clones fall.
		GameObject dziecko = Box(Make("dziecko", null, 0, 0, 0.6f, 0.6f), 0.6f, 0.6f, DZIECKO);
		Body(dziecko, 1);
		dziecko.AddComponent<destroyOutsideTheScreen>();
		GameObject enemy2 = Enemy("enemy2", 1.5f);
		var enemy2Script = enemy2.AddComponent<enemy2Script>();
		enemy2Script.dziecko = Engine.Prefab(dziecko);
		enemy2Script.hp = 3;
		spawnerScript.enemiesPrefabs = new[] { Engine.Prefab(enemy0), Engine.Prefab(enemy1), Engine.Prefab(enemy2) };
		GameObject explosion = Make("explosion", null, 0, 0, 1.5f, 1.5f);
		Clip(explosion, 0, (0.4f, "DestroyThisShit", null));
		explosion.AddComponent<destroyOnAnimEnd>();
		spawnerScript.explosionPrefab = Engine.Prefab(explosion);

		var background = Make("background", null, 0, 0);
		var backgroundScript = background.AddComponent<backgroundScript>();
		backgroundScript.background1 = Make("background1", background.transform, 0, 0, 14, 10).transform;
		// Ten above the first, so the two 14 by 10 tiles meet edge to edge.
		backgroundScript.background2 = Make("background2", background.transform, 0, 10, 14, 10).transform;
		Body(backgroundScript.background1.gameObject, 0).isKinematic = true;
		Body(backgroundScript.background2.gameObject, 0).isKinematic = true;

		var control = Make("gameControl", null, 0, 0);
		control.AddComponent<AudioSource>().clip = new AudioClip { name = "muzyka" };
		control.AddComponent<GameAudio>();
		var gameControl = control.AddComponent<gameControl>();
		gameControl.spawner = spawner.transform;
		gameControl.background = background.transform;

		var hammer = Make("hammer", null, 2, -1, 1.2f, 3.2f);
		Body(hammer, 0).angularDrag = 2;
		// The anchor (0, -1.3) is hammerBottom's local position; connectedBody is not set here,
		// and the hinge does nothing until it is.
		hammer.AddComponent<HingeJoint2D>().anchor = new Vector2(0, -1.3f);
		var footObject = Make("foot", null, 0, -3);
		// Without new force the stub divides velocity by 1 + 15 * dt a frame: 1.3 at dt = 0.02.
		Body(footObject, 0, 15).mass = 10;
		footObject.AddComponent<Animator>();
		var foot = footObject.AddComponent<footControl>();
		foot.footMain = Box(Make("footMain", footObject.transform, 0, 0, 3, 1.2f), 3, 1.2f, Scenes.foot).transform;
		foot.toes = new Transform[5];
		foot.damagedToesSprites = new Sprite[5];
		for (int i = 0; i < 5; i++) {
			// Toes sit 0.8 above footMain's centre at x = -1, -0.5, 0, 0.5 and 1;
			// damagedToesSprites[i] has toe i's size.
			foot.toes[i] = Box(Make("toe" + i, footObject.transform, -1 + 0.5f * i, 0.8f, 0.4f, 0.5f), 0.4f, 0.5f, Scenes.foot).transform;
			foot.damagedToesSprites[i] = new Sprite("toe" + i + " damaged", 0.4f, 0.5f);
		}
		foot.hammerConnecter = Make("hammerConnecter", footObject.transform, 0, 0.8f).transform;
		Body(foot.hammerConnecter.gameObject, 0).isKinematic = true;
		foot.hammer = hammer.transform;
		// With colliders but no body, these parts' contacts count as the hammer's, reach the
		// hammer too, and never occur among the parts.
		foot.hammerTop = Box(Make("hammerTop", hammer.transform, 0, 1.2f), 1.2f, 0.8f, hammerTop).transform;
		foot.hammerStick = Box(Make("hammerStick", hammer.transform, 0, 0), 0.3f, 1.6f, hammerStick).transform;
		foot.hammerBottom = Box(Make("hammerBottom", hammer.transform, 0, -1.3f), 0.4f, 0.6f, hammerStick).transform;

		var intro = Make("intro", null, 0, 0);
		Clip(intro, 0, (1, "Unblock", "canUseFoot"), (2.5f, "PlaySound", "gołąb"), (3, "SpawnTheBird", null));
		intro.AddComponent<destroyOutsideTheScreen>();
		var introScript = intro.AddComponent<introScript>();
		introScript.troneRoom = Make("troneRoom", intro.transform, 0, 2, 6, 4).transform;
		introScript.heroComes = Make("heroComes", intro.transform, -2, -1, 1, 2).transform;
		introScript.platform = Make("platform", intro.transform, 2, -2.8f, 2, 0.4f).transform;
		introScript.platformOver = Make("platformOver", intro.transform, 2, -2.6f, 2, 0.4f).transform;
		GameObject bird = Enemy("bird", 1);
		bird.AddComponent<birdScript>().canDealDamage = false;
		introScript.theBird = Engine.Prefab(bird);

		var outro = Make("outro", null, 0, 0);
		var outroScript = outro.AddComponent<outroScript>();
		outroScript.hero = Make("hero", outro.transform, 0, 0, 1, 2).transform;
		outroScript.heroDeadSprite = new Sprite("hero dead", 2, 1);
		outroScript.dymek = Make("dymek", outro.transform, 1.5f, 1.5f, 3, 1.5f).transform;
		// Works only because Make gave dymek a width above 0, hence a renderer.
		outroScript.dymek.renderer.enabled = false;
	}
}
