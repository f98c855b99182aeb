/*
 * Checks AudioController through the named audio sources the scene records. It looks at which clip
 * each source plays, at their pitch, volume and position, and at the mixer snapshots and master
 * volume written to the console. It also checks the rules that skip restarting the same music,
 * skip a star sound that comes too soon after the last, and keep the bats clip on the third.
 */
using UnityEngine;
using Xunit;

public class AudioTests : SceneTest {

    [Fact]
    public void MusicPlaysAndStops() {
        scene.Audio.PlayMenuMusic();
        Assert.StartsWith("Menu Music", scene.Audio.currentMusic);
        Assert.Equal(scene.Audio.currentMusic, scene.Sources["music"].clip.name);
        scene.Audio.PlayGameMusic();
        Assert.StartsWith("Game Music", scene.Sources["music"].clip.name);
        scene.Audio.StopMusic();
        // StopMusic does not stop at once; 1.1 seconds later the music source is no longer
        // playing.
        Scene.Wait(1.1f);
        Assert.False(scene.Sources["music"].isPlaying);
    }

    [Fact]
    public void SoundEffectsPlay() {
        AudioController audio = scene.Audio;
        audio.PlayStarCollected();
        // Only a range is asserted, so the star pitch may change from call to call within 0.9 to
        // 1.1.
        Assert.InRange(scene.Sources["star"].pitch, 0.9f, 1.1f);
        audio.PlayBatsFlying(new Vector3(3f, 4f, 0f));
        // The bats source is moved to the given point, so y is 4 from (3, 4, 0).
        Assert.Equal(4f, scene.Sources["bats"].transform.position.y);
        audio.PlayFlowerCollected();
        audio.PlayMagnetActivation();
        audio.PlayButtonClick();
        audio.PlayFlowerBloom();
        audio.PlayFallingRocks();
        foreach (string sound in new[] { "star", "bats", "flower", "magnetActivation", "click", "flowerBloom", "fallingRocks" }) {
            Assert.True(scene.Sources[sound].isPlaying, sound);
        }
        audio.PlayPowerJumpWind(1f);
        Scene.Wait(0.5f);
        // The volume is read mid-fade: half a second after PlayPowerJumpWind(1f) it sits near
        // half, and within 0.6 seconds of StopPowerJumpWind(1f) the source has stopped.
        Assert.InRange(scene.Sources["wind"].volume, 0.4f, 0.6f);
        audio.StopPowerJumpWind(1f);
        Scene.Wait(0.6f);
        Assert.False(scene.Sources["wind"].isPlaying);
    }

    [Fact]
    public void PausedAndNormalSoundTakeTheirSnapshots() {
        // Snapshot changes show only in the console text that Output captures.
        Assert.Contains("to snapshot Paused", Output(scene.Audio.SetPausedSound));
        Assert.Contains("to snapshot Normal", Output(scene.Audio.SetNormalSound));
    }

    [Fact]
    public void SoundOffMutesAndStopsTheMusicAndSoundOnRestartsIt() {
        scene.Audio.PlayGameMusic();
        // Sound is switched through the Settings property. Off logs -80 and stops the music; on
        // logs 0 and restarts the game music that was playing.
        Assert.Contains("Master Volume = -80", Output(() => Game.Settings.SoundEnabled = false));
        Assert.False(scene.Sources["music"].isPlaying);
        Assert.Contains("Master Volume = 0", Output(() => Game.Settings.SoundEnabled = true));
        Assert.StartsWith("Game Music", scene.Sources["music"].clip.name);
        Assert.True(scene.Sources["music"].isPlaying);
    }

    [Fact]
    public void TheSameMusicAlreadyPlayingIsNotRestarted() {
        scene.Audio.PlayMenuMusic();
        // A second PlayMenuMusic while the same track plays logs no line containing plays, so the
        // track is not restarted.
        Assert.DoesNotContain("plays", Output(scene.Audio.PlayMenuMusic));
    }

    [Fact]
    public void AStarWithinTheMinimumDelayPlaysNothing() {
        scene.Audio.PlayStarCollected();
        // Two star sounds with no frame between fall within the minimum delay, so the second
        // writes nothing at all.
        Assert.Equal("", Output(scene.Audio.PlayStarCollected));
    }

    [Fact]
    public void TheBatsClipsStopAtTheLastOne() {
        string clips = "";
        for (int i = 0; i < 4; i++) {
            scene.Audio.PlayBatsFlying(new Vector3());
            clips += scene.Sources["bats"].clip.name + ";";
        }
        // Four calls give Bats 1, 2, 3 and then 3 again: each call moves to the next clip and
        // stops at the last one.
        Assert.Equal("Bats 1;Bats 2;Bats 3;Bats 3;", clips);
    }
}
