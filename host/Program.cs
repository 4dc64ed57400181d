// The start: plays Unity's part. Builds scene First, runs the frame loop and reads typed commands.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        // The scene is built before the first command is read, so commands find its objects.
        Scenes.Start();
        Commands.Run(Console.In, Console.Out);
    }
}
