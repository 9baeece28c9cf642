// The scenes, built in code as the editor's scenes would hold them, with what each script looks up.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("SOA_Splash", Splash);
		Engine.RegisterScene("SOA_Title", Title);
		Engine.RegisterScene("SOA_Shooter", Shooter);
	}

	/// <summary>
	/// Each object is made at the root unless a parent is given; x, y and z are then local to the
	/// parent, so Fire's (700, 75, 0) is measured from LeverRight.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Camera MainCamera(string name)
	{
		// Cameras stand at (0, 1, -10) and carry the MainCamera tag, the one Camera.main searches
		// for.
		GameObject go = Obj(name, null, 0, 1, -10);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	/// <summary>The splash's background stands at the alpha where its fade ends: the stand-in plays no fade.</summary>
	static void Splash()
	{
		MainCamera("Main Camera");
		Image background = Obj("Background").AddComponent<Image>();
		background.color = new Color(0, 0, 0, 1);
		Obj("Splash").AddComponent<SNSceneSplash>().background = background;
	}

	static void Title()
	{
		MainCamera("Main Camera");
		GameObject title = Obj("Title");
		SNSceneTitle scene = title.AddComponent<SNSceneTitle>();
		scene.m_imgPush_login = Obj("PushLogin", title);
		scene.m_imgGame_start = Obj("GameStart", title);
		// The Animator sits on the same GameStart object that the scene script holds as
		// m_imgGame_start.
		scene.m_gamestart_ani = scene.m_imgGame_start.AddComponent<Animator>();
		GameObject canvas = Obj("TitleCanvas");
		// The canvas's PauseMgr gets the canvas itself as m_TitleCanvas.
		canvas.AddComponent<PauseMgr>().m_TitleCanvas = canvas;
	}

	static GameObject[] Images(string prefix, GameObject parent, int count)
	{
		var images = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			// Names run from prefix plus 0 to prefix plus count minus 1, e.g. LobbyHeart0 to
			// LobbyHeart10 for a count of 11, and each object gets an Image.
			images[i] = Obj(prefix + i, parent);
			images[i].AddComponent<Image>();
		}
		return images;
	}

	static ParticleSystem Effect(string name, GameObject parent, bool active = true)
	{
		GameObject go = Obj(name, parent);
		// The object is deactivated before the ParticleSystem is added; Engine.AwakeTree skips
		// inactive objects, so nothing under it is awoken until it is shown.
		go.SetActive(active);
		return go.AddComponent<ParticleSystem>();
	}

	static Rigidbody Body(GameObject go, bool gravity)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = gravity;
		return body;
	}

	static SphereCollider Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider collider = go.AddComponent<SphereCollider>();
		collider.radius = radius;
		collider.isTrigger = trigger;
		return collider;
	}

	/// <summary>The lobby and the fight: objects in the order the scripts look them up, and the prefabs they spawn.</summary>
	static void Shooter()
	{
		GameObject gameMgr = Obj("GameMgr");
		// Program's toggle command finds this object by the GameMgr tag and reads the lobby's
		// pause Toggle from it.
		gameMgr.tag = "GameMgr";
		SNSceneLobby lobby = gameMgr.AddComponent<SNSceneLobby>();
		SNEnemyManager enemies = gameMgr.AddComponent<SNEnemyManager>();

		// The lobby camera stands at local x -0.3, where its slide ends: the stand-in plays no clip.
		lobby.m_camera = MainCamera("LobbyCamera");
		// MainCamera placed it at (0, 1, -10); only x changes here.
		lobby.m_camera.transform.localPosition = new Vector3(-0.3f, 1, -10);
		lobby.m_camera.gameObject.AddComponent<Animator>();
		GameObject gameCamera = Obj("GameCamera", null, 0, 15, -10);
		lobby.m_game_camera = gameCamera.AddComponent<Camera>();
		// The game camera is inactive from the start, so the CameraFollow added below is not
		// awoken until the camera is switched on.
		gameCamera.SetActive(false);

		// The hero, on the Floor layer, where the monsters' attacks look for him.
		GameObject hero = Obj("SOA");
		hero.tag = "Player";
		hero.layer = LayerMask.NameToLayer("Floor");
		Body(hero, false);
		hero.AddComponent<CapsuleCollider>().radius = 0.5f;
		hero.AddComponent<Animator>();
		SNPlayer player = hero.AddComponent<SNPlayer>();
		player.m_MainCamera = lobby.m_game_camera;
		player.m_soa_ring = Obj("Ring", hero).AddComponent<Animator>();
		player.m_soa_ring.gameObject.AddComponent<CameraFacingBillboard>().m_Camera = lobby.m_game_camera;
		player.m_ring = Obj("TargetRing", hero).AddComponent<Animator>();
		player.m_ring_inner = Obj("TargetRingInner", hero).AddComponent<Animator>();
		player.m_Eff = new[] { new SNPlayer.CPlayerEff { mDemagePaticle = Effect("HitEffect", hero), myPosition = true } };
		GameObject gun = Obj("Gun", hero, 0, 0.5f, 0.5f);
		gun.AddComponent<ParticleSystem>();
		SNPlayerShoot shoot = gun.AddComponent<SNPlayerShoot>();
		gameCamera.AddComponent<CompleteProject.CameraFollow>().target = hero.transform;

		GameObject floor = Obj("floor");
		floor.layer = LayerMask.NameToLayer("Floor");
		floor.AddComponent<MeshCollider>();
		SNGroundEff ground = floor.AddComponent<SNGroundEff>();
		ground.m_GroundEffect = new[] { Effect("GroundEffect0", floor, false), Effect("GroundEffect1", floor, false) };
		ground.m_GroundPos = new[] { Effect("GroundPos", floor, false) };
		// Four spawn points stand at the corners (±10, 0, ±10), at the root of the scene.
		Obj("SpawnPoint1", null, 10, 0, 10);
		Obj("SpawnPoint2", null, -10, 0, 10);
		Obj("SpawnPoint3", null, 10, 0, -10);
		Obj("SpawnPoint4", null, -10, 0, -10);

		// Canvases, in the order of SNSceneLobby's UI_CANVAS.
		GameObject lobbyCanvas = Obj("CanvasLobby");
		SNBannerLife lobbyHearts = lobbyCanvas.AddComponent<SNBannerLife>();
		// Only the lobby's hearts set m_bFirst; the HUD's hearts below leave it at its default.
		lobbyHearts.m_bFirst = true;
		lobbyHearts.m_mylobby = lobby;
		lobbyHearts.m_imgLife = Images("LobbyHeart", lobbyCanvas, 11);
		lobbyCanvas.AddComponent<PauseMgr>().m_FirstCanvas = lobbyCanvas;
		GameObject startButton = Obj("StartButton", lobbyCanvas);
		startButton.AddComponent<RectTransform>().rect = new Rect(0, 0, 200, 80);
		GameObject lobbyBanner = Obj("SNBannerLobby", lobbyCanvas);
		lobbyBanner.SetActive(false);
		// Five lobby UI objects; the last, SNBannerLobby, is the one made inactive above.
		lobby.m_UiImg = new[] { startButton, Obj("Trophy", lobbyCanvas), Obj("Botted", lobbyCanvas), Obj("Banner", lobbyCanvas), lobbyBanner };

		GameObject mainCanvas = Obj("CanvasMain");
		GameObject canvasUI = Obj("CanvasUI", mainCanvas);
		Animator canvasAnimator = canvasUI.AddComponent<Animator>();
		GameOver gameOver = canvasUI.AddComponent<GameOver>();
		GameObject wave = Obj("Wave", canvasUI);
		SNWaveNum waveNum = wave.AddComponent<SNWaveNum>();
		waveNum.m_emgr = enemies;
		// Twenty digit images for the wave number, WaveDigit0 to WaveDigit19.
		waveNum.m_imgNum = Images("WaveDigit", wave, 20);
		mainCanvas.AddComponent<PauseMgr>().m_SecondCanvas = canvasUI;

		GameObject hud = Obj("HUD", mainCanvas);
		hud.tag = "HUD";
		SNBannerLife hudHearts = hud.AddComponent<SNBannerLife>();
		hudHearts.m_mylobby = lobby;
		hudHearts.m_imgLife = Images("HudHeart", hud, 11);
		GameObject score = Obj("Score", hud);
		score.AddComponent<Text>();
		// Forty score digit images, ScoreDigit0 to ScoreDigit39, go on the object that also has
		// the Text.
		score.AddComponent<SNScoreManager>().m_imgScore = Images("ScoreDigit", score, 40);
		GameObject hp = Obj("PlayerHP", hud);
		SNPlayerHp playerHp = hp.AddComponent<SNPlayerHp>();
		playerHp.m_slider = Obj("HPSlider", hp).AddComponent<Slider>();
		playerHp.m_hpText = Obj("HPText", hp).AddComponent<Text>();
		playerHp.m_Continuekye = Obj("ContinueKey", hp);
		playerHp.m_ReplayEff = Effect("ReplayEffect", hp);
		// The game-over Animator is the one on CanvasUI, the same object whose GameOver component
		// points back at this SNPlayerHp.
		playerHp.m_GameOver = canvasAnimator;
		playerHp.m_Score = score;
		gameOver.m_play = playerHp;
		// The HUD, with hearts, score and HP, stays hidden until it is activated; its tag is HUD.
		hud.SetActive(false);

		GameObject pauseOn = Obj("PauseOn", mainCanvas);
		GameObject leverRight = Obj("LeverRight", mainCanvas);
		GameObject fire = Obj("Fire", leverRight, 700, 75, 0);
		// Fire sits on the UI layer with a solid, non-trigger sphere of radius 60 around it.
		fire.layer = LayerMask.NameToLayer("UI");
		Sphere(fire, 60, false);
		fire.AddComponent<Rbtn>().m_Player = hero;
		GameObject leverLeft = Obj("LeverLeft", mainCanvas);
		Obj("Lever", leverLeft, 100, 75, 0).AddComponent<Lbtn>();
		GameObject pauseImage = Obj("PauseImage", mainCanvas);
		GameObject fader = Obj("ScreenFader", mainCanvas);
		GameObject gameBanner = Obj("SNBannerGame", mainCanvas);
		// These four start hidden and are still listed in m_UiCanvas below.
		foreach (GameObject hidden in new[] { pauseOn, pauseImage, fader, gameBanner }) hidden.SetActive(false);
		// The array has fifteen entries; Score and PlayerHP are children of HUD and Wave of
		// CanvasUI, so activating one alone shows nothing while its parent is hidden.
		lobby.m_UiCanvas = new[] { lobbyCanvas, mainCanvas, Obj("PauseOff", mainCanvas), pauseOn, Obj("TextBackTitle", mainCanvas),
			leverRight, leverLeft, Obj("BackTitleButton", mainCanvas), score, hp, canvasUI, wave, pauseImage, fader, gameBanner };
		// The pause Toggle is wired to OnTogglePause, as the editor would wire it.
		lobby.m_TogglePause = Obj("PauseToggle", mainCanvas).AddComponent<Toggle>();
		// The new value is dropped: each flip of isOn, either way, calls OnTogglePause once.
		lobby.m_TogglePause.onValueChanged.AddListener(isOn => lobby.OnTogglePause());
		// CanvasMain starts inactive, so none of the scripts under it are awoken at load.
		mainCanvas.SetActive(false);

		// Prefabs: the hero's bullet, the monster's bullet and two monsters (a melee one and one with a skill).
		GameObject bullet = Obj("Bullet");
		Sphere(bullet, 0.2f, true);
		bullet.AddComponent<SNBullet>();
		// The shooter holds the bullet's Rigidbody, a trigger with no gravity.
		shoot.m_bullet = Body(bullet, false);
		Engine.MakePrefab(bullet);

		GameObject monBullet = Obj("MonBullet");
		Sphere(monBullet, 0.2f, true);
		monBullet.AddComponent<SNMonBullet>();
		// Unlike the hero's bullet, the monster's bullet falls under gravity.
		Rigidbody monBulletBody = Body(monBullet, true);
		Engine.MakePrefab(monBullet);

		// Both monsters share the one monster-bullet body as their skill bullet, and their indexes
		// are 1 and 2.
		enemies.enemy = new[] { Monster("Zombie", 1, monBulletBody), Monster("Witch", 2, monBulletBody) };
		// Fifteen empty spawn slots and fifteen zeroed stage counts.
		enemies.spawnPoints = new GameObject[15];
		enemies.StageEnemy = new int[15];
		enemies.StageScore = new int[19];
		enemies.m_WaveSpawnTime = new float[19];
		// There are nineteen waves: StageScore runs 50, 100, … up to 950 at index 18, and every
		// wave waits 5 seconds.
		for (int i = 0; i < 19; i++)
		{
			enemies.StageScore[i] = 50 * (i + 1);
			enemies.m_WaveSpawnTime[i] = 5f;
		}
	}

	/// <summary>
	/// A monster prefab is tagged Enemy on the Shootable layer, with a solid capsule of radius 1
	/// and a trigger sphere of radius 7 around it.
	/// </summary>
	static GameObject Monster(string name, int monsterIndex, Rigidbody skillBullet)
	{
		GameObject monster = Obj(name);
		monster.tag = "Enemy";
		monster.layer = LayerMask.NameToLayer("Shootable");
		monster.AddComponent<SNEnemy>().MonsterIndex = monsterIndex;
		SNEnemyAttack attack = monster.AddComponent<SNEnemyAttack>();
		attack.m_SkillBullet = skillBullet;
		attack.m_SkillSpeed = 5f;
		attack.m_SkillPos = Obj("Muzzle", monster, 0, 1, 1);
		monster.AddComponent<CapsuleCollider>().radius = 1f;
		Sphere(monster, 7f, true);
		monster.AddComponent<Animator>();
		monster.AddComponent<NavMeshAgent>();
		Body(monster, false);
		Effect("HitParticles", monster);
		// MakePrefab recurses through children, so Muzzle and HitParticles leave the scene along
		// with the monster.
		Engine.MakePrefab(monster);
		return monster;
	}
}
