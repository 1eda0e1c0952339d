// Starts the game on the engine stand-in with the Main scene and reads the player's commands from
// standard input, one a line (see README.md).
using System;

Player.Start();
string line;
while ((line = Console.ReadLine()) != null && Player.Do(line))
{
}
