// Does the host's part that Unity's scenes and player would: registers the scenes Menu, Game and
// GameOver, builds their objects and prefabs from the scripts in src/, runs the frames that each line
// of standard input asks for and prints the screen as text.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the three scenes by hand and turns each line of text into input and frames. Menu, Game
/// and GameOver are registered as builders that Engine.Load runs; Do and Print are the only
/// per-command entry points.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Set by Start before any scene is built, because Game reads it while building to choose the
	/// AltPanel controls or the ammo spawner with its fire zone.
	/// </summary>
	static bool alt;

	/// <summary>
	/// Each line of standard input gets one Do and then one printed screen; the loop ends when
	/// ReadLine gives null at the end of input.
	/// </summary>
	public static void Main (string[] args) {
		Start(args.Contains("alt"));
		for (string line; (line = Console.ReadLine()) != null; ) {
			Do(line);
			Print();
		}
	}

	/// <summary>
	/// Registering again on each call overwrites the dictionary entries, so the tests can call
	/// Start once per test; Load("Menu") builds the menu at once.
	/// </summary>
	public static void Start (bool altControls) {
		alt = altControls;
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Game"] = Game;
		Engine.scenes["GameOver"] = GameOver;
		Engine.Load("Menu");
	}

	// KEY[, KEY...], wait S, click NAME, drag X Y, or an empty line
	public static void Do (string line) {
		// Keys last for one command only: held is emptied first, so keys are not carried into the
		// frames of a following line, and a key repeated on the next line stays held, so
		// GetKeyDown does not see it as new.
		string[] word = line.Split(' ');
		Input.held.Clear();
		// The mouse counts as held only on drag lines, so the first of two drag lines starts a
		// drag and the second continues it.
		Input.mouseHeld = word[0] == "drag";
		if (word[0] == "wait") {
			// The frame count is the seconds over the frame length, rounded: wait 2.5 at 0.02 s
			// gives 125 frames, all with no key held. The return skips the extra frame other
			// commands run.
			for (int i = (int)Math.Round(float.Parse(word[1]) / Time.deltaTime); i > 0; i--)
				Engine.Frame();
			return;
		}
		// Find sees only active objects; an unknown name sends nothing, but the frame still runs.
		if (word[0] == "click")
			GameObject.Find(word[1])?.SendMessage("OnClick");
		else if (word[0] == "drag")
			Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
		else if (line != "")
			Input.held.UnionWith(line.Split(',').Select(k => k.Trim()));
		Engine.Frame();
	}

	static void Print () {
		Console.WriteLine("[" + Engine.scene + "]");
		// Inactive objects, such as prefabs, are left out, and so is any object whose components
		// all show an empty string.
		foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy)) {
			string shows = string.Join("; ", g.components.Select(c => c.ToString()).Where(s => s != ""));
			if (shows != "")
				Console.WriteLine($"{g.name} ({g.transform.position.x:0.##}, {g.transform.position.y:0.##}) {shows}");
		}
	}

	static void Menu () {
		// The MainCamera tag is what Camera.main looks for, and drags need it to map mouse pixels
		// to world space.
		Make<Camera>("MainCamera", 0, 0).tag = "MainCamera";
		// AddComponent returns the button script, so GetComponent<UILabel> is needed to reach the
		// label made by Make.
		Make<UILabel>("Play", 0, 0).AddComponent<PlayGameButton>().GetComponent<UILabel>().text = "Play";
		GameObject audio = Make<AudioSource>("Audio", 300, -250);
		audio.GetComponent<AudioSource>().volume = 0.3f;
		// Volume 0.3 is the level the mute button has to restore, as MusicButtonMutesAndUnmutes
		// expects.
		audio.GetComponent<AudioSource>().Play();
		audio.AddComponent<UIButton>().normalSprite = "AudioOn";
		audio.AddComponent<AudioControlButton>();
		GameObject embers = Make<ParticleSystem>("Embers", 0, -5);
		embers.AddComponent<Renderer>();
		embers.AddComponent<EmbersLayerScript>();
		Make<GeneralStats>("Stats", 0, 0);
	}

	static void Game () {
		Make<Camera>("MainCamera", 0, 0).tag = "MainCamera";
		GameObject score = Make<UILabel>("ScoreLabel", 300, 280);
		score.AddComponent<BasicScore>();
		score.GetComponent<UILabel>().text = "0";
		GameObject life = Make<UIProgressBar>("LifeBar", -300, 280);
		life.AddComponent<LifeScript>().scoreLabel = score;
		Make<AudioSource>("SoundPlayer", 0, 0);
		Make<AudioSource>("SoundPlayer2", 0, 0);
		// Prefabs are inactive, so they get no messages and are not printed; scripts place clones
		// of them with Instantiate, which activates the clone.
		GameObject impact = Prefab<DamageImpactScript>("DamageImpact");
		impact.AddComponent<SpriteRenderer>().sprite = Art("Impact");

		GameObject shell = Prefab<SpriteRenderer>("Shell");
		BulletScript bullet = shell.AddComponent<BulletScript>();
		bullet.he = Art("HE");
		bullet.ap = Art("AP");
		bullet.emp = Art("EMP");
		bullet.nuke = Art("Nuke");
		bullet.damageImpact = impact;
		shell.AddComponent<Rigidbody2D>();
		shell.AddComponent<Collider>().size = new Vector2(0.2f, 0.5f);

		GameObject gun = Make<SpriteRenderer>("Gun", 0, -4.5f);
		gun.GetComponent<SpriteRenderer>().sprite = Art("Gun");
		GunMove move = gun.AddComponent<GunMove>();
		move.moveSpeed = 50f;
		move.engineSound = gun.AddComponent<AudioSource>();
		gun.AddComponent<GunDrag>();
		gun.AddComponent<Collider>();
		// Children are placed relative to their parent: the barrel at local (0, 0.5) sits at world
		// (0, -4) under the gun at (0, -4.5), and its smoke at (0, -3.5).
		GameObject barrel = Make<Animation>("Barrel", 0, 0.5f, gun);
		ShootScript shoot = barrel.AddComponent<ShootScript>();
		shoot.ammoShell = shell;
		shoot.smokeBurst = Make<ParticleSystem>("SmokeBurst", 0, 0.5f, barrel);
		shoot.smokeFire = Make<ParticleSystem>("SmokeFire", 0, 0.5f, barrel);
		// The indexes place the cooldown sprites at x -300, -200, -100 and 0, in the order HE, AP,
		// EMP, Nuke, the same order as the fields set below.
		GameObject[] cooldowns = new[] { "HE", "AP", "EMP", "Nuke" }.Select((k, i) => Make<UISprite>(k + "Cooldown", -300 + 100 * i, -280)).ToArray();
		foreach (GameObject c in cooldowns)
			c.GetComponent<UISprite>().fillAmount = 0;
		shoot.heCooldown = cooldowns[0];
		shoot.apCooldown = cooldowns[1];
		shoot.empCooldown = cooldowns[2];
		shoot.nukeCooldown = cooldowns[3];
		// A chained assignment: HE, AP and EMP wait 1 s, and the nuke waits 3 s.
		shoot.heCooldownTime = shoot.apCooldownTime = shoot.empCooldownTime = 1f;
		shoot.nukeCooldownTime = 3f;

		GameObject special = Make<UIProgressBar>("SpecialBar", 0, 280);
		special.GetComponent<UIProgressBar>().value = 0;
		SpecialScript specials = special.AddComponent<SpecialScript>();
		specials.lifeBar = life;
		specials.barrel = barrel;
		// Each of the three specials starts at x 500 and slides forward to 350.
		specials.railSpecial = Slide("NukeSpecial", 350, 100, 500, 100);
		specials.nukeSpecial = Slide("OrbitalSpecial", 350, 0, 500, 0);
		specials.heal20Special = Slide("HealSpecial", 350, -100, 500, -100);
		specials.gunsound = special.AddComponent<AudioSource>();
		GameObject orbital = specials.orbitalNuke = Prefab<NukeScript>("OrbitalNuke");
		// Children of an inactive prefab count as inactive through the hierarchy, so the shell and
		// the square stay hidden until the nuke is cloned.
		orbital.GetComponent<NukeScript>().nukeShell = Make<Animation>("NukeShell", 0, 5, orbital);
		orbital.GetComponent<NukeScript>().whiteSquare = Make<Animation>("WhiteSquare", 0, 0, orbital);

		// Kinds of enemy by score tier; the last indicator is stripped first
		EnemySpawnScript spawner = Make<EnemySpawnScript>("EnemySpawner", 0, 6).GetComponent<EnemySpawnScript>();
		spawner.scoreLabel = score;
		// Index n becomes the prefab "Enemy" + n, which tests read back from the clone's name.
		spawner.enemyList = new[] { "Hull", "Armor", "Shield", "Hull Armor", "Armor Shield", "Shield Hull",
			"Hull Armor Shield", "Armor Shield Hull", "Shield Hull Armor" }.Select((kinds, n) => {
			GameObject enemy = Prefab<SpriteRenderer>("Enemy" + n);
			enemy.tag = "Enemy";
			enemy.GetComponent<SpriteRenderer>().sprite = Art("Enemy");
			EnemyScript script = enemy.AddComponent<EnemyScript>();
			// The indicators sit at local x -0.4, 0 and 0.4 in the order the kinds are listed.
			script.enemyLifeIndicators = kinds.Split(' ').Select((kind, i) => Make<SpriteRenderer>(kind, 0.4f * i - 0.4f, 0.6f, enemy)).ToArray();
			foreach (GameObject indicator in script.enemyLifeIndicators) {
				// Each indicator is tagged with its kind's name, e.g. "Hull".
				indicator.tag = indicator.name;
				indicator.GetComponent<SpriteRenderer>().sprite = Art(indicator.name);
			}
			// One indicator gives life 0 and three give 2; "Hull Armor" gives 1.
			script.enemyLife = script.enemyLifeIndicators.Length - 1;
			script.damageImpact = impact;
			script.fireEffect = Make<ParticleSystem>("FireEffect", 0, -0.5f, enemy);
			script.shootSound = enemy.AddComponent<AudioSource>();
			// With Body.AddForce, mass 0.2 makes each force add force × 0.1 to the velocity.
			enemy.AddComponent<Rigidbody2D>().mass = 0.2f;
			enemy.AddComponent<Collider>();
			return enemy;
		}).ToArray();

		if (alt) {
			// Built at x -1000, off the left of the screen; AltButtonControls moves it in, to
			// (-365, 350) after one "w".
			GameObject panel = Make<UISprite>("AltPanel", -1000, 350);
			panel.AddComponent<AltButtonControls>();
			AltShootScript altShoot = panel.AddComponent<AltShootScript>();
			altShoot.ammoMarker = Make<UISprite>("AmmoMarker", -360, 40, panel);
			altShoot.barrel = barrel;
			altShoot.gunSound = panel.AddComponent<AudioSource>();
			altShoot.switchSound = panel.AddComponent<AudioSource>();
		}
		else {
			// The ammo buttons come in where the fire zone is
			Make<AmmoSpawnScript>("AmmoSpawner", -350, 350).GetComponent<AmmoSpawnScript>().ammoButtons = new[] { "HE", "AP", "EMP" }.Select(kind => {
				GameObject button = Prefab<SpriteRenderer>(kind + "Button");
				button.tag = "AmmoButton";
				button.GetComponent<SpriteRenderer>().sprite = Art(kind);
				Rigidbody body = button.AddComponent<Rigidbody>();
				// FreezePositionX keeps the buttons at the spawner's x, so they move only up and
				// down; mass 0.01 doubles each force they get.
				body.constraints = RigidbodyConstraints.FreezePositionX;
				body.mass = 0.01f;
				button.AddComponent<Collider>().size = new Vector2(50, 50);
				return button;
			}).ToArray();
			AmmoFireHandler fire = Make<AmmoFireHandler>("FireZone", -350, 350).GetComponent<AmmoFireHandler>();
			fire.barrel = barrel;
			fire.specialBar = special;
			// A trigger collider: overlapping buttons get OnTriggerStay on every physics step
			// rather than a single collision message.
			Collider zone = fire.gameObject.AddComponent<Collider>();
			zone.size = new Vector2(100, 100);
			zone.isTrigger = true;
		}

		TutorialScript tutorial = Make<TutorialScript>("Tutorial", 0, 0).GetComponent<TutorialScript>();
		// The guides start at their back positions, so the left, right and shoot guides are on
		// screen and leave by sliding forward, while the ammo guide starts at x -1000 and comes in
		// to -200.
		tutorial.GuideLeft = Slide("GuideLeft", -1000, 0, -200, 0);
		tutorial.GuideRight = Slide("GuideRight", 1000, 0, 200, 0);
		tutorial.GuideShoot = Slide("GuideShoot", 0, -1000, 0, -100);
		tutorial.GuideAmmo = Slide("GuideAmmo", -200, 200, -1000, 200);

		GameObject fog = Make<SpriteRenderer>("Fog", -12, 2);
		fog.GetComponent<SpriteRenderer>().sprite = Art("Fog");
		FogMovementScript drift = fog.AddComponent<FogMovementScript>();
		drift.exitPositon = 12;
		drift.enterPosition = -12;
		drift.yPosition = 2;
		// Engine.Physics moves the fog by 1 unit a second; FogMovementScript is given x 12 as the
		// exit and -12 as the entry.
		fog.AddComponent<Rigidbody2D>().velocity = new Vector2(1, 0);

		GameObject sparks = Make<ParticleSystem>("Sparks", 0, 0);
		sparks.AddComponent<Renderer>();
		sparks.AddComponent<ParticleSortLayerScript>();

		// The corners are the world points (-6, 5) and (-2, 2);
		// ViewportCameraFitsBetweenItsCorners checks the camera rect and size UIViewport works out
		// from them.
		UIViewport viewport = Make<Camera>("ViewportCamera", 0, 0).AddComponent<UIViewport>();
		viewport.topLeft = Make<Transform>("ViewTopLeft", -6, 5).transform;
		viewport.bottomRight = Make<Transform>("ViewBottomRight", -2, 2).transform;
	}

	static void GameOver () {
		Make<Camera>("MainCamera", 0, 0).tag = "MainCamera";
		Make<UILabel>("ScoreText", 0, 100).AddComponent<RetrieveScore>();
		Make<UILabel>("PlayAgain", 0, -100).AddComponent<PlayAgainButton>().GetComponent<UILabel>().text = "Play again";
	}

	// An object with a component T
	static GameObject Make<T> (string name, float x, float y, GameObject parent = null) where T : Component, new() {
		var g = new GameObject(name);
		if (g.GetComponent<T>() == null)
			g.AddComponent<T>();
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector2(x, y);
		return g;
	}

	// A prefab: made in the scene and deactivated
	static GameObject Prefab<T> (string name) where T : Component, new() {
		GameObject g = Make<T>(name, 0, 0);
		g.SetActive(false);
		return g;
	}

	// A widget that SpecialsTweening slides between its back position, where it starts, and its forward one
	static GameObject Slide (string name, float xForward, float yForward, float xBack, float yBack) {
		// The widget is made at its back position, so a slide forward is the first move it can
		// make.
		GameObject g = Make<UISprite>(name, xBack, yBack);
		SpecialsTweening tween = g.AddComponent<SpecialsTweening>();
		tween.xPosF = xForward;
		tween.yPosF = yForward;
		tween.xPosB = xBack;
		tween.yPosB = yBack;
		return g;
	}

	static Sprite Art (string name) {
		// Sprites carry only a name, which is what Print and the tests read.
		return new Sprite { name = name };
	}
}
