// The start: the host's part for the game, reading its commands from standard input.
using System;

Host.Run(Console.In, Console.Out);
