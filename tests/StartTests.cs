/*
 * Checks that a fresh Main opens on the title with its animation running, the run's texts hidden
 * and the enemies on their start waypoints, and that a second without play changes nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class StartTests {

	[Fact]
	public void MainStartsOnTheTitleWithNothingMoving() {
		Fresh();
		GameManager game = Find<GameManager>();
		Assert.True(game.titleAnim.GetComponent<SpriteAnimation>().enabled);
		Assert.False(game.gamoverTitle.GetComponent<SpriteAnimation>().enabled);
		Assert.True(Find<Player>().titleGO.activeSelf);
		Assert.All(game.m_objects, o => Assert.False(o.activeSelf));
		Assert.Equal("SLOW: 3", Find<PlayerMovement>().slowMotionCountText.text);
		Assert.Contains(game.enemy1.transform.position, game.enemy1.waypoints.Skip(4).Take(3).Select(w => w.position));
		Assert.Contains(game.enemy2.transform.position, game.enemy2.waypoints.Skip(8).Select(w => w.position));

		string before = Program.Status();
		// Without play, a second of frames leaves every status field as it was.
		Do("wait 1");
		Assert.Equal(before, Program.Status());
	}
}
