/*
 * Checks pause, replay, mute and the banner through typed commands on a fresh Main. Pause must
 * freeze time and ignore taps. Replay must reload Main while keeping the saved high score and mute
 * setting and releasing the old banner. Mute must be saved as a string. A failed banner load must
 * be followed by another load.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class PauseReplayTests {

	[Fact]
	public void PauseStopsTimeAndIgnoresClicksUntilResumed() {
		Fresh();
		GameManager game = Find<GameManager>();
		Do("play", "wait 1.5", "pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Same(game.playSprite, game.pauseImage.sprite);
		Assert.All(game.m_objects, o => Assert.False(o.activeSelf));
		string status = Program.Status();
		Assert.Contains("pause on", status);
		// While paused, a tap and a second of frames must leave every status field as it was.
		Do("tap", "wait 1");
		Assert.Equal(status, Program.Status());

		Do("pause");
		Assert.Equal(1, Time.timeScale);
		Assert.Same(game.pauseSprite, game.pauseImage.sprite);
		Assert.All(game.m_objects, o => Assert.True(o.activeSelf));
		Do("wait 0.5");
		Assert.NotEqual(status.Replace("pause on", "pause off"), Program.Status());
	}

	[Fact]
	public void ReplayLoadsMainAfreshKeepingTheHighScoreAndMute() {
		Fresh();
		Find<GameManager>().enemy1.SetRandomPos(4);
		// Five seconds lets red meet the ship, as in RunTests, so a high score is saved before
		// replay.
		Do("mute", "play", "wait 5", "pause");
		int high = PlayerPrefs.GetInt("highScore");
		int views = GoogleMobileAds.Common.BannerClient.views;
		Assert.Contains("banner hidden\nbanner destroyed", Output("replay").Replace("\r", ""));
		// Replay destroys the old banner and the new scene makes one, so the view count ends where
		// it began.
		Assert.Equal(views, GoogleMobileAds.Common.BannerClient.views);
		Assert.Equal(1, Time.timeScale);
		// The prefix shows a fresh run: score 0, three slow charges, level 1, the title showing,
		// and the music still muted from before.
		Assert.StartsWith("SCORE: 0 | SLOW: 3 | Level 1 | final  |  | title on | pause off | game over off | new record off | music muted", Program.Status());
		Assert.Equal(high, PlayerPrefs.GetInt("highScore"));
		Assert.True(high > 0);
	}

	[Fact]
	public void MuteTogglesTheMusicAndIsSaved() {
		Fresh();
		Setting setting = Find<Setting>();
		// Fresh deletes all prefs, yet the string reads "false" once Main has started.
		Assert.Equal("false", PlayerPrefs.GetString("mute"));
		Assert.False(setting.m_bgm.mute);
		Do("mute");
		Assert.True(setting.m_bgm.mute);
		Assert.Equal("true", PlayerPrefs.GetString("mute"));
		Assert.Same(setting.m_Sprite[1], setting.m_btn.targetGraphic.GetComponent<UnityEngine.UI.Image>().sprite);
		Do("mute");
		Assert.False(setting.m_bgm.mute);
		Assert.Equal("false", PlayerPrefs.GetString("mute"));
		Assert.Same(setting.m_Sprite[0], setting.m_btn.targetGraphic.GetComponent<UnityEngine.UI.Image>().sprite);
	}

	[Fact]
	public void TheBannerIsHiddenOnceLoadedAndAskedForAgainWhenItFails() {
		Fresh();
		// Six frames are enough for the banner to load and then be hidden.
		Assert.Equal("banner loaded\nbanner hidden\n", Output("wait 0.1").Replace("\r", ""));
		Assert.False(Find<GoogleMobileAds.Common.BannerClient>().shown);

		// With one failing load, the next fresh Main's first load fails, and the test expects a
		// second load that succeeds and is then hidden.
		GoogleMobileAds.Common.BannerClient.failingLoads = 1;
		Fresh();
		Assert.Equal("banner failed to load\nbanner loaded\nbanner hidden\n", Output("wait 0.1").Replace("\r", ""));
	}
}
