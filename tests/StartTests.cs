using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void splashFadesInAndOutThenLoadsTheMainMenu()
	{
		Application.LoadLevel(Preferences.sceneNameSplashScreen);
		Assert.NotNull(GameObject.Find("S_SplashScreen").GetComponent<SplashScreen>());

		runUntil(() => Engine.loadedScenes.Contains(Preferences.sceneNameMainMenuScene));

		Assert.Null(GameObject.Find("S_SplashScreen"));
		Assert.NotNull(GameObject.Find("S_MainMenu"));
	}
}
