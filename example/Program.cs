/*
 * Runs each input line until end of input, printing an exception's message instead of stopping.
 */
using System;

Console.WriteLine("Commands: wait SECONDS | OBJECT METHOD [ARG] | slide OBJECT VALUE | enter OBJECT TRIGGER | exit OBJECT TRIGGER | show OBJECT");
Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Host.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}
