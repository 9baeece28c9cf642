/*
 * Drives the splash and title scenes through a scripted harness. Each test starts a scene with
 * Game.Start and advances it with Game.Run waits and clicks. It then checks Engine state: the
 * scene name, drawn labels, opened addresses and the quit flag. The SNGp and SNGameManager
 * singletons outlast Application.LoadLevel, and later checks rely on that.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashLoadsTheTitleOnlyOnceFadedIn()
	{
		Game.Start("SOA_Splash");
		Image background = Game.Get<SNSceneSplash>("Splash").background;
		// At alpha 0.9 the splash is not fully faded in, so the scene must not change yet.
		background.color = new Color(0, 0, 0, 0.9f);
		Game.Run("wait 0.1");
		Assert.Equal("SOA_Splash", Engine.SceneName);

		// Reaching alpha 1 is what lets the title load within the next 0.02 s step.
		background.color = new Color(0, 0, 0, 1f);
		Game.Run("wait 0.02");
		Assert.Equal("SOA_Title", Engine.SceneName);
	}

	[Fact]
	public void FirstTapSignsInThenStartLoadsTheGameHalfASecondLater()
	{
		Game.Start("SOA_Title");
		Game.Run("wait 0.02");
		Assert.True(Game.Active("PushLogin"));
		Assert.False(Game.Active("GameStart"));

		// The first press only signs in. It swaps the prompt for the start button without leaving
		// the title.
		Game.Run("click OnBtnClickStart");
		Assert.True(Singleton<SNGp>.GetInstance.bLogin);
		Assert.False(Game.Active("PushLogin"));
		Assert.True(Game.Active("GameStart"));
		Assert.Equal("SOA_Title", Engine.SceneName);

		Game.Run("click OnBtnClickStart");
		Assert.Equal("Game_Start_click", Game.Get<Animator>("GameStart").state);
		// At 0.48 s the scene is unchanged, and by 0.5 s the shooter has loaded.
		Game.Run("wait 0.48");
		Assert.Equal("SOA_Title", Engine.SceneName);
		Game.Run("wait 0.02");
		Assert.Equal("SOA_Shooter", Engine.SceneName);

		// The sign-in outlasts the reload, so the start button shows at once.
		Application.LoadLevel("SOA_Title");
		Game.Run("wait 0.02");
		Assert.True(Game.Active("GameStart"));
	}

	[Fact]
	public void AFailedLoginKeepsThePrompt()
	{
		Game.Start("SOA_Title");
		Game.Run("wait 0.02");
		Singleton<SNGp>.GetInstance.onLoginFailure("no network");
		Assert.True(Game.Active("PushLogin"));
		Assert.False(Singleton<SNGp>.GetInstance.bLogin);
	}

	[Fact]
	public void ShareAddressesAreFormEncodedWithOneQuery()
	{
		Game.Start("SOA_Title");
		Game.Run("wait 0.02", "click OnBtnClickFacebook", "click OnBtnClickTwiter");
		string[] opened = Engine.Printed.Where(l => l.StartsWith("[open ")).ToArray();
		Assert.Equal(2, opened.Length);
		Assert.StartsWith("[open http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&display=popup&name=%EC%95%A1%EC%85%98%EC%8A%88%ED%8C%85!&caption=bramemex&description=%3C%3C%27", opened[0]);
		Assert.EndsWith("&redirect_uri=http%3A%2F%2Fwww.facebook.com]", opened[0]);
		Assert.Equal("[open http://twitter.com/intent/tweet?text=test+test&amp;lang=kor]", opened[1]);
		// Each address holds exactly one '?', so later parameters must be joined with '&'.
		Assert.All(opened, url => Assert.Single(url, c => c == '?'));
	}

	[Fact]
	public void EscapeOnTheTitleQuits()
	{
		Game.Start("SOA_Title");
		Game.Run("wait 0.02");
		Assert.False(Engine.Quitting);
		Assert.False(Program.Run("key escape"));
		Assert.True(Engine.Quitting);
	}

	[Fact]
	public void DebugLogDrawsAtMost21LabelsKeptAcrossLoads()
	{
		Game.Start("SOA_Title");
		for (int i = 1; i <= 25; i++) SNLog.DebugLog("line " + i);
		Game.Run("wait 0.02");
		Assert.Equal(Enumerable.Range(5, 21).Select(i => "line " + i), Engine.Labels);

		Application.LoadLevel("SOA_Splash");
		Game.Run("wait 0.04");
		Assert.Equal(21, Engine.Labels.Count);
		Assert.Equal("line 25", Engine.Labels.Last());
	}

	[Fact]
	public void GameManagerCachesPrefabsImagesAndDownloads()
	{
		Game.Start("SOA_Title");
		SNGameManager manager = SNGameManager.Instance;
		Assert.Same(manager, SNGameManager.Instance);

		var prefab = new GameObject("Monster");
		manager.get_prefab_cache().add_prefab("Monster", prefab);
		Assert.Same(prefab, manager.Load_prefabs("Monster"));
		Assert.Null(manager.Load_prefabs("Boss"));

		var image = new Texture2D();
		SNImageCache images = manager.get_image_cache();
		images.add_image("logo", image);
		// Adding under an existing key keeps the first image.
		images.add_image("logo", new Texture2D());
		Assert.Same(image, images.get_image("logo"));

		string file = System.IO.Path.GetTempFileName();
		System.IO.File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
		string url = new System.Uri(file).AbsoluteUri;
		images.download_image(null, url);
		// The download has not finished right after the call, so nothing is cached yet.
		Assert.Null(images.get_image(url));
		images.download_image(null, url + ".missing");
		Application.LoadLevel("SOA_Splash");
		Game.Run("wait 0.02");
		// After a scene load and a step, the existing file is cached under its URL, while the
		// missing one never is.
		Assert.NotNull(images.get_image(url));
		Assert.Null(images.get_image(url + ".missing"));
		Assert.Same(manager, SNGameManager.Instance);
	}
}
