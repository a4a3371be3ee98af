using System;
using UnityEngine;

// Starts the game at the menu, then plays one typed command a line until quit or the end of input.
var quit = false;
Application.quitting += () => quit = true;
Scenes.Start();
for (string line; !quit && (line = Console.ReadLine()) != null;)
	Commands.Run(line);
