// "Gameplay_Stadium 1": the match screens (StadiumScreens.cs) and the match's objects (StadiumPlay.cs).
public static partial class Scenes
{
	[Scene("Gameplay_Stadium 1")]
	static void Stadium()
	{
		StadiumPlay();
		StadiumScreens();
	}
}
