/*
 * Plays menu and game music and short gameplay sound effects, and mutes everything through the
 * mixer when sound is disabled in settings. The music methods remember which kind of music is
 * wanted even while sound is off. The sound-enabled message can then restart the right track once
 * sound is turned back on. Most effects restart their source from the beginning, and most of them
 * are skipped entirely while sound is disabled.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;
using System.Collections.Generic;
using Prime31.MessageKit;

public class AudioController : MonoBehaviour {

    /// <summary>
    /// This is the name of a parameter exposed on the mixer. It is set to 0 dB for normal volume
    /// and -80 dB to silence.
    /// </summary>
    private const string MASTER_VOLUME = "Master Volume";

    /// <summary>
    /// This holds the trimmed name of the current track, or empty when the chosen list had no
    /// clips.
    /// </summary>
    [HideInInspector]
    public string currentMusic = string.Empty;

    [Header("Mixer")]
    [SerializeField]
    private AudioMixer mixer;
    [SerializeField]
    private AudioMixerSnapshot normalSnapshot;
    [SerializeField]
    private AudioMixerSnapshot pausedSnapshot;

    [Header("Music")]
    [SerializeField]
    private AdvancedAudioSource musicAudioSource;
    [SerializeField]
    private List<AudioClip> menuMusicAudioClips;
    [SerializeField]
    private List<AudioClip> gameMusicAudioClips;

    [Header("Sounds")]
    [SerializeField]
    private AudioClip[] starAudioClips;
    [SerializeField]
    private AudioSource starAudioSource;
    [SerializeField]
    private float starPitchVariation;
    [SerializeField]
    private float starPitchVariationTime;
    [SerializeField]
    private float starMinDelay;
    [SerializeField]
    private AudioSource flowerAudioSource;
    [SerializeField]
    private AudioSource batsAudioSource;
    [SerializeField]
    private AudioSource clickAudioSource;
    [SerializeField]
    private AudioSource flowerBloomAudioSource;
    [SerializeField]
    private AudioSource fallingRocksAudioSource;
    [SerializeField]
    private AudioSource magnetActivationAudioSource;
    [SerializeField]
    private AdvancedAudioSource powerJumpWindAudioSource;
    [SerializeField]
    private AudioClip[] fallingRocksAudioClips;
    [SerializeField]
    private AudioClip[] batsAudioClips;

    private enum MusicState {
        Stopped,
        Menu,
        Game,
    }

    /// <summary>
    /// This is the music wanted by the game, not necessarily what is playing, because it is set
    /// before the sound-enabled check.
    /// </summary>
    private MusicState musicState;
    /// <summary>
    /// The two indexes step through their clip arrays in order and stop at the last clip.
    /// </summary>
    private int fallingRocksIndex;
    private int batsIndex;

    private float baseStarPitch;
    private float lastStarTime;
    private int starsInRow;

    private void Awake() {
        baseStarPitch = starAudioSource.pitch;

        MessageKit<bool>.addObserver(MessageType.SoundEnabledChanged, OnSoundEnabledChanged);
    }

    private void OnDestroy() {
        MessageKit<bool>.removeObserver(MessageType.SoundEnabledChanged, OnSoundEnabledChanged);
    }

    public void PlayMenuMusic() {
        PlayMusic(MusicState.Menu, menuMusicAudioClips);
    }

    public void PlayGameMusic() {
        PlayMusic(MusicState.Game, gameMusicAudioClips);
    }

    private void PlayMusic(MusicState state, List<AudioClip> audioClips) {
        // Asking again for the music already playing does not restart it, but another state or a
        // stopped source picks a new random clip.
        if (musicAudioSource.isPlaying && musicState == state) {
            return;
        }
        musicState = state;
        if (!CanPlaySound()) {
            return;
        }
        AudioClip audioClip = GetRandomAudioClip(audioClips);
        if (audioClip == null) {
            currentMusic = string.Empty;
        } else {
            currentMusic = audioClip.name.Trim();
        }
        musicAudioSource.ChangeAndPlayClip(audioClip, 1f);
    }
    
    public void StopMusic() {
        musicState = MusicState.Stopped;
        musicAudioSource.Stop(1f);
    }

    public void PlayStarCollected() {
        // A star within starPitchVariationTime of the last played star extends the run; otherwise
        // the run resets to zero.
        if (lastStarTime + starPitchVariationTime > Time.time) {
            starsInRow++;
        } else {
            starsInRow = 0;
        }
        // Stars closer together than starMinDelay are silent, and lastStarTime only moves when a
        // star is actually played.
        if (lastStarTime + starMinDelay > Time.time) {
            return;
        }

        lastStarTime = Time.time;

        // The random factor is in [-1, 1]; for example, a base pitch of 1 and a variation of 0.1
        // give a pitch between 0.9 and 1.1.
        float pitch = baseStarPitch * (1f + starPitchVariation * UnityEngine.Random.Range(-1f, 1f));
        starAudioSource.clip = starAudioClips[UnityEngine.Random.Range(0, starAudioClips.Length)];
        PlaySound(starAudioSource, pitch);
    }

    public void PlayFlowerCollected() {
        PlaySound(flowerAudioSource);
    }

    public void PlayBatsFlying(Vector3 position) {
        batsAudioSource.Stop();
        // The source is stopped before its clip is swapped and it is moved to the bats' position,
        // so a repeat cuts off the previous flight.
        batsAudioSource.clip = batsAudioClips[batsIndex];
        batsAudioSource.transform.position = position;
        PlaySound(batsAudioSource);
        // With three clips the calls play 0, 1, 2, 2, 2 and so on, because the clamp holds the
        // index at the last clip.
        batsIndex = Mathf.Clamp(batsIndex + 1, 0, batsAudioClips.Length - 1);
    }

    public void PlayMagnetActivation() {
        PlaySound(magnetActivationAudioSource);
    }

    /// <summary>
    /// The wind methods skip the sound-enabled check, so while sound is off only the muted mixer
    /// keeps them quiet.
    /// </summary>
    public void PlayPowerJumpWind(float fadeIn) {
        powerJumpWindAudioSource.Play(fadeIn);
    }

    public void StopPowerJumpWind(float fadeOut) {
        powerJumpWindAudioSource.Stop(fadeOut);
    }

    public void PlayButtonClick() {
        PlaySound(clickAudioSource);
    }

    public void PlayFlowerBloom() {
        PlaySound(flowerBloomAudioSource);
    }

    public void PlayFallingRocks() {
        fallingRocksAudioSource.Stop();
        fallingRocksAudioSource.clip = fallingRocksAudioClips[fallingRocksIndex];
        PlaySound(fallingRocksAudioSource);
        fallingRocksIndex = Mathf.Clamp(fallingRocksIndex + 1, 0, fallingRocksAudioClips.Length - 1);
    }
    
    public void SetNormalSound() {
        // Both snapshot changes blend over half a second.
        normalSnapshot.TransitionTo(0.5f);
    }

    public void SetPausedSound() {
        pausedSnapshot.TransitionTo(0.5f);
    }

    /// <summary>
    /// Stop before Play makes a repeated effect restart from its start instead of being ignored
    /// while it plays.
    /// </summary>
    private void PlaySound(AudioSource audioSource, float pitch) {
        if (!CanPlaySound()) {
            return;
        }
        audioSource.Stop();
        audioSource.pitch = pitch;
        audioSource.Play();
    }

    private void PlaySound(AudioSource audioSource) {
        if (!CanPlaySound()) {
            return;
        }
        audioSource.Stop();
        audioSource.Play();
    }

    private void PlaySound(AudioSource audioSource, AudioClip[] audioClips) {
        if (!CanPlaySound()) {
            return;
        }
        audioSource.Stop();
        audioSource.clip = GetRandomAudioClip(audioClips);
        audioSource.Play();
    }

    private void OnSoundEnabledChanged(bool soundEnabled) {
        if (soundEnabled) {
            mixer.SetFloat(MASTER_VOLUME, 0f);
            // Music is restarted only if nothing is playing and the remembered state is menu or
            // game; after StopMusic it stays stopped.
            if (!musicAudioSource.isPlaying) {
                if (musicState == MusicState.Menu) {
                    PlayMenuMusic();
                } else if (musicState == MusicState.Game) {
                    PlayGameMusic();
                }
            }
        } else {
            mixer.SetFloat(MASTER_VOLUME, -80f);
            musicAudioSource.Stop();
        }
    }

    /// <summary>
    /// An empty list gives null rather than an exception from indexing.
    /// </summary>
    private AudioClip GetRandomAudioClip(List<AudioClip> audioClips) {
        if (audioClips.Count == 0) {
            return null;
        }
        return audioClips[UnityEngine.Random.Range(0, audioClips.Count)];
    }

    private AudioClip GetRandomAudioClip(AudioClip[] audioClips) {
        if (audioClips.Length == 0) {
            return null;
        }
        return audioClips[UnityEngine.Random.Range(0, audioClips.Length)];
    }

    private bool CanPlaySound() {
        return Game.Settings.SoundEnabled;
    }
}
