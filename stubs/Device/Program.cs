// Stand-in for the phone: starts the app from its MainLauncher activity, prints the screen, then
// takes one command a line from standard input until the input ends (the commands: README.md).
using System;

var phone = new PhoneStandIn.Phone();
Console.Write(phone.Start());
for (string line; (line = Console.ReadLine()) != null;)
{
	if (line.Trim().Length == 0)
		continue;
	Console.WriteLine("> " + line);
	Console.Write(phone.Run(line));
}
