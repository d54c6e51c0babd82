// The start: loads the game's scenes on the engine stand-in and reads one command a line from
// standard input, until the input ends or the game quits. Arguments: the scene to start in and the
// words reward, order and channel=NAME for the activity stand-in.
using System;
using UnityEngine;

Scenes.Begin(args);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	try
	{
		Scenes.Command(line);
	}
	catch (Exception e)
	{
		Console.WriteLine("error: " + e.Message);
	}
}
