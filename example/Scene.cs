/*
 * Builds the game's objects in one call: Load clears the player loop, creates each GameObject with
 * its components, and fills their serialized fields through Set, which writes them by reflection.
 * Helpers make placeholder characters, achievements, clips, line prefabs, audio sources and
 * materials, and record sources and materials in Sources and Materials for printing. Every field
 * is filled right after AddComponent and before any frame runs, so each Awake sees it set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Builds the game's scene as Unity loads it: the real components with their inspector values, private
/// serialized fields set by reflection as Unity's loader sets them. Art is blank named placeholders.
/// </summary>
public class Scene {

    /// <summary>
    /// One frame at 60 frames a second; Wait turns seconds into whole frames of this length.
    /// </summary>
    public const float FRAME = 1f / 60f;

    public AchievementsController Achievements;
    public Achievement[] AchievementList;
    public AdsManager Ads;
    public CloudSaveManager CloudSave;
    public AudioController Audio;
    public BackgroundLinesManager Lines;
    public ColorsManager Colors;
    public Material BackgroundMaterial;
    /// <summary>
    /// Holds only materials made by NewMaterial (rock and colour materials); BackgroundMaterial is
    /// kept apart.
    /// </summary>
    public readonly List<Material> Materials = new List<Material>();
    /// <summary>
    /// Keyed by the name given to Source, e.g. "star", "music" or "wind".
    /// </summary>
    public readonly Dictionary<string, AudioSource> Sources = new Dictionary<string, AudioSource>();

    /// <summary>
    /// Unloads the scene that is there, as Unity does, and loads this one; it wakes on the next frame.
    /// </summary>
    public static Scene Load() {
        PlayerLoop.Unload();
        Scene scene = new Scene();

        Game game = new GameObject("Game").AddComponent<Game>();
        ProfileManager profile = new GameObject("Profile").AddComponent<ProfileManager>();
        // There are three characters, so GetCharacter takes indexes 0 to 2 and SelectedCharacter
        // should stay in that range.
        Set(profile, "characters", new[] { Character(0.2f, 0.8f, 0.3f), Character(0.9f, 0.3f, 0.3f), Character(0.3f, 0.4f, 0.9f) });
        GameObject cameraObject = new GameObject("Camera");
        cameraObject.AddComponent<Rigidbody2D>();
        // Rigidbody2D and Camera come before CameraController, whose Awake fetches both; size 5
        // gives CameraSize.Height 10.
        cameraObject.AddComponent<Camera>().orthographicSize = 5f;
        CameraController cameraController = cameraObject.AddComponent<CameraController>();
        scene.BackgroundMaterial = new Material { name = "Background" };
        // background is public, so it is assigned directly; Set returns the Background it filled.
        cameraController.background = Set(new GameObject("Background").AddComponent<Background>(), "material", scene.BackgroundMaterial);
        Set(game, "profile", profile);
        Set(game, "cameraController", cameraController);

        scene.Achievements = new GameObject("Achievements").AddComponent<AchievementsController>();
        // With these targets, a round of 10 stars gives the stars achievement 10 / 20 = 0.5 from
        // Achievement.Check.
        scene.AchievementList = new[] {
            NewAchievement("Collect 20 stars", "achievement_stars", Achievement.RoundCount.Stars, 20),
            NewAchievement("Collect 5 flowers", "achievement_flowers", Achievement.RoundCount.Flowers, 5),
            NewAchievement("Score 500", "achievement_score", Achievement.RoundCount.Score, 500),
        };
        Set(scene.Achievements, "achievements", scene.AchievementList);

        scene.Ads = new GameObject("Ads").AddComponent<AdsManager>();
        Set(scene.Ads, "androidAdMobId", "android-interstitial");
        Set(scene.Ads, "androidAdMobRewardedId", "android-rewarded");

        scene.CloudSave = new GameObject("Cloud Save").AddComponent<CloudSaveManager>();

        AudioController audio = scene.Audio = new GameObject("Audio").AddComponent<AudioController>();
        Set(audio, "mixer", new AudioMixer { name = "Mixer" });
        Set(audio, "normalSnapshot", new AudioMixerSnapshot { name = "Normal" });
        Set(audio, "pausedSnapshot", new AudioMixerSnapshot { name = "Paused" });
        // Music and wind get fading sources; each of these objects carries both an AudioSource and
        // an AdvancedAudioSource.
        Set(audio, "musicAudioSource", scene.FadingSource("music"));
        Set(audio, "powerJumpWindAudioSource", scene.FadingSource("wind"));
        Set(audio, "menuMusicAudioClips", new List<AudioClip>(Clips("Menu Music", 2)));
        Set(audio, "gameMusicAudioClips", new List<AudioClip>(Clips("Game Music", 2)));
        Set(audio, "starAudioClips", Clips("Star", 2));
        Set(audio, "batsAudioClips", Clips("Bats", 3));
        Set(audio, "fallingRocksAudioClips", Clips("Falling Rocks", 3));
        Set(audio, "starPitchVariation", 0.1f);
        Set(audio, "starPitchVariationTime", 0.5f);
        Set(audio, "starMinDelay", 0.05f);
        foreach (string sound in new[] { "star", "flower", "bats", "click", "flowerBloom", "fallingRocks", "magnetActivation" }) {
            // Field names are built from the short name, e.g. "flowerBloom" fills
            // flowerBloomAudioSource.
            Set(audio, sound + "AudioSource", scene.Source(sound));
        }

        scene.Lines = new GameObject("Background Lines").AddComponent<BackgroundLinesManager>();
        // Prefab heights are 8, 10 and 12; a Lines B instance at y = 3 ends at 13.
        Set(scene.Lines, "backgroundLines", new List<GameObject> { LinesPrefab("Lines A", 8f), LinesPrefab("Lines B", 10f), LinesPrefab("Lines C", 12f) });

        scene.Colors = new GameObject("Colors").AddComponent<ColorsManager>();
        Set(scene.Colors, "rockMaterials", new[] { scene.NewMaterial("rock"), scene.NewMaterial("rock2") });
        foreach (string material in new[] { "lightRock", "rockLine", "ice", "darkIce", "iceSide", "waterfall" }) {
            // "lightRock" fills lightRockMaterial, and so on for the six names.
            Set(scene.Colors, material + "Material", scene.NewMaterial(material));
        }
        return scene;
    }

    public static void Wait(float seconds) {
        // The frame count is rounded: 0.5 s gives 30 frames, 0.01 s gives 0.6, rounded to 1, and
        // 0.005 s gives 0.
        for (int i = 0; i < Math.Round(seconds / FRAME); i++) {
            PlayerLoop.RunFrame(FRAME);
        }
    }

    private static T Set<T>(T target, string field, object value) {
        // The field is looked up on T, the static type of target; a name not found gives null from
        // GetField, so SetValue throws NullReferenceException.
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        return target;
    }

    /// <summary>
    /// Each colour of a character is a shade of its own base colour.
    /// </summary>
    private static PlayerCharacterInfo Character(float r, float g, float b) {
        PlayerCharacterInfo character = new PlayerCharacterInfo { colors = new PlayerCharacterInfo.CharacterColors() };
        FieldInfo[] fields = typeof(PlayerCharacterInfo.CharacterColors).GetFields();
        for (int i = 0; i < fields.Length; i++) {
            // Shades fall by 0.05 per field in GetFields order, from 1 down to 0.45 for the last
            // of CharacterColors' twelve fields, so base green 0.8 gives 0.8, 0.76 and so on.
            float shade = 1f - i * 0.05f;
            fields[i].SetValue(character.colors, new Color(r * shade, g * shade, b * shade));
        }
        return character;
    }

    private static Achievement NewAchievement(string name, string id, Achievement.RoundCount count, int target) {
        Achievement achievement = new GameObject(name).AddComponent<Achievement>();
        Set(achievement, "id", id);
        Set(achievement, "count", count);
        return Set(achievement, "target", target);
    }

    private static AudioClip[] Clips(string name, int count) {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) {
            // Names count from 1: Clips("Bats", 3) gives Bats 1 to Bats 3.
            clips[i] = new AudioClip { name = name + " " + (i + 1) };
        }
        return clips;
    }

    private static GameObject LinesPrefab(string name, float height) {
        GameObject prefab = new GameObject(name);
        Set(prefab.AddComponent<BackgroundLines>(), "height", height);
        return prefab;
    }

    private AudioSource Source(string name) {
        AudioSource source = new GameObject(name).AddComponent<AudioSource>();
        // The source's clip is a placeholder named after the source itself.
        source.clip = new AudioClip { name = name };
        Sources[name] = source;
        return source;
    }

    private AdvancedAudioSource FadingSource(string name) {
        // AdvancedAudioSource goes on the same object, where its Awake finds the AudioSource.
        return Source(name).gameObject.AddComponent<AdvancedAudioSource>();
    }

    private Material NewMaterial(string name) {
        Material material = new Material { name = name };
        Materials.Add(material);
        return material;
    }
}
