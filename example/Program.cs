// The start program: builds the scene, lets the game set itself up, then reads commands from
// standard input or from the file named as the argument.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        Scene.Build();
        Commands.Frames(3);
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            try
            {
                Commands.Run(line);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }
}
