/*
 * Plays a fresh Main through typed commands and checks a run from end to end. Play clears the
 * title and starts the ship after a second. Taps change track at double speed, and holds spend
 * three slow charges. Touches work like the mouse. Enemies go on from their start waypoints.
 * Meeting red ends the run and shows game over a second later, and a high score counts as a record
 * only when it beats the saved one.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class RunTests {

	/// <summary>
	/// Red on its waypoint 4 meets the ship, which keeps its track, 3.9 s after play.
	/// </summary>
	static void PlayUntilDeath() {
		Find<GameManager>().enemy1.SetRandomPos(4);
		// 3.95 s lands just after the 3.9 s meeting.
		Do("play", "wait 3.95");
	}

	[Fact]
	public void PlayTakesTheTitleAwayThenStartsTheRun() {
		Fresh();
		GameManager game = Find<GameManager>();
		Vector3 ship = Find<PlayerMovement>().transform.position;
		Do("play");
		Assert.All(Find<TitleAnimation>().animators, a => Assert.True(a.parameters.ContainsKey("back")));
		Assert.True(game.titleAnim.parameters.ContainsKey("start game"));
		// After 0.9 s the run has not started yet: the title is still up and the ship has not
		// moved.
		Do("wait 0.9");
		Assert.True(Find<Player>().titleGO.activeSelf);
		Assert.Equal(ship, Find<PlayerMovement>().transform.position);

		Do("wait 0.2", "wait 1");
		Assert.False(Find<Player>().titleGO.activeSelf);
		Assert.All(game.m_objects, o => Assert.True(o.activeSelf));
		// About a second into the run, the score is allowed to be anywhere from 9 to 11.
		Assert.InRange(Score(), 9, 11);
		Assert.NotEqual(ship, Find<PlayerMovement>().transform.position);
	}

	[Fact]
	public void TapChangesTrackAtDoubleSpeedUntilTheNextWaypoint() {
		Fresh();
		PlayerMovement ship = Find<PlayerMovement>();
		SoundsManager sounds = Find<SoundsManager>();
		// Tapping 1.1 s after play, once the run has begun, moves the ship to the inner track and
		// doubles its speed from 3 to 6.
		Do("play", "wait 1.1", "tap");
		Assert.False(ship.isOuterTrackCurrent);
		Assert.Equal(6f, ship.speed);
		// Within 0.5 s the ship reaches the next waypoint and drops back to 3.
		Do("wait 0.5");
		Assert.Equal(3f, ship.speed);
		Do("tap", "tap", "tap");
		Assert.Equal(6f, ship.speed);
		Assert.Equal(new[] { 0, 1, 2, 0 }.Select(i => sounds.taps[i]), sounds.audio.played.Where(c => sounds.taps.Contains(c)));
	}

	[Fact]
	public void HoldSlowsTheShipForThreeChargesOnly() {
		Fresh();
		PlayerMovement ship = Find<PlayerMovement>();
		Do("play", "wait 1.1", "hold");
		Assert.Equal(1.5f, ship.speed);
		Assert.Equal("SLOW: 2", ship.slowMotionCountText.text);
		Do("release");
		Assert.Equal(3f, ship.speed);
		// Holds two and three use up the last charges; the fourth finds none left and leaves the
		// speed at 3.
		Do("hold", "release", "hold", "release", "hold");
		Assert.Equal(3f, ship.speed);
		Assert.Equal("SLOW: 0", ship.slowMotionCountText.text);
	}

	/// <summary>
	/// Sets the touches for one frame.
	/// </summary>
	static void Touch(params TouchPhase[] phases) {
		Input.touches = phases.Select(p => new Touch { phase = p }).ToArray();
		Do("wait 0");
	}

	[Fact]
	public void OneFingerChangesTrackAndTwoFingersSlowUntilLifted() {
		Fresh();
		Find<InputAggregator>().isMouse = false;
		PlayerMovement ship = Find<PlayerMovement>();
		Do("play", "wait 1.1");
		Touch(TouchPhase.Began);
		Assert.False(ship.isOuterTrackCurrent);
		Do("wait 0.5");
		// Two touches where only one has just begun do not slow the ship.
		Touch(TouchPhase.Stationary, TouchPhase.Began);
		Assert.Equal(3f, ship.speed);
		Touch(TouchPhase.Began, TouchPhase.Began);
		Assert.Equal(1.5f, ship.speed);
		// Lifting a finger ends the slow, leaving two charges.
		Touch(TouchPhase.Ended);
		Assert.Equal(3f, ship.speed);
		Assert.Equal("SLOW: 2", ship.slowMotionCountText.text);
	}

	[Fact]
	public void EnemiesCircleOnFromTheirStartWaypoints() {
		Fresh();
		EnemyWaypoints green = Find<GameManager>().enemy2;
		green.SetRandomPos(15);
		Vector3 last = green.waypoints[15].position, first = green.waypoints[0].position;
		Do("play", "wait 1.3");
		Vector3 at = green.transform.position;
		Assert.NotEqual(last, at);
		// Green moves from waypoint 15 on to 0. If its distances to both ends add up to the
		// segment's length, to three decimals, it lies on that segment.
		Assert.Equal((last - first).magnitude, (at - last).magnitude + (at - first).magnitude, 3);
	}

	[Fact]
	public void MeetingAnEnemyStopsEverythingThenShowsGameOver() {
		Fresh();
		GameManager game = Find<GameManager>();
		Player player = Find<Player>();
		AudioSource sounds2 = Find<SoundManager2>().audio;
		PlayUntilDeath();
		string score = Find<ScoreManager>().scoreText.text;
		Assert.Equal(score, Find<ScoreManager>().scoreFinishText.text);
		// At death the ship, its glow and its trail are all hidden.
		Assert.False(player.renderer.enabled || player.transform.GetChild(0).renderer.enabled || player.GetComponent<TrailRenderer>().enabled);
		Assert.True(player.dieParticles.isPlaying);
		// Game over waits timeWaitingDieShow, one second, after death.
		Assert.False(game.GamoverBG.activeSelf);

		string status = Program.Status();
		string output = Output("wait 1");
		Assert.Equal(status.Replace("game over off", "game over on"), Program.Status());
		Assert.Equal(new[] { "interstitial shown", "banner shown" }, output.Trim().Split('\n').Select(l => l.Trim()));
		Assert.All(game.m_objects, o => Assert.False(o.activeSelf));
		Assert.True(game.gamoverTitle.GetComponent<SpriteAnimation>().enabled);
		Assert.True(Find<GoogleMobileAds.Common.BannerClient>().shown);
		Assert.Single(sounds2.played, Find<SoundManager2>().death);

		float layer = game.parallax.transform.position.x;
		// Thirteen seconds later nothing has changed, and the planet layer has not moved.
		Do("wait 13");
		Assert.Equal(status.Replace("game over off", "game over on"), Program.Status());
		Assert.Equal(layer, game.parallax.transform.position.x);
	}

	[Fact]
	public void OnlyAScoreAboveTheSavedOneIsANewRecord() {
		Fresh();
		PlayUntilDeath();
		int score = Score();
		Assert.Equal(score, PlayerPrefs.GetInt("highScore"));
		Assert.Equal("HIGH: " + score, Find<ScoreManager>().highFinishText.text);
		Assert.True(Find<ScoreManager>().newRecordGO.activeSelf);

		Do("replay");
		// The same start gives the same score. Since it is equal to the saved one and not above
		// it, no record is shown.
		PlayUntilDeath();
		Assert.Equal(score, Score());
		Assert.Equal("HIGH: " + score, Find<ScoreManager>().highFinishText.text);
		Assert.False(Find<ScoreManager>().newRecordGO.activeSelf);
	}
}
