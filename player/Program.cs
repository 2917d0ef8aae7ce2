using System;
using UnityEngine;

// The start: the game runs on the engine stand-in, and each line typed is one command.
Player.Start("playerprefs.txt");
Console.WriteLine(Player.Commands);
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
    Player.Run(line);
