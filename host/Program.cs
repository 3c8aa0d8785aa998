// The start: does the engine's part for the game's scripts. It registers and loads the scenes,
// then reads commands from standard input until it ends (see README).
using System;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.In.ReadLine()) != null) Commands.Run(line, Console.Out);
        Commands.WaitForSave();
        return 0;
    }
}
