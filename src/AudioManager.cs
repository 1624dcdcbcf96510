using System.Collections.Generic;
using UnityEngine;

public static class AudioManager
{
    public const float VolumeChangeTime = 1.0f;
    public const float VolumeChangeSpeed = 0.01f;

    public static Dictionary<string, BaseAudio> Audio = new Dictionary<string, BaseAudio>();

    // Volume
    public static float MusicVolume = 0.5f;
    public static float SoundVolume = 0.5f;

    // Play A BackGround Music
    public static void PlayAudio(string audioPath, bool loop = true, bool fadein = true)
    {
        // if The Music Has Been Playing, Don't Do Any Thing
        if (Audio.ContainsKey(audioPath))
        {
            return;
        }

        // Try To Play A New Music
        Audio[audioPath] = GameObject.Find("Main Camera").AddComponent<BaseAudio>();

        // Initialize Audio Source
        Audio[audioPath].Init(audioPath, loop);

        // Start Play
        Audio[audioPath].Play(fadein);
    }

    // Set Target Volume
    public static void ChangeVolume(string audioPath, float targetVolume, bool immediately = false)
    {
        if (Audio.ContainsKey(audioPath))
        {
            Audio[audioPath].ChangeVolume(targetVolume, immediately);
        }
    }

    // Set Target Volume All Loop
    public static void ChangeMusicVolume(float targetVolume, bool immediately = true)
    {
        MusicVolume = targetVolume;

        foreach (var a in Audio)
        {
            // Filter
            if (a.Value.IsLoop)
            {
                a.Value.ChangeVolume(MusicVolume, immediately);
            }
        }
    }

    // Set Target Volume Not Loop
    public static void ChangeSoundVolume(float targetVolume, bool immediately = true)
    {
        SoundVolume = targetVolume;

        foreach (var a in Audio)
        {
            // Filter
            if(! a.Value.IsLoop)
            {
                a.Value.ChangeVolume(SoundVolume, immediately);
            }
        }
    }

    // Pause Audio
    public static void PauseAudio(string audioPath = null)
    {
        // Pause All Audio
        if (audioPath == null)
        {
            foreach (var aud in Audio)
            {
                aud.Value.Pause();
            }

        }
        // Pause Specified Audio
        else
        {
            if (Audio.ContainsKey(audioPath))
            {
                Audio[audioPath].Pause();
            }
        }
    }

    // Un Pause Audio
    public static void UnPauseAudio(string audioPath = null)
    {
        // Un Pause All Audio
        if (audioPath == null)
        {
            foreach (var aud in Audio)
            {
                aud.Value.UnPause();
            }

        }
        // Un Pause Specified Audio
        else
        {
            if (Audio.ContainsKey(audioPath))
            {
                Audio[audioPath].UnPause();
            }
        }
    }

    // Stop Play Audio
    public static void StopAudio(string audioPath = null, bool fadeout = true)
    {
        // Stop Play All Audio
        if(audioPath == null)
        {
            foreach (var aud in Audio)
            {
                aud.Value.Stop(fadeout);
            }
            Audio.Clear();
            return;
        }
        
        // Is Not Playing
        if (!Audio.ContainsKey(audioPath))
        {
            return;
        }

        // Stop Play Audio
        Audio[audioPath].Stop(fadeout);
        Audio.Remove(audioPath);
    }

    // Stop Play All Audio
    public static void StopAllAudio(bool fadeout = true)
    {
        // Stop All Audio
        foreach (var aud in Audio)
        {
            aud.Value.Stop(fadeout);
        }

        // Clear Whole Dic Bag
        Audio.Clear();
    }
}
