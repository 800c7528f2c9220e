// The start through the bootstrap scene (JOBS.md J2): BGSceneLoader shows the trailer on the first launch, Skip loads the game;
// with a saved login the next launch goes straight to the game.
using System;
using UnityEngine;
using Xunit;

public class TrailerJobsTests : IDisposable
{
	readonly GameRun game = new GameRun();
	public void Dispose() { game.Dispose(); }

	// J2: the first launch plays the trailer's subtitles and Skip loads the game; the second (BGLogin saved) skips the trailer.
	[Fact]
	public void TheFirstLaunchShowsTheTrailerAndSkipLoadsTheGameThenTheNextGoesStraightToIt()
	{
		game.Boot();
		Player.Wait(5, false);
		Assert.Equal("Trailer", Application.loadedLevelName);
		Assert.Contains("Subtitle \"In all of us\"", game.Do("show"));
		game.Do("click Skip");
		Assert.Equal("Game", Application.loadedLevelName);
		game.Loaded();
		// Skip's load of the game signs up, which saves BGLogin for the next launch.
		Assert.Single(game.Received("BGRequest:requestSIGN_UP"));

		game.Boot();
		// With a login saved, one frame is enough to be in the game, and no Skip button is ever
		// made.
		Player.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Skip"));
		game.Loaded();
		// Received spans both launches: one sign-in after the sign-up, plus one from the second
		// launch.
		Assert.Equal(2, game.Received("BGRequest:requestSIGN_IN").Length);
	}
}
