/*
 * Starts the loading page with a scene name held in StaticVariables, then checks that this scene
 * loads, the page is gone, and UserDetails survives with its Instance set.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoadingPageOpensTheHeldSceneAndOnlyKeptObjectsSurvive()
	{
		Kit.Fresh("LoadingPage");
		Engine.Register("Target", () => new GameObject("InTarget"));
		StaticVariables._sSceneToLoad = "Target";
		Kit.Run(0.1f);
		Assert.Equal("Target", Engine.ActiveScene);
		Assert.NotNull(Kit.Find("InTarget"));
		Assert.Null(Kit.Find("LoadingPage"));
		Assert.NotNull(Kit.Find("UserDetails"));
		Assert.NotNull(UserDetails.Instance);
	}
}
