/*
 * Runs the game on the console's input and output and returns its exit code.
 */
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			return Game.Run(args, Console.In, Console.Out);
		}
	}
}
