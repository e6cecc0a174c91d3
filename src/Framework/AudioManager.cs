/*
 * Each call loads the clip named after the lowercased enum value, so THANG_TRANG plays
 * Sounds/thang_trang; a new sound replaces any still playing.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects from Resources/Sounds on one AudioSource.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public enum SoundEfectCard
    {
        WIN,
        LOSE,
        THANG_TRANG
    }

    private AudioSource source;

    public void PlaySound(SoundEfectCard sound)
    {
        if (source == null)
        {
            // Added on first use.
            source = gameObject.AddComponent<AudioSource>();
        }
        source.clip = Resources.Load("Sounds/" + sound.ToString().ToLower(), typeof(AudioClip)) as AudioClip;
        source.Play();
    }

    public void StopSound()
    {
        if (source != null)
        {
            source.Stop();
        }
    }
}
