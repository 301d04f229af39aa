using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		EngineHost.NewScene();
		string scene = args.Length > 0 ? args[0] : "game";
		if (scene == "game") GameScene.Build();
		else if (scene == "framework") FrameworkScene.Build();
		else
		{
			var fields = new Dictionary<string, string>();
			for (int i = 1; i < args.Length; i++)
			{
				int eq = args[i].IndexOf('=');
				if (eq > 0) fields[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
			}
			ComponentScene.Build(scene, fields);
		}
		EngineHost.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Commands.Execute(line, Console.Out)) return;
		EngineHost.Quit();
	}
}
