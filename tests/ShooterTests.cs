/*
 * Plays the shooter through Game's scripted commands and checks what each step leaves behind: the
 * scene, the time scale, animator states, spawned clones, HUD digits, printed lines and saved
 * prefs. Every test starts with Game.Lobby or Game.Play, which reset the engine and load the
 * title. Commands such as wait, touch, click, press and key then go one at a time to Program.Run.
 * GameObject.Find sees only active objects, so Game.Active tells whether something is shown.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShooterTests
{
	static SNEnemyManager Enemies { get { return Game.Get<SNEnemyManager>("GameMgr"); } }
	static SNScoreManager Score { get { return Game.Get<SNScoreManager>("Score"); } }
	static string Ui { get { return Game.Get<Animator>("CanvasUI").state; } }
	/// <summary>
	/// The expected sets fit a number of place times ten plus digit, so score 10 shows ScoreDigit0,
	/// ScoreDigit11, ScoreDigit20 and ScoreDigit30.
	/// </summary>
	static string[] ActiveDigits(string prefix) { return Enumerable.Range(0, 40).Select(i => prefix + i).Where(Game.Active).ToArray(); }

	static GameObject RunUntilEnemy(string name, float seconds)
	{
		// Steps 0.02 s at a time for at most seconds divided by the frame time, and stops on the
		// first frame the clone exists; the result is null if the clone never appears.
		for (int i = 0; i < seconds / Engine.FrameTime && GameObject.Find(name) == null; i++) Game.Run("wait 0.02");
		return GameObject.Find(name);
	}

	[Fact]
	public void EscapeInTheLobbyGoesToTheTitleAndInPlayPauses()
	{
		Game.Lobby();
		// In the lobby Escape goes back to the title, while in play the same key pauses and a
		// second press resumes.
		Game.Run("key escape");
		Assert.Equal("SOA_Title", Engine.SceneName);

		Game.Play();
		Game.Run("key escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Game.Active("PauseOn"));
		Game.Run("key escape");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Game.Active("PauseOn"));
	}

	[Fact]
	public void LobbyStartSlidesTheImagesAndSwapsCamerasAndCanvases()
	{
		Game.Lobby();
		Assert.True(Game.Active("LobbyCamera"));
		Game.Run("click OnClickStart", "wait 1");
		Assert.True(GameObject.Find("GameCamera") != null && !Game.Active("LobbyCamera"));
		Assert.True(Game.Active("CanvasMain") && !Game.Active("CanvasLobby"));
		SNSceneLobby lobby = Game.Get<SNSceneLobby>("GameMgr");
		Assert.True(lobby.m_UiImg[0].transform.localPosition.x > 400);
		Assert.True(lobby.m_UiImg[2].transform.localPosition.x < -400);
		Assert.True(lobby.m_UiImg[3].transform.localPosition.y < -400);
		// One second in, the HUD is still hidden; Play waits 2.1 s in all before the HUD shows.
		Assert.False(Game.Active("HUD"));
	}

	[Fact]
	public void WavesSpawnFromTheTableAndScoresMoveThroughTheStages()
	{
		Game.Play();
		Assert.True(Game.Active("HUD"));
		GameObject zombie = RunUntilEnemy("Zombie(Clone)", 6);
		// The first wave's zombie appears at SpawnPoint1 within six seconds and is the only enemy.
		Assert.True(Vector3.Distance(zombie.transform.position, GameObject.Find("SpawnPoint1").transform.position) < 0.1f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));

		// After HP is lowered to 60, the score is set to 50 and two frames pass, the stage count
		// is 2 and HP is back at 100; the wave digits then show 2 with a zero tens digit.
		Game.Hero.PlayerValue.m_HP = 60;
		Score.score = 50;
		Game.Run("wait 0.04", "click On_ViewWave");
		Assert.Equal(2, Enemies.m_iStageCount);
		Assert.Equal(100, Game.Hero.PlayerValue.m_HP);
		Assert.Equal(new[] { "WaveDigit2", "WaveDigit10" }, ActiveDigits("WaveDigit"));
		Game.Run("wait 5");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.name == "Zombie(Clone)"));
		Assert.NotNull(GameObject.Find("Witch(Clone)"));

		// Starting from stage 19 with a score of 950, reaching stage 20 ends the run: the UI plays
		// its finish state and the score goes to the board.
		Enemies.m_iStageCount = 19;
		Score.score = 950;
		Game.Run("wait 1.1");
		Assert.Equal(20, Enemies.m_iStageCount);
		Assert.Equal("Finish_anim", Ui);
		Assert.True(Game.Printed("[score 950 reported to YOUR_LEADERBOARD_ID]"));
	}

	[Fact]
	public void TheHeroWalksTowardTheDragOnTheLeftOnly()
	{
		Game.Play();
		Game.Run("touch began 100 100", "touch moved 200 100");
		// A drag that starts on the left at (100,100) and moves right walks the hero along +x,
		// about 3.5 units in one second, facing +x; a drag that starts at x 700 leaves the hero
		// where it stopped.
		Assert.Equal("Move", Game.Get<Animator>("SOA").state);
		Game.Run("wait 1");
		Transform hero = Game.Hero.transform;
		Assert.InRange(hero.position.x, 3.4f, 3.8f);
		Assert.InRange(hero.forward.x, 0.99f, 1.01f);
		Game.Run("touch ended 200 100");
		Assert.Equal("Idle", Game.Get<Animator>("SOA").state);

		Vector3 stop = hero.position;
		Game.Run("touch began 700 100", "touch moved 800 100", "wait 0.5", "touch ended 800 100");
		Assert.Equal(stop.x, hero.position.x);
	}

	[Fact]
	public void TheLeverKnobStandsEightUnitsTowardTheDrag()
	{
		Game.Play();
		Game.Run("touch began 100 100", "touch moved 130 140", "wait 0.2");
		Vector3 knob = GameObject.Find("Lever").transform.position;
		// The drag vector is (30,40), length 50 and unit (0.6,0.8), so eight units along it from
		// the rest point (100,75) gives (104.8,81.4); releasing puts the knob back at (100,75).
		Assert.Equal(104.8f, knob.x, 3);
		Assert.Equal(81.4f, knob.y, 3);
		Game.Run("touch ended 130 140");
		knob = GameObject.Find("Lever").transform.position;
		Assert.Equal(100f, knob.x, 3);
		Assert.Equal(75f, knob.y, 3);
	}

	[Fact]
	public void HoldingFireKillsTheMonsterInRangeAndReleaseStops()
	{
		Game.Play();
		GameObject zombie = RunUntilEnemy("Zombie(Clone)", 6);
		Game.Run("press Fire", "wait 0.3");
		Assert.NotNull(GameObject.Find("Bullet(Clone)"));
		Assert.Equal(40, zombie.GetComponent<SNEnemy>().MonsterValue.m_HP);

		Game.Run("wait 3");
		Assert.Equal("Death", zombie.GetComponent<Animator>().state);
		Vector3 look = Game.Hero.transform.forward;
		// By now the hero has turned toward the zombie, which lies off to +x and +z, and the kill
		// has given 10 points.
		Assert.True(look.x > 0.6f && look.z > 0.6f);
		Assert.Equal(10, Score.score);
		Assert.Equal(new[] { "ScoreDigit0", "ScoreDigit11", "ScoreDigit20", "ScoreDigit30" }, ActiveDigits("ScoreDigit"));
		Game.Run("wait 2");
		// The destroyed zombie compares equal to null even though the test still holds the
		// reference.
		Assert.True(zombie == null);

		Game.Run("release Fire", "wait 3.6");
		Assert.Null(GameObject.Find("Bullet(Clone)"));
	}

	[Fact]
	public void MonstersHurtTheHeroInMeleeAndBySkill()
	{
		Game.Play();
		// A score of 50 brings stage 2 after a short wait, and that wave holds the witch used
		// below.
		Score.score = 50;
		Game.Run("wait 0.1");
		GameObject zombie = RunUntilEnemy("Zombie(Clone)", 6);
		int before = 0;
		// The loop ends on the frame the zombie enters Attack, and before holds the HP from the
		// frame ahead of it, so the drop is that hit; the range allows one point more than the
		// hit.
		for (int i = 0; i < 500 && zombie.GetComponent<Animator>().state != "Attack"; i++)
		{
			before = Game.Hero.PlayerValue.m_HP;
			Game.Run("wait 0.02");
		}
		Assert.InRange(before - Game.Hero.PlayerValue.m_HP, 10, 11);
		Game.Run("wait 0.3");
		Assert.True(Game.Get<ParticleSystem>("HitEffect").isPlaying);

		// The witch's skill fires a monster bullet that is gone a second later and leaves a ground
		// effect facing the way the witch faces (dot product 1).
		Animator witch = GameObject.Find("Witch(Clone)").GetComponent<Animator>();
		for (int i = 0; i < 500 && witch.state != "Skill"; i++) Game.Run("wait 0.02");
		Assert.NotNull(GameObject.Find("MonBullet(Clone)"));
		Game.Run("wait 1");
		Assert.Null(GameObject.Find("MonBullet(Clone)"));
		Assert.True(Game.Get<ParticleSystem>("GroundEffect0").isPlaying);
		Assert.Equal(1f, Vector3.Dot(witch.transform.forward, Game.Get<ParticleSystem>("GroundEffect0").transform.forward), 2);
	}

	[Fact]
	public void ZeroHpOffersAHeartThenAnAdThenEndsTheGame()
	{
		Game.Lobby();
		PlayerPrefs.SetInt("heart", 1);
		Game.Run("click OnClickStart", "wait 2.1");
		SNPlayer hero = Game.Hero;
		Game.Run("wait 1.1");
		Assert.Equal("99", Game.Get<UnityEngine.UI.Text>("HPText").text);
		Assert.Equal(99f, Game.Get<UnityEngine.UI.Slider>("HPSlider").value);

		Game.Run("click OnEvent_WaveEnd");
		hero.TakeDemage(10, Vector3.zero, 1);
		Game.Run("wait 0.04");
		Assert.Equal("Damage_Image", Ui);

		// Two monsters stand 3 and 9 units from the origin, and continuing with the heart kills
		// only the near one.
		GameObject near = (GameObject)UnityEngine.Object.Instantiate(Enemies.enemy[0], new Vector3(0, 0, 3), Quaternion.identity);
		GameObject far = (GameObject)UnityEngine.Object.Instantiate(Enemies.enemy[0], new Vector3(0, 0, 9), Quaternion.identity);
		Game.Run("wait 0.02");
		hero.PlayerValue.m_HP = 0;
		Game.Run("wait 0.04");
		Assert.Equal("Continue", Ui);
		Game.Run("click OnClickViewAd", "wait 0.04");
		Assert.Equal(100, hero.PlayerValue.m_HP);
		Assert.Equal(0, PlayerPrefs.GetInt("heart", -1));
		Assert.True(near.GetComponent<SNEnemy>().isDead());
		Assert.False(far.GetComponent<SNEnemy>().isDead());
		Assert.False(Game.Printed("[ad "));

		Game.Run("wait 0.5");
		hero.TakeDemage(100, Vector3.zero, 11);
		// With no heart left, the same button shows a rewarded video and leads to Replay, and the
		// hero is alive and can move again.
		Game.Run("wait 0.04", "click OnClickViewAd", "wait 0.04");
		Assert.True(Game.Printed("[ad rewardedVideo shown]"));
		Assert.Equal("Replay", Ui);
		Assert.False(hero.isDead());
		Game.Run("touch began 100 100", "touch moved 200 100");
		Assert.Equal("Move", Game.Get<Animator>("SOA").state);

		Score.score = 70;
		hero.PlayerValue.m_HP = 0;
		Game.Run("wait 0.04");
		Assert.Equal("GameOver", Ui);
		Assert.True(Game.Printed("[score 70 reported to YOUR_LEADERBOARD_ID]"));
	}

	[Fact]
	public void CancelOnTheContinuePromptEndsTheGame()
	{
		Game.Play();
		Game.Hero.PlayerValue.m_HP = 0;
		Game.Run("wait 0.04");
		Assert.Equal("Continue", Ui);
		Game.Run("click OnClickCancel", "wait 0.04");
		Assert.Equal("GameOver", Ui);
		// Exactly one score line is printed, so the score is reported only once on this path.
		Assert.Single(Engine.Printed, l => l.StartsWith("[score "));
	}

	[Fact]
	public void PauseStopsTimeAndBackToTitleRunsItAgain()
	{
		Game.Play();
		Game.Run("toggle");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(new[] { "PauseOn", "PauseImage", "ScreenFader" }.All(Game.Active));
		Assert.False(Game.Active("PauseOff"));
		// While the time scale is 0, GameTime stays put through a second of waiting; going back to
		// the title from the pause sets the scale to 1 again.
		double paused = Engine.GameTime;
		Game.Run("wait 1");
		Assert.Equal(paused, Engine.GameTime);

		Game.Run("toggle");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain(new[] { "PauseOn", "PauseImage", "ScreenFader" }, Game.Active);

		Game.Run("toggle", "click OnClickBackToTitle", "wait 0.02");
		Assert.Equal("SOA_Title", Engine.SceneName);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BannersAndAdsGiveHeartsUpToTwoAndSaveThem()
	{
		Game.Lobby();
		Game.Run("click OnSNbannerClick");
		Assert.True(Game.Printed("[open https://play.google.com/store/apps/details?id=com.example.app]"));
		Assert.Equal(new[] { "LobbyHeart1" }, ActiveDigits("LobbyHeart"));

		// Presses the banner button, up to 200 times, until the lobby banner is shown and an ad
		// line has been printed.
		for (int i = 0; i < 200 && !(Game.Active("SNBannerLobby") && Game.Printed("[ad ")); i++) Game.Run("click OnBtnClickBanner");
		Assert.True(Game.Active("SNBannerLobby"));
		Game.Run("click OnBtnClickBanner", "click OnBtnClickBanner", "click OnBtnClickBanner", "click OnSNbannerClick");
		// The extra banner clicks and a second store visit leave two hearts, and Save has written
		// heart=2 as a key=value line to the prefs file.
		Assert.Equal(new[] { "LobbyHeart2" }, ActiveDigits("LobbyHeart"));
		Assert.Contains("heart=2", File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")));

		Game.Run("click OnSNbannerClose");
		Assert.False(Game.Active("SNBannerLobby"));
	}

	[Fact]
	public void RankingShowsTheBestScoreReported()
	{
		Game.Play();
		Score.score = 120;
		Game.Run("click OnClickCancel", "click OnBtnRanking");
		// Cancel ends the run and reports 120, and the ranking then prints each board's best score
		// in key order.
		Assert.Equal(new[] { "[leaderboards]", "  YOUR_LEADERBOARD_ID: 120" }, Engine.Printed.SkipWhile(l => l != "[leaderboards]"));
	}

	[Fact]
	public void AnimationEventsReachTheHpAndTheWaveDigits()
	{
		Game.Play();
		// Animation events are sent as clicks: wave 1 shows WaveDigit1 and WaveDigit10, hiding
		// clears every digit, and the game-over event reports a score of 0.
		Game.Run("click On_ViewWave");
		Assert.Equal(new[] { "WaveDigit1", "WaveDigit10" }, ActiveDigits("WaveDigit"));
		Game.Run("click On_hideWave");
		Assert.Empty(ActiveDigits("WaveDigit"));

		Game.Run("click OnEvent_GameStart");
		Assert.Equal("Canvas_UI_anim", Ui);
		Game.Run("click OnEvent_GameOver");
		Assert.Equal("GameOver", Ui);
		Assert.True(Game.Printed("[score 0 reported"));
	}

	[Fact]
	public void TheGameCameraEasesAfterTheHeroAndTheRingFacesIt()
	{
		Game.Play();
		Transform camera = GameObject.Find("GameCamera").transform;
		Game.Run("touch began 100 100", "touch moved 100 200", "wait 0.5");
		float hero = Game.Hero.transform.position.z;
		// Half a second into an upward drag, the camera has moved but still trails the hero; two
		// seconds after release it sits 10 units behind in z.
		Assert.InRange(camera.position.z + 10, 0.2f, hero - 0.2f);
		Game.Run("touch ended 100 200", "wait 2");
		Assert.Equal(hero - 10, camera.position.z, 1);

		Transform ring = GameObject.Find("Ring").transform;
		Vector3 toCamera = (camera.position - ring.position).normalized;
		// The ring's forward points at the camera, and no printed line mentions an exception.
		Assert.Equal(1f, Vector3.Dot(ring.forward, toCamera), 3);
		Assert.False(Game.Printed("Exception"));
	}
}
