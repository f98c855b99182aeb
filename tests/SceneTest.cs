/*
 * Base for the scene tests. Each instance loads a fresh Scene and runs one frame, so Awake and
 * Start have run before the test body. It provides helpers to capture console output, to log in
 * while ignoring the result, and to read reported achievement progress by id. Parallel runs are
 * disabled because Console, Time and the player loop's lists are static and shared between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a freshly loaded scene that has run its first frame.
/// </summary>
public abstract class SceneTest {

    /// <summary>
    /// Field initializers run before the constructor body, so the scene is loaded before the first
    /// frame runs.
    /// </summary>
    protected readonly Scene scene = Scene.Load();

    protected SceneTest() {
        PlayerLoop.RunFrame(Scene.FRAME);
    }

    protected static string Output(Action action) {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try {
            action();
        } finally {
            // The console is restored even if the action throws, so later tests write to the real
            // output again.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static void LogIn() {
        Game.Social.LogIn((success) => { });
    }

    protected static Dictionary<string, double> Reported() {
        Dictionary<string, double> reported = new Dictionary<string, double>();
        // The dictionary is filled only if the platform calls back before LoadAchievements
        // returns; a later callback would leave it empty here.
        Social.LoadAchievements((achievements) => {
            foreach (var achievement in achievements) {
                reported[achievement.id] = achievement.percentCompleted;
            }
        });
        return reported;
    }
}
