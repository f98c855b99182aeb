/*
 * Main loads the scene and runs one frame so its components wake, then gives the cloud-save
 * manager a handler that prints loaded data as text. Each input line is echoed, split into words
 * and passed to Run, which picks a case by the first word, or by the first two for music, sound
 * and wind, and calls one scene component. A line that Run rejects or that fails to parse prints
 * the command list.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays Unity's part: loads the scene, runs the first frame, then runs each command typed on standard
/// input, one a line, followed by one frame.
/// </summary>
public static class Program {

    private const string COMMANDS = "commands: login | achievements | round SCORE STARS FLOWERS | ad | rewarded | save TEXT | load | delete\n"
        + "  music menu|game|stop | sound on|off | star | flower | magnet | click | bloom | rocks | bats X Y\n"
        + "  wind on|off SECONDS | pause | resume | prepare | state Menu|Prepared|Running|Paused|Killed | camera Y\n"
        + "  lines [show|hide] | character N | colors [default|selected] | background | wait SECONDS | quit";

    private static Scene scene;

    public static void Main() {
        // Invariant culture makes float.Parse read "1.5" with a dot, and makes numbers print that
        // way, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        scene = Scene.Load();
        // This first frame wakes the scene's components, so Game.Social, Settings and Camera are
        // set before any command reads them.
        PlayerLoop.RunFrame(Scene.FRAME);
        scene.CloudSave.Initialize((data) => Console.WriteLine("cloud save loaded: " + Encoding.UTF8.GetString(data)));

        string line;
        // Input ends at end of stream or at a line that trims to quit; quit never reaches Run and
        // runs no frame.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            Console.WriteLine("> " + line);
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            bool known;
            try {
                // rest is the trimmed line without its first word, e.g. "save  a b " gives rest "a
                // b"; inner spaces stay.
                known = words.Length > 0 && Run(words, line.Trim().Substring(words[0].Length).Trim());
            } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
                // A bad number, a missing argument (words[1] past the end) or an unknown GameState
                // name from Enum.Parse counts as an unknown command.
                known = false;
            }
            if (!known) {
                Console.WriteLine(COMMANDS);
            }
            // A frame runs after every line, known or not.
            PlayerLoop.RunFrame(Scene.FRAME);
        }
    }

    /// <summary>
    /// Returns false when no case matches or a lines/colors argument is unknown, so Main prints the
    /// command list.
    /// </summary>
    private static bool Run(string[] words, string rest) {
        AudioController audio = scene.Audio;
        // For three commands the key takes the second word: "wind on 2" selects "wind on" and
        // reads its seconds from words[2].
        switch (words[0] + (words[0] == "music" || words[0] == "sound" || words[0] == "wind" ? " " + words[1] : "")) {
            case "login": Game.Social.LogIn((success) => Console.WriteLine("logged in: " + success)); break;
            case "achievements": scene.Achievements.ShowAchievements(); break;
            case "round":
                // Arguments are score, stars and flowers in that order, passed straight to
                // GameEndedHandler.
                scene.Achievements.GameEndedHandler(new ProfileManager.RoundReport { score = int.Parse(words[1]), stars = int.Parse(words[2]), flowers = int.Parse(words[3]) });
                break;
            case "ad": Console.WriteLine("ad shown: " + scene.Ads.CanShowAd(() => Console.WriteLine("ad closed"))); break;
            case "rewarded":
                Console.WriteLine("rewarded ad ready: " + scene.Ads.IsRewardedAdReady());
                Console.WriteLine("rewarded ad shown: " + scene.Ads.ShowRewardedAd(() => Console.WriteLine("rewarded"), () => Console.WriteLine("closed without reward")));
                break;
            // The whole rest of the line is saved, so "save hello world" stores the eleven UTF-8
            // bytes of "hello world".
            case "save": scene.CloudSave.Save(Encoding.UTF8.GetBytes(rest)); break;
            case "load": scene.CloudSave.Load(); break;
            case "delete": scene.CloudSave.Delete(); break;
            case "music menu": audio.PlayMenuMusic(); break;
            case "music game": audio.PlayGameMusic(); break;
            case "music stop": audio.StopMusic(); break;
            case "sound on": Game.Settings.SoundEnabled = true; break;
            case "sound off": Game.Settings.SoundEnabled = false; break;
            case "star": audio.PlayStarCollected(); break;
            case "flower": audio.PlayFlowerCollected(); break;
            case "magnet": audio.PlayMagnetActivation(); break;
            case "click": audio.PlayButtonClick(); break;
            case "bloom": audio.PlayFlowerBloom(); break;
            case "rocks": audio.PlayFallingRocks(); break;
            case "bats": audio.PlayBatsFlying(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0f)); break;
            case "wind on": audio.PlayPowerJumpWind(float.Parse(words[2])); break;
            case "wind off": audio.StopPowerJumpWind(float.Parse(words[2])); break;
            case "pause": audio.SetPausedSound(); break;
            case "resume": audio.SetNormalSound(); break;
            case "prepare": Game.PrepareGame(); break;
            // Enum.Parse here is case-sensitive, so "running" throws and the list prints; the
            // setter posts even an unchanged state.
            case "state": Game.State = Enum.Parse<GameState>(words[1]); break;
            case "camera": Game.Camera.Rigidbody2D.position = new Vector2(Game.Camera.Rigidbody2D.position.x, float.Parse(words[1])); break;
            case "lines":
                // With no argument the lines are only listed; show or hide act first, and then
                // each line's start y and end are listed.
                if (rest == "show") {
                    scene.Lines.ShowLines();
                } else if (rest == "hide") {
                    scene.Lines.HideLines();
                } else if (rest != "") {
                    return false;
                }
                foreach (BackgroundLines lines in scene.Lines.CurrentLines) {
                    Console.WriteLine(string.Format("{0}: {1:F2} to {2:F2}", lines.gameObject.name, lines.transform.position.y, lines.EndPosition));
                }
                break;
            case "character": Game.Settings.SelectedCharacter = int.Parse(words[1]); break;
            case "colors":
                if (rest == "default") {
                    scene.Colors.SetDefault();
                } else if (rest == "selected") {
                    scene.Colors.SetCharacterColors();
                } else if (rest != "") {
                    return false;
                }
                // Each material made by Scene is listed; its stripes colour is printed only when
                // it differs from default(Color).
                foreach (Material material in scene.Materials) {
                    Color stripes = material.GetColor("_StripesColor");
                    Console.WriteLine(material.name + ": " + material.color + (stripes.Equals(default(Color)) ? "" : ", stripes " + stripes));
                }
                Console.WriteLine("jump indicator rock: " + scene.Colors.JumpIndicatorRock + ", ice: " + scene.Colors.JumpIndicatorIce);
                break;
            case "background":
                scene.Colors.UpdateBackground();
                Console.WriteLine("background: " + scene.BackgroundMaterial.color);
                break;
            // Runs extra frames: wait 0.5 runs 30 frames of 1/60 s.
            case "wait": Scene.Wait(float.Parse(words[1])); break;
            default: return false;
        }
        if (words[0] == "music") {
            Console.WriteLine("current music: " + audio.currentMusic);
        }
        return true;
    }
}
