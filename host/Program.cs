// The example that does Unity's part: registers the scene table, loads the first scene
// and runs frames until the program quits or the frame count on the command line runs out.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
		SceneTable.register();
		Application.LoadLevel(Preferences.sceneNameSplashScreen);
		int ran = Engine.Run(frames);
		Console.WriteLine("Host: " + ran + " frames run, last scene loaded: " + (Engine.loadedScenes.Count > 0 ? Engine.loadedScenes[Engine.loadedScenes.Count - 1] : "none"));
		return 0;
	}
}
