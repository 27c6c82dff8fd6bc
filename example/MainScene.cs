/// The Main scene, built as its scene file would build it: the objects, their components and every
/// public field that the scripts read. Sprites and clips are blank placeholders with names.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build creates objects before any field that refers to them is set, so Player's levelManager and
/// gameManager are only filled in further down, once those managers exist.
/// </summary>
public static class MainScene {

	public static void Build() {
		Camera camera = Add<Camera>("Main Camera");
		// The camera sits at z −10, in front of the track points, which all lie at z 0.
		camera.transform.position = new Vector3(0, 0, -10);

		SoundsManager sounds = Add<SoundsManager>("Sounds");
		sounds.button = Clip("button");
		sounds.startGame = Clip("startGame");
		sounds.tap = Clip("tap");
		sounds.slowMotion = Clip("slowMotion");
		sounds.levelUp = Clip("levelUp");
		sounds.death = Clip("death");
		// RunTests expects successive taps to play these three in turn, starting over after the
		// third: 0, 1, 2, 0.
		sounds.taps = new[] { Clip("tap1"), Clip("tap2"), Clip("tap3") };
		// The second manager keeps its own levelUp and death clips. LevelTests looks for levelUp
		// among what its audio source played, and RunTests expects death there exactly once.
		SoundManager2 sounds2 = Add<SoundManager2>("Sounds2");
		sounds2.levelUp = Clip("levelUp");
		sounds2.death = Clip("death");

		Setting setting = Add<Setting>("Setting");
		// m_Sfx holds the sources on the two sound objects. m_bgm is a separate source on its own
		// Music object, and it is the one Status reports as muted or on.
		setting.m_Sfx = new[] { sounds.gameObject.AddComponent<AudioSource>(), sounds2.gameObject.AddComponent<AudioSource>() };
		setting.m_bgm = Add<AudioSource>("Music");
		// The order matters: MuteTogglesTheMusicAndIsSaved expects index 1 ("sound off") on the
		// button after a mute and index 0 after unmuting.
		setting.m_Sprite = new[] { Blank("sound on"), Blank("sound off") };
		setting.m_btn = Add<Button>("MuteButton");
		// The button's Image is its target graphic, and the mute test reads the sprite from it.
		setting.m_btn.targetGraphic = setting.m_btn.gameObject.AddComponent<Image>();

		// The tracks: two rings of 16 waypoints. The enemies circle them the other way round.
		Transform[] outer = Ring("OuterTrack", 4f);
		// Both rings are centred on the origin. The outer one has radius 4 and the inner 2.5, so
		// changing track moves the ship 1.5 units radially.
		Transform[] inner = Ring("InnerTrack", 2.5f);
		// After Reverse, red's waypoint k is outer point 15 − k. So SetRandomPos(4) in the tests
		// puts red on outer point 11, at angle 11π/8.
		EnemyWaypoints red = Enemy("Red", outer.Reverse().ToArray());
		EnemyWaypoints green = Enemy("Green", inner.Reverse().ToArray());

		Image title = Add<Image>("Title");
		// The Animator returned here becomes GameManager.titleAnim. StartTests expects the title's
		// SpriteAnimation to be enabled at start.
		Animator titleAnimator = Animated(title.gameObject, "title");
		TitleAnimation letters = title.gameObject.AddComponent<TitleAnimation>();
		letters.timeBetweenCharacters = 0.2f;
		// Six letter animators sit under the title and are stepped 0.2 s apart. RunTests expects
		// each one to receive "back" when play is pressed.
		letters.animators = Enumerable.Range(0, 6).Select(i => Add<Animator>("Letter " + i, title.transform)).ToArray();
		Image gameOverTitle = Add<Image>("GameOverTitle");
		// StartTests expects this SpriteAnimation to be disabled on the title screen, and RunTests
		// expects it enabled once game over shows.
		Animator gameOverTitleAnimator = Animated(gameOverTitle.gameObject, "game over");

		ScoreManager score = Add<ScoreManager>("ScoreManager");
		score.scoreText = Add<Text>("ScoreText");
		score.scoreText.text = "SCORE: 0";
		score.scoreFinishText = Add<Text>("FinalScoreText");
		score.highFinishText = Add<Text>("HighText");
		// NewRecord starts inactive. The tests expect it on only after a run that beats the saved
		// high score.
		score.newRecordGO = Make("NewRecord", null, false);

		// Player and PlayerMovement share the Ship object. ShipGlow is its only child, so RunTests
		// can reach the glow's renderer through GetChild(0).
		Player player = Add<Player>("Ship");
		PlayerMovement ship = player.gameObject.AddComponent<PlayerMovement>();
		player.gameObject.AddComponent<SpriteRenderer>();
		player.gameObject.AddComponent<TrailRenderer>();
		Add<SpriteRenderer>("ShipGlow", player.transform);
		// The ship starts on outer point 0, at (4, 0).
		player.transform.position = outer[0].position;
		player.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		ship.outerTrackPoints = outer;
		ship.innerTrackPoints = inner;
		ship.slowMotionCountText = Add<Text>("SlowText");
		player.dieParticles = Add<ParticleSystem>("DieParticles");
		player.enemyWaypoints1 = red;
		player.enemyWaypoints2 = green;
		player.enemy1 = red.gameObject;
		player.enemy2 = green.gameObject;
		player.scoreManager = score;
		player.titleGO = title.gameObject;

		// The planets scroll in one layer: three of each level's set, only the first set on.
		Parallax parallax = Add<Parallax>("Planets");
		// Both lists start empty. LevelTests later counts the active planets among _children.
		parallax._children = new List<Transform>();
		parallax._childrenWidth = new List<float>();
		parallax._leftOffset = Make("LeftOffset").transform;
		parallax._leftOffset.position = new Vector3(-50, 0);
		parallax._rightOffset = Make("RightOffset").transform;
		// LevelTests moves a planet to x −4.2 and expects it at this x of 6 a couple of frames
		// later.
		parallax._rightOffset.position = new Vector3(6, 0);
		SpriteRenderer[][] planets = new SpriteRenderer[4][];
		for (int level = 0; level < 4; level++) {
			planets[level] = new SpriteRenderer[3];
			for (int i = 0; i < 3; i++) {
				// Each planet is named by level and index, sits under the scrolling layer, and is
				// active only when level == 0.
				planets[level][i] = Add<SpriteRenderer>("Planet " + level + "-" + i, parallax.transform, level == 0);
				// The local positions are (4i − 2, 3 − 2i), giving (−2, 3), (2, 1) and (6, −1).
				// Every level's set uses the same three spots.
				planets[level][i].transform.localPosition = new Vector3(4 * i - 2, 3 - 2 * i);
			}
		}

		SceneTransition transition = Add<SceneTransition>("SceneTransition");
		transition.bgHolder = Make("Backgrounds");
		// Only Background 0 starts active. Status reports the index of the active background as
		// "scenery".
		transition.backgrounds = Enumerable.Range(0, 4).Select(i => Add<SpriteRenderer>("Background " + i, transition.bgHolder.transform, i == 0)).ToArray();
		transition.parallax = parallax;
		// The transition image starts inactive. LevelTests expects it on, tinted with the new
		// scene's colour, during a level change and off again 0.6 s later.
		transition.transitionImage = Add<Image>("Transition", null, false);
		// Set N of the scenery gets planets[N − 1].
		transition.bg1_plannet = planets[0];
		transition.bg2_plannet = planets[1];
		transition.bg3_plannet = planets[2];
		transition.bg4_plannet = planets[3];
		// There is one tint per scene. LevelTests expects colors[1] on the transition image when
		// level 2 begins.
		transition.colors = new[] { new Color(0.1f, 0.1f, 0.3f), new Color(0.3f, 0.1f, 0.1f), new Color(0.1f, 0.3f, 0.1f), new Color(0.3f, 0.3f, 0.1f) };
		transition._menuAnimator = new Animator[0];

		ChangeColorManager colors = Add<ChangeColorManager>("ChangeColorManager");
		// Index 0 is white, so the first ChangeColor paints the tracks with colors[1]. After index
		// 3 it wraps back to 0.
		colors.colors = new[] { new Color(1, 1, 1), new Color(1, 0.5f, 0.5f), new Color(0.5f, 1, 0.5f), new Color(0.5f, 0.5f, 1) };
		// These are the SpriteRenderers that Ring put on the two track objects.
		colors.spriteRenderers = new[] { outer[0].parent.renderer as SpriteRenderer, inner[0].parent.renderer as SpriteRenderer };

		LevelManager levels = Add<LevelManager>("LevelManager");
		// LevelTests reads the levelNumber parameter from this camera Animator.
		levels.mainCameraAnimator = camera.gameObject.AddComponent<Animator>();
		// These are the Animators that Ring added to each track object.
		levels.outerTrackAnimator = outer[0].parent.GetComponent<Animator>();
		levels.innerTrackAnimator = inner[0].parent.GetComponent<Animator>();
		levels.playerMovement = ship;
		levels.enemyMovementRed = red;
		levels.enemyMovementGreen = green;
		levels.levelUpText = Add<Text>("LevelUpText");
		levels.levelUpText.text = "Level 1";
		levels.levelUpTextAnimator = levels.levelUpText.gameObject.AddComponent<Animator>();
		levels.changeColorManager = colors;
		levels.sceneTransition = transition;
		player.levelManager = levels;

		GameManager game = Add<GameManager>("GameManager");
		// The pause button starts inactive. It is listed both among the objects hidden on start
		// and among those hidden later.
		GameObject pauseButton = Make("PauseButton", null, false);
		game.pauseGO = Make("PausePanel", null, false);
		game.pauseSprite = Blank("pause");
		game.playSprite = Blank("play");
		// The same Image is handed to InputAggregator.m_pause below. PauseReplayTests expects
		// playSprite on it while paused and pauseSprite after resuming.
		game.pauseImage = pauseButton.AddComponent<Image>();
		game.introductionGO = Make("Introduction");
		game.objectsForHiddenOnStart = new[] { pauseButton };
		game.backDieAnim = Add<Animator>("BackDie");
		game.objectsForHidden = new[] { pauseButton };
		// Game over shows this many seconds after death. RunTests finds the GameOverBG still off
		// right at death and on one second later.
		game.timeWaitingDieShow = 1f;
		game.scoreFinishTextAnim = score.scoreFinishText.gameObject.AddComponent<Animator>();
		game.highFinishTextAnim = score.highFinishText.gameObject.AddComponent<Animator>();
		game.replayFinishButton = Add<Animator>("ReplayButton");
		game.gameOverTextAnim = Add<Animator>("GameOverText");
		game.titleAnim = titleAnimator;
		game.gamoverTitle = gameOverTitleAnimator;
		game.parallax = parallax;
		game.enemy1 = red;
		game.enemy2 = green;
		game.GamoverBG = Make("GameOverBG", null, false);
		game.cb = Add<ChartboostExample>("Chartboost");
		// The tests expect the score and SLOW texts to be hidden on the title screen, during pause
		// and at game over, and shown while a run goes on.
		game.m_objects = new[] { score.scoreText.gameObject, ship.slowMotionCountText.gameObject };
		game.levelManager = levels;
		player.gameManager = game;

		InputAggregator input = Add<InputAggregator>("InputAggregator");
		input.playerMovement = ship;
		input.gameManager = game;
		input.player = player;
		// With isMouse on, Program's tap, hold and release go through Input.Press and
		// Input.Release. The touch test turns it off.
		input.isMouse = true;
		// RunTests expects the ship to stay put for 0.9 s after play and to have moved 1.1 s
		// later.
		input.timeBeforeGameStart = 1f;
		input.titleAnimations = letters;
		input.m_pause = game.pauseImage;
	}

