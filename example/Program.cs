using System;
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: does Unity's part as host. It builds the main menu (scene 0) from the game's classes, runs it,
// presses slot 1's button and runs on until the hub (scene 1) is active.
public static class Program
{
    public static int Main()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_DATA_PATH")))
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(Directory.GetCurrentDirectory(), "game-data"));
        Engine.Reset();
        Engine.RegisterScene(0, MenuScene.Build);
        Engine.LoadScene(0);
        Engine.Frames(2);
        for (int slot = 1; slot <= 3; slot++) Console.WriteLine(MenuScene.Describe(slot));
        MenuScene.Menu.Save1.GetComponent<Button>().onClick.Invoke();
        bool reached = Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 10f);
        Console.WriteLine("active scene: " + SceneManager.GetActiveScene().name);
        return reached ? 0 : 1;
    }
}
