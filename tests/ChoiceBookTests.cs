/*
 * Checks that tapping a book in ChoiceBook stores its name and number in PlayerPrefs and opens
 * ChoiceLevel with that book's module requirements, and that BackButton returns to SeconedMenu.
 */
using UnityEngine;
using Xunit;

public class ChoiceBookTests
{
	[Fact]
	public void ChoosingABookSavesItAndOpensItsModules()
	{
		Game game = new Game("ChoiceBook");
		game.Do("tap Book2");
		Assert.Equal("ChoiceLevel", game.Scene);
		Assert.Equal("Book2", PlayerPrefs.GetString("ChoiceBook"));
		Assert.Equal(2, PlayerPrefs.GetInt("ChoiceBookNum"));
		Assert.Equal("BOOK 2-Module2 听力完成度达到30%", game.Text("UI Root/Scroll View/Module3/LOCKED/LevelPassLabel1"));
	}

	[Fact]
	public void BackGoesToThePlayerMenu()
	{
		Game game = new Game("ChoiceBook");
		game.Do("tap BackButton");
		Assert.True(game.Reached("SeconedMenu"));
	}
}