	/// <summary>
	/// Sets the parent before the active flag. Status tests activeInHierarchy, so a child reads as
	/// off while its parent is off.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent);
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the new component so the caller can set its fields straight away.
	/// </summary>
	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	static Sprite Blank(string name) {
		return new Sprite { name = name };
	}

	/// <summary>
	/// A track object, with its animator and sprite, holding a ring of 16 waypoints about the centre.
	/// </summary>
	static Transform[] Ring(string name, float radius) {
		GameObject track = Make(name);
		// LevelManager later takes this Animator, and ChangeColorManager takes the SpriteRenderer.
		track.AddComponent<Animator>();
		track.AddComponent<SpriteRenderer>();
		Transform[] points = new Transform[16];
		for (int i = 0; i < points.Length; i++) {
			// The sixteen points are 22.5° apart, counterclockwise from angle 0. For example, i =
			// 4 gives π/2, the point (0, radius).
			double angle = i * Math.PI / 8;
			points[i] = Make(name + " point " + i, track.transform).transform;
			// The two-argument Vector3 leaves z at 0.
			points[i].position = new Vector3((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
		}
		return points;
	}

	static EnemyWaypoints Enemy(string name, Transform[] waypoints) {
		EnemyWaypoints enemy = Add<EnemyWaypoints>(name);
		enemy.gameObject.AddComponent<SpriteRenderer>();
		// Enemies get the same half scale as the ship.
		enemy.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		enemy.waypoints = waypoints;
		return enemy;
	}

	/// <summary>
	/// An animator and a two-frame sprite animation on an image.
	/// </summary>
	static Animator Animated(GameObject go, string name) {
		SpriteAnimation frames = go.AddComponent<SpriteAnimation>();
		// Frame " 2" comes before frame " 1", and the sprites play at 8 frames per second.
		frames.sprites = new[] { Blank(name + " 2"), Blank(name + " 1") };
		frames.framesPerSecond = 8;
		// The Animator is added after the SpriteAnimation and is returned to the caller.
		return go.AddComponent<Animator>();
	}
}
