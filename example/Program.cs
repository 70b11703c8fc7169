using System;
using UnityEngine;

// Opens the scene named by the argument (default 0) and feeds standard input to the host, one
// command a line, until the input ends or the game quits.
Host host = new Host(Console.Out, "prefs.txt");
host.Open(args.Length > 0 ? args[0] : "0");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) host.Run(line);
if (!Engine.quit) Application.Quit();
