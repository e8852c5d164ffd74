// The start: does the host's part. Loads the Title scene, then reads commands from standard input:
//   <object> <method> [arg]   a tap: sends the method to an active object, then runs one frame
//   open <prefab> [status]    instantiates a prefab that the full game's other scripts open,
//                             setting the status that they set first
//   wait <seconds>            runs frames
//   look                      prints what the screen shows
// The save folder is the argument (default "save"). At end of input PlayerPrefs are saved.
using System;
using System.Globalization;
using UnityEngine;

Host.Reset(args.Length > 0 ? args[0] : "save");
TitleScene.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
	var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	Console.WriteLine("> " + line);
	if (words[0] == "look") TitleScene.Look();
	else if (words[0] == "wait") Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
	else if (words[0] == "open" && TitleScene.Prefabs.ContainsKey(words[1]))
	{
		// The status that the script opening it sets first, such as CLEAR for StageClear.
		if (words.Length > 2)
			GameObject.Find("GameManager").GetComponent<GameManager>().gameStatus = Enum.Parse<GameManager.GAME_STATUS>(words[2]);
		TitleScene.Open(words[1]);
	}
	else
	{
		var target = TitleScene.Find(words[0]);
		if (target == null || words.Length < 2) Console.WriteLine("no such object or method: " + line);
		else TitleScene.Tap(target, words[1], words.Length > 2 ? words[2] : null);
	}
}
Host.Stop();
