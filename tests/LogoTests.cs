/*
 * Runs the logo scene: after a tap the logo stays past 1 s, then by 3 s the movie has played and
 * MainMenu is loaded. Tapping when the logo panel is already inactive goes straight to MainMenu
 * without the movie.
 */
using UnityEngine;
using Xunit;

public class LogoTests
{
	[Fact]
	public void LogoFadesThenMovieThenMainMenu()
	{
		Game game = new Game("Logo");
		game.Do("tap", "wait 1");
		Assert.Equal("Logo", game.Scene);
		game.Do("wait 2");
		Assert.Contains("[device] play movie Moive.mp4", game.Log);
		Assert.Equal("MainMenu", game.Scene);
	}

	[Fact]
	public void TapOnceTheLogoIsGoneSkipsToMainMenu()
	{
		Game game = new Game("Logo");
		GameObject.Find("UI Root/Camera/LoGoPanel").SetActive(false);
		game.Do("tap");
		Assert.Equal("MainMenu", game.Scene);
		Assert.DoesNotContain("play movie", game.Log);
	}
}
