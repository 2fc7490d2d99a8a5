/*
 * Runs a Host that prints with Console.WriteLine and reads standard input.
 */
using System;

public static class Program
{
    public static void Main()
    {
        new Host(Console.WriteLine).Run(Console.In);
    }
}
