/*
 * Fades a sibling AudioSource between silence and the volume it had at Awake, which counts as full
 * volume. Play and Stop only set a target and a speed. Update moves the volume toward the target
 * each frame while the source plays, and stops the source once volume and target are both zero.
 */
using UnityEngine;

/// <summary>
/// Fades the AudioSource on its object in and out, from silence to the source's own volume.
/// </summary>
public class AdvancedAudioSource : MonoBehaviour {

    private AudioSource audioSource;
    private float volume;
    private float targetVolume;
    private float fadeSpeed;

    private void Awake() {
        audioSource = GetComponent<AudioSource>();
        volume = audioSource.volume;
    }

    public bool isPlaying {
        get {
            return audioSource.isPlaying;
        }
    }

    public void Play(float fadeIn) {
        audioSource.volume = fadeIn > 0f ? 0f : volume;
        audioSource.Play();
        Fade(volume, fadeIn);
    }

    public void Stop(float fadeOut = 0f) {
        Fade(0f, fadeOut);
        if (fadeOut <= 0f) {
            audioSource.Stop();
        }
    }

    public void ChangeAndPlayClip(AudioClip clip, float fadeIn) {
        audioSource.clip = clip;
        Play(fadeIn);
    }

    private void Fade(float target, float duration) {
        targetVolume = target;
        // Speed is full volume over duration, whatever the start: volume 1 and 2 s give 0.5 a
        // second; zero duration gives speed 0, so Update holds the volume.
        fadeSpeed = duration > 0f ? volume / duration : 0f;
    }

    private void Update() {
        if (!audioSource.isPlaying) {
            return;
        }
        audioSource.volume = Mathf.MoveTowards(audioSource.volume, targetVolume, fadeSpeed * Time.deltaTime);
        if (audioSource.volume == 0f && targetVolume == 0f) {
            audioSource.Stop();
        }
    }
}
