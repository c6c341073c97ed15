/*
 * Checks the example's scenes end to end by driving Scenes.Start and Scenes.Do as the program does
 * and then reading objects back from the engine by name. All of the engine state (objects, Input,
 * Time, PlayerPrefs) is static and shared, so tests run one at a time and Load resets what they
 * depend on before it builds a scene. Most expected numbers follow from the 0.02 s frame, which is
 * also the physics step, so one command line usually means one physics step. Enemy places a clone
 * of a spawner prefab at a chosen x without waiting for the spawner.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scenes as the program does and plays them by its commands
public class JobTests {
	// Builds a scene before its first frame; the tutorial is done unless a test says otherwise
	static void Load (string scene, bool alt = false, string doneTutorial = "true") {
		// The default "true" keeps the guides hidden; an empty string brings them in, as the
		// tutorial tests use it.
		PlayerPrefs.SetString("DoneTutorial", doneTutorial);
		Time.deltaTime = 0.02f;
		// Without this, a key held in the last frame of an earlier test would count as already
		// held, and its first press here would not be a GetKeyDown.
		Input.last.Clear();
		Scenes.Start(alt);
		// Start has already built the menu; this Load clears it, keeping only objects marked with
		// DontDestroyOnLoad, and builds the requested scene.
		Engine.Load(scene);
	}

	static void Play (params string[] lines) {
		foreach (string line in lines)
			Scenes.Do(line);
	}

	/// <summary>
	/// Find sees only active objects, so a hidden or missing name throws a NullReferenceException
	/// here instead of returning null.
	/// </summary>
	static T Get<T> (string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static Vector3 At (string name) => GameObject.Find(name).transform.localPosition;
	static float Bar (string name) => Get<UIProgressBar>(name).value;
	static GameObject[] Enemies () => GameObject.FindGameObjectsWithTag("Enemy");
	/// <summary>
	/// Reads the whole object list, inactive objects included, so any shell clone still in the
	/// scene is counted, named by its sprite.
	/// </summary>
	static string[] Shells () => Engine.objects.Where(g => g.name == "Shell(Clone)").Select(g => g.GetComponent<SpriteRenderer>().sprite.name).ToArray();

	static EnemyScript Enemy (int kind, float x) {
		GameObject prefab = Get<EnemySpawnScript>("EnemySpawner").enemyList[kind];
		return ((GameObject)Object.Instantiate(prefab, new Vector2(x, 0), Quaternion.identity)).GetComponent<EnemyScript>();
	}

	[Fact]
	public void PlayLoadsTheGame () {
		Load("Menu");
		Play("click Play");
		Assert.Equal("Game", Engine.scene);
	}

	[Fact]
	public void MusicButtonMutesAndUnmutes () {
		Load("Menu");
		Play("click Audio");
		Assert.Equal((0f, "AudioOff"), (Get<AudioSource>("Audio").volume, Get<UIButton>("Audio").normalSprite));
		Play("click Audio");
		Assert.Equal((0.3f, "AudioOn"), (Get<AudioSource>("Audio").volume, Get<UIButton>("Audio").normalSprite));
	}

	[Fact]
	public void ParticlesDrawOnTheirSortingLayers () {
		Load("Menu");
		Play("");
		Assert.Equal(("MenuBackground", 4), (Get<Renderer>("Embers").sortingLayerName, Get<Renderer>("Embers").sortingOrder));
		Load("Game");
		Play("");
		Assert.Equal(("foreground", 5), (Get<Renderer>("Sparks").sortingLayerName, Get<Renderer>("Sparks").sortingOrder));
	}

	[Fact]
	public void GunMovesWithinItsRangeAndPitchesUpWhileMoving () {
		Load("Game");
		Play("d");
		// One frame of "d" moves the gun 50 × 0.02 = 1 unit.
		Assert.Equal((1f, 1.5f), (At("Gun").x, Get<AudioSource>("Gun").pitch));
		Play("");
		Assert.Equal(1f, Get<AudioSource>("Gun").pitch);
		// Nine one-unit moves to the left would reach -9, but the gun stops at -6.
		Play("left", "left", "left", "left", "left", "left", "left", "a", "a", "");
		Assert.Equal(-6f, At("Gun").x);
	}

	[Fact]
	public void GunFollowsTheDraggedMouse () {
		Load("Game");
		Play("drag 400 30", "drag 520 30");
		// The mouse moves 120 px right of the screen centre, and a pixel is 5 × 2 / 600 world
		// units, so the gun ends at x 2.
		Assert.Equal(2f, At("Gun").x, 3);
	}

	[Fact]
	public void AmmoButtonsSpawnUpToMaxFireByNameAndGoForScrap () {
		Load("Game");
		// With no enemies, nothing can meet the shells or change the bar.
		Get<EnemySpawnScript>("EnemySpawner").allowedEnemies = 0;
		Play("wait 2.5");
		string[] kinds = GameObject.FindGameObjectsWithTag("AmmoButton").Select(b => b.name.Replace("Button(Clone)", "")).Distinct().ToArray();
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("AmmoButton").Length);
		Play("space");
		Assert.Empty(GameObject.FindGameObjectsWithTag("AmmoButton"));
		Assert.Equal(kinds.OrderBy(k => k), Shells().OrderBy(k => k));
		Play("wait 10");
		Assert.Equal(8, GameObject.FindGameObjectsWithTag("AmmoButton").Length);
		Play("down");
		// All 8 buttons are scrapped at 0.02 each: 0.16.
		Assert.Equal(0.16f, Bar("SpecialBar"), 3);
		Play("wait 1");
		Assert.Empty(GameObject.FindGameObjectsWithTag("AmmoButton"));
		// frames shorter or longer than the physics step: a press still acts once
		Play("wait 2.5");
		// At 0.01 s a frame, physics steps only every other frame, yet the pressed buttons still
		// fire.
		Time.deltaTime = 0.01f;
		Play("space", "");
		Assert.Empty(GameObject.FindGameObjectsWithTag("AmmoButton"));
		Time.deltaTime = 0.02f;
		Play("wait 2.5");
		int scrapped = GameObject.FindGameObjectsWithTag("AmmoButton").Length;
		// At 0.04 s, two physics steps run in one frame; the bar must still rise by 0.02 per
		// button, not twice that.
		Time.deltaTime = 0.04f;
		Play("down");
		Assert.Equal(0.16f + scrapped * 0.02f, Bar("SpecialBar"), 3);
	}

	[Fact]
	public void AltControlsPickTheKindAndFireOncePerGlobalCooldown () {
		Load("Game", alt: true);
		Play("w");
		Assert.Equal((new Vector3(-365, 350, 0), -33f), (At("AltPanel"), At("AmmoMarker").y));
		Play("space", "e", "space");
		Assert.Equal(new[] { "AP" }, Shells());
		// Five frames apart: the second press is allowed, since the kind has changed and a tenth
		// of a second has passed.
		Play("wait 0.1", "space");
		Assert.Equal(new[] { "AP", "EMP" }, Shells());
	}

	[Fact]
	public void ShotWaitsOutItsCooldownWhileItsSpriteDrains () {
		Load("Game", alt: true);
		Get<EnemySpawnScript>("EnemySpawner").allowedEnemies = 0;
		Play("space", "wait 0.5");
		// Halfway through HE's 1 s cooldown.
		Assert.Equal(0.5f, Get<UISprite>("HECooldown").fillAmount, 3);
		Play("space");
		Assert.Equal(new[] { "HE" }, Shells());
		Play("wait 0.5", "space");
		Assert.Equal(new[] { "HE", "HE" }, Shells());
		Assert.Equal(1f, Get<UISprite>("HECooldown").fillAmount);
	}

	[Fact]
	public void MatchingShellKillsTheEnemyForPointsAndScrap () {
		Load("Game", alt: true);
		Enemy(0, 0);
		Play("space", "wait 0.6");
		// A kill is worth 10 points and 0.02 on the bar and plays SoundPlayer2 once.
		Assert.Equal(("10", 0.02f, 1), (Get<UILabel>("ScoreLabel").text, Bar("SpecialBar"), Get<AudioSource>("SoundPlayer2").plays));
		Assert.Contains(Engine.objects, g => g.name == "DamageImpact(Clone)" && g.activeSelf);
	}

	[Fact]
	public void EnemyComesDownStopsAndFiresAtTheLifeBar () {
		Load("Game");
		Play("");
		GameObject enemy = Enemies().Single();
		Play("wait 3.1");
		float y = enemy.transform.position.y;
		// The enemy comes down from the spawner's y of 6 and has stopped near the middle of the
		// screen.
		Assert.InRange(y, -0.05f, 1f);
		Assert.Equal(0.99f, Bar("LifeBar"), 3);
		Play("wait 0.5");
		Assert.Equal(y, enemy.transform.position.y);
	}

	[Fact]
	public void SpecialsSlideInAndSpendTheirScrap () {
		Load("Game");
		Play("");
		Enemy(8, 2);
		for (int i = 0; i < 50; i++)
			Get<SpecialScript>("SpecialBar").RecieveScrap();
		Play("wait 0.5");
		Assert.Equal((350f, 350f, 350f), (At("NukeSpecial").x, At("OrbitalSpecial").x, At("HealSpecial").x));
		Play("1");
		Assert.Equal(new[] { "Nuke" }, Shells());
		Assert.Equal(0.75f, Bar("SpecialBar"));
		Play("2", "wait 2.1");
		Assert.Equal(0.25f, Bar("SpecialBar"));
		Assert.Empty(Enemies());
	}

	[Fact]
	public void GameOverShowsTheScoreAndPlayAgainStartsWithoutTutorial () {
		Load("Game", doneTutorial: "");
		Play("");
		Get<BasicScore>("ScoreLabel").AddScore(40);
		Get<LifeScript>("LifeBar").TakeDamage(100);
		Play("", "");
		Assert.Equal("Your score was: 40", Get<UILabel>("ScoreText").text);
		Play("click PlayAgain", "");
		Assert.Equal("Game", Engine.scene);
		Assert.Null(GameObject.Find("GuideLeft"));
	}

	[Fact]
	public void TutorialGuidesLeaveThenTheAmmoGuideShowsForAWhile () {
		Load("Game", doneTutorial: "");
		Play("a", "", "right", "", "space", "", "wait 0.5");
		Assert.Equal((-1000f, 1000f, -1000f, 0f), (At("GuideLeft").x, At("GuideRight").x, At("GuideShoot").y, Get<UISprite>("GuideShoot").alpha));
		Assert.Equal(-200f, At("GuideAmmo").x);
		Play("wait 6.1");
		Assert.Equal(-1000f, At("GuideAmmo").x);
	}

	[Fact]
	public void DoneTutorialKeepsItsGuidesHidden () {
		Load("Game");
		Play("a", "", "d", "", "space", "wait 0.5");
		Assert.Null(GameObject.Find("GuideShoot"));
		Assert.Equal(-1000f, At("GuideAmmo").x);
	}

	[Fact]
	public void FogDriftsAndWrapsRound () {
		Load("Game");
		Play("wait 1");
		Assert.Equal(-11f, At("Fog").x, 3);
		GameObject.Find("Fog").transform.position = new Vector2(12.5f, 0);
		Play("");
		Assert.Equal((-11.98f, 2f), ((float)System.Math.Round(At("Fog").x, 3), At("Fog").y));
	}

	[Fact]
	public void ViewportCameraFitsBetweenItsCorners () {
		Load("Game");
		Play("");
		Camera camera = Get<Camera>("ViewportCamera");
		float[] fit = { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height, camera.orthographicSize };
		Assert.Equal(new[] { 0.05f, 0.7f, 0.3f, 0.3f, 0.3f }, fit.Select(v => (float)System.Math.Round(v, 3)));
	}

	[Fact]
	public void StatsOutliveSceneLoads () {
		Load("Menu");
		Play("");
		GameObject stats = Engine.objects.Last(g => g.name == "Stats");
		Play("click Play", "");
		Assert.Equal("Game", Engine.scene);
		Assert.True(Engine.objects.Contains(stats) && stats.activeInHierarchy);
	}

	[Fact]
	public void ShellStripsOnlyAMatchingIndicatorAndANukeKillsWhateverIsLeft () {
		Load("Game");
		Play("");
		EnemyScript enemy = Enemy(3, 0), tough = Enemy(8, 2);
		Play("");
		enemy.EnemyReceiveDamage("Hull");
		Assert.Equal(1, enemy.enemyLife);
		enemy.EnemyReceiveDamage("Armor");
		Assert.Equal((0, false), (enemy.enemyLife, enemy.enemyLifeIndicators[1].activeSelf));
		enemy.EnemyReceiveDamage("Hull");
		tough.EnemyReceiveDamage("Nuke");
		Play("");
		Assert.Equal((10, 0.02f), (Get<BasicScore>("ScoreLabel").score, Bar("SpecialBar")));
		Assert.DoesNotContain(enemy.gameObject, Engine.objects);
		Assert.DoesNotContain(tough.gameObject, Engine.objects);
	}

	[Fact]
	public void SpawnerPicksFromItsScoreTierAndStopsAtAllowedEnemies () {
		// Each tuple is a score, the lowest and highest enemy index expected, and the allowed
		// count; a score of 300, for example, gives only Enemy3 to Enemy5.
		foreach (var (score, low, high, allowed) in new[] { (0, 0, 2, 99), (300, 3, 5, 99), (600, 3, 8, 99), (1001, 6, 8, 99), (0, 0, 2, 3) }) {
			Load("Game");
			Get<BasicScore>("ScoreLabel").score = score;
			EnemySpawnScript spawner = Get<EnemySpawnScript>("EnemySpawner");
			// An interval of 0 spawns in nearly every one of the 20 frames, so at least 10 enemies
			// are expected unless fewer are allowed.
			spawner.enemySpawnInterval = 0;
			spawner.allowedEnemies = allowed;
			Play("wait 0.4");
			Assert.InRange(Enemies().Length, System.Math.Min(allowed, 10), allowed);
			// The character at index 5 is the digit right after "Enemy" in the clone's name.
			Assert.All(Enemies(), e => Assert.InRange(e.name[5] - '0', low, high));
		}
	}

	[Fact]
	public void SpecialNeedsItsScrapSpendingSlidesBackAndHealingStopsAt100 () {
		Load("Game");
		Play("");
		for (int i = 0; i < 12; i++)
			Get<SpecialScript>("SpecialBar").RecieveScrap();
		Get<LifeScript>("LifeBar").TakeDamage(10);
		Play("1", "2", "3", "wait 0.5");
		Assert.Equal((0.24f, 0.9f, 0, 500f), (Bar("SpecialBar"), Bar("LifeBar"), Shells().Length, At("NukeSpecial").x));
		for (int i = 0; i < 26; i++)
			Get<SpecialScript>("SpecialBar").RecieveScrap();
		Play("3", "wait 0.5");
		Assert.Equal((0.01f, 1f, 500f, 500f), (Bar("SpecialBar"), Bar("LifeBar"), At("NukeSpecial").x, At("HealSpecial").x));
	}

	[Fact]
	public void KindOnCooldownFiresNothingWhileOtherKindsFire () {
		Load("Game");
		Play("");
		ShootScript shoot = Get<ShootScript>("Barrel");
		// The second HE, and the second AP further down, come while that kind is on cooldown, so
		// only one shell of each kind appears.
		shoot.HEPressed();
		shoot.HEPressed();
		shoot.APPressed();
		shoot.EMPPressed();
		shoot.NukePressed();
		shoot.APPressed();
		Assert.Equal(new[] { "HE", "AP", "EMP", "Nuke" }, Shells());
	}
}
