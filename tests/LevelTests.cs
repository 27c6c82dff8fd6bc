/*
 * Drives a fresh Main through its typed commands and checks what each level-up changes: speeds,
 * sound, track colour, camera parameter, background and planet set. It also checks that the
 * scenery wraps around after four scenes, that the camera size and background scale follow the
 * screen, and that the planet layer scrolls, wraps planets and freezes on pause.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class LevelTests {

	[Fact]
	public void EachLevelSpeedsUpAndChangesTheScenery() {
		Fresh();
		LevelManager levels = Find<LevelManager>();
		SceneTransition scenery = Find<SceneTransition>();
		// With one second between levels, level 2 arrives soon after the run starts.
		levels.timeBetweenLevels = 1;
		Find<GameManager>().enemy1.SetRandomPos(4);
		Do("play", "wait 1.9");
		// Each "wait 0" still steps one frame, since Run steps at least one.
		while (levels.levelUpText.text == "Level 1") {
			Do("wait 0");
		}
		Assert.Equal("Level 2", levels.levelUpText.text);
		// The level-up step is a quarter of the starting speed: 3 + 3/4 = 3.75.
		Assert.Equal(new[] { 3.75f, 3.75f, 3.75f }, new[] { levels.playerMovement.speed, levels.enemyMovementRed.speed, levels.enemyMovementGreen.speed });
		Assert.Contains(Find<SoundManager2>().levelUp, Find<SoundManager2>().audio.played);
		Assert.Equal(2, levels.mainCameraAnimator.parameters["levelNumber"]);
		// The first ChangeColor moves from index 0 to 1.
		Assert.All(levels.changeColorManager.spriteRenderers, r => Assert.Equal(levels.changeColorManager.colors[1], r.color));
		Assert.Equal(scenery.colors[1], scenery.transitionImage.color);
		Assert.True(scenery.transitionImage.gameObject.activeSelf);
		Assert.All(scenery.bg1_plannet, p => Assert.False(p.gameObject.activeSelf));
		Assert.All(scenery.bg2_plannet, p => Assert.True(p.gameObject.activeSelf));
		Assert.Equal(scenery.bg1_plannet.Select(p => p.transform.position), scenery.bg2_plannet.Select(p => p.transform.position));

		Do("wait 0.6");
		// After 0.6 s only background 1 is on, and the transition image is gone.
		Assert.Equal(new[] { false, true, false, false }, scenery.backgrounds.Select(b => b.gameObject.activeSelf));
		Assert.False(scenery.transitionImage.gameObject.activeSelf);
		Do("wait 0.5");
		// One more second of level time, counted from level 2, brings level 3.
		Assert.Equal("Level 3", levels.levelUpText.text);
	}

	[Fact]
	public void TheSceneryCyclesThroughFourAndBack() {
		Fresh();
		SceneTransition scenery = Find<SceneTransition>();
		// These are the expected background indices after each change; the fourth wraps to 0.
		foreach (int level in new[] { 1, 2, 3, 0 }) {
			scenery.ChangeScene();
			Do("wait 0.6");
			Assert.Equal(level, scenery.backgrounds.ToList().FindIndex(b => b.gameObject.activeSelf));
			// Each set has three planets, so three children should be active.
			Assert.Equal(new[] { scenery.bg1_plannet, scenery.bg2_plannet, scenery.bg3_plannet, scenery.bg4_plannet }[level].Length, scenery.parallax._children.Count(c => c.gameObject.activeSelf));
			Assert.False(scenery.transitionImage.gameObject.activeSelf);
		}
	}

	[Theory]
	[InlineData(480, 800, 5.7f, 1f)]
	[InlineData(768, 1024, 6.3f, 1f)]
	[InlineData(768, 1136, 5.7f, 1f)]
	[InlineData(800, 1280, 6.3f, 1.2f)]
	public void TheCameraAndBackgroundsFitTheScreen(int width, int height, float size, float scale) {
		Fresh();
		Screen.width = width;
		Screen.height = height;
		Do("replay");
		Assert.Equal(size, Camera.main.orthographicSize);
		Assert.Equal(scale, Find<SceneTransition>().backgrounds[0].transform.localScale.x, 3);
	}

	[Fact]
	public void PlanetsScrollLeftWrapAndStopOnPause() {
		Fresh();
		Parallax parallax = Find<Parallax>();
		// 1.1 s gets past the one-second wait before the run starts.
		Do("play", "wait 1.1");
		float x = parallax.transform.position.x;
		Do("wait 0.5");
		// 0.5 s moves the layer one unit left, about 2 units a second, compared to one decimal.
		Assert.Equal(x - 1, parallax.transform.position.x, 1);
		Transform planet = parallax._children[0];
		planet.position = new Vector3(-4.2f, 0);
		// "wait 0.04" rounds to two frames. A planet placed at x −4.2 should by then be back at
		// the right offset.
		Do("wait 0.04");
		Assert.Equal(parallax._rightOffset.position.x, planet.position.x, 0);

		Do("pause");
		x = parallax.transform.position.x;
		Do("wait 1");
		Assert.Equal(x, parallax.transform.position.x);
	}
}
