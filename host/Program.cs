// The host: does the engine's part of starting the game, loading scenes and prefabs, and running frames on typed commands.
using System;
using UnityEngine.StandIn;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			Scenes.Register();
			Engine.LoadSceneNow(args.Length > 0 ? args[0] : "TORTELIO");
			string line;
			while ((line = Console.ReadLine()) != null)
				if (!Commands.Run(line)) break;
		}
	}
}
