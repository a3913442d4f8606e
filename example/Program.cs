// The start: plays the game through the host, one command a line from standard input.
new Host().Run(System.Console.In);
