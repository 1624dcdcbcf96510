/*
 * Plays one audio clip through an AudioSource that Init adds to this GameObject, either as looped
 * music or as a one-shot sound. Init must run before Play, Pause, Stop or ChangeVolume, because it
 * creates Channel and picks the target volume. A background coroutine follows Signal.GLOBALPAUSE
 * every frame, and Pause and UnPause keep a separate manual pause flag so the two do not undo each
 * other. Only one volume fade runs at a time. When Stop fades out a looped clip, the fade destroys
 * the source once the volume reaches zero; one-shots remove their own AudioManager.Audio entry
 * when they finish.
 */
using System.Collections;
using UnityEngine;

public class BaseAudio : MonoBehaviour
{
  /// <summary>
  /// Holds the audio path set in Init and is used as the key into AudioManager.Audio.
  /// </summary>
  private string name = "";
  private Coroutine AudioFinishCoroutine;
  private Coroutine ChangeVolumeGraduallyCoroutine;
  private Coroutine SignalProcessingCoroutine;
  private bool RunningChangeVolumeGradually = false;
  private bool IsFinish = false;
  private bool IsPause = false;
  public bool IsLoop = false;
  // BGM Volume or Sound Volume.
  private float Volume;
  public AudioSource Channel;
  // Wait for a non-looped clip to finish, then destroy it.
  private IEnumerator AudioFinish() {
    // After the clip length has passed, this polls once a second while the clip is still playing or
    // paused, because a global or manual pause leaves it unfinished. Only then does it remove the
    // registry entry and destroy the component.
    yield return new WaitForSeconds(Channel.clip.length);

    while (IsPlaying() || IsPause || Signal.GLOBALPAUSE) {
      yield return new WaitForSeconds(1f);
    }

    IsFinish = true;
    if (AudioManager.Audio.ContainsKey(name)) {
      AudioManager.Audio.Remove(name);
    }
    DestroyImmediate(Channel);
  }

  private IEnumerator SignalProcessing() {
    while (true) {
      // This local flag makes Pause get called once per global pause instead of every frame.
      bool pause = false;
      // When enter pause state.
      while (Signal.GLOBALPAUSE)
      {
        // If this audio is not stoped or paused, pause it.
        if (!IsFinish && !IsPause && !pause)
        {
          Channel.Pause();
          pause = true;
        }

        yield return null;
      }

      // When exit pause state, continue the audio.
      if (!IsFinish && !IsPause)
      {
        Channel.UnPause();
      }
      yield return null;
    }
  }

  public void Init(string audioPath, bool loop = true) {
    Channel = gameObject.AddComponent<AudioSource>();
    Channel.clip = ResManager.LoadAudio(audioPath);
    Channel.loop = loop;
    IsLoop = loop;

    // Looped clips use the music volume and one-shots use the sound volume; Play applies it.
    Volume = loop ? AudioManager.MusicVolume : AudioManager.SoundVolume;
    SignalProcessingCoroutine = StartCoroutine("SignalProcessing");

    name = audioPath;
  }

  // Smoothly change background music's volume to targetVolume.
  private IEnumerator ChangeVolumeGradually(float targetVolume) {
    RunningChangeVolumeGradually = true;

    float diffVolume = targetVolume - Channel.volume;
    if (diffVolume > 0) {
      // Increase volume smoothly.

      int times = (int)Mathf.Floor(diffVolume / AudioManager.VolumeChangeSpeed);
      for (int i = 0; i < times; ++i) {
        Channel.volume += AudioManager.VolumeChangeSpeed;
        yield return new WaitForSeconds(AudioManager.VolumeChangeTime / times);
      }

      // Repeated float additions drift, so the end value is set exactly.
      if (!Mathf.Approximately(Channel.volume, targetVolume)) {
        Channel.volume = targetVolume;
      }
    }
    else {
      // Decrease volume smoothly.

      diffVolume = -diffVolume;
      int times = (int)Mathf.Floor(diffVolume / AudioManager.VolumeChangeSpeed);
      for (int i = 0; i < times; ++i) {
        Channel.volume -= AudioManager.VolumeChangeSpeed;
        yield return new WaitForSeconds(AudioManager.VolumeChangeTime / times);
      }

      if (!Mathf.Approximately(Channel.volume, targetVolume)) {
        Channel.volume = targetVolume;
      }
    }

    // If the volume is 0 and the audio is finished, then stop and destroy.
    if (Mathf.Approximately(Channel.volume, 0f) && IsFinish) {
      Channel.Stop();
      DestroyImmediate(Channel);
    }

    RunningChangeVolumeGradually = false;
  }

  // Call ChangeVolume() to change BGM's volume.
  public void ChangeVolume(float targetVolume, bool immediately = false) {
    if (immediately) {
      Channel.volume = targetVolume;
      return;
    }

    // If change volume graduallly coroutine is running, stop it.
    if (RunningChangeVolumeGradually) {
      StopCoroutine(ChangeVolumeGraduallyCoroutine);
      RunningChangeVolumeGradually = false;
    }

    // Start ChangeVolumeGradually coroutine.
    ChangeVolumeGraduallyCoroutine = StartCoroutine("ChangeVolumeGradually", targetVolume);
  }

  // Play audio.
  // fadeIn makes the audio play slowly.
  // If not fadeIn, volume will be setted in Init() with BGM or SE volume.
  public void Play(bool fadeIn = true) {
    // Only looped audio fades in. A one-shot starts at full Volume and also gets the AudioFinish
    // watcher.
    if (fadeIn && Channel.loop) {
      Channel.volume = 0f;
      Channel.Play();
      ChangeVolume(Volume);
    } else {
      Channel.volume = Volume;
      Channel.Play();
    }
    
    if (!Channel.loop) {
      AudioFinishCoroutine = StartCoroutine("AudioFinish");
    }
  }

  // Call Pause() to pause the audio.
  public void Pause() {
    if (!IsFinish && !IsPause) {
      IsPause = true;
      Channel.Pause();
    }
  }

  // Call UnPause() to continue the audio.
  public void UnPause() {
    if (!IsFinish && IsPause) {
      IsPause = false;
      Channel.UnPause();
    }
  }

  // Call Stop() to stop the audio.
  // fadeOut option makes the audio stop slowly.
  // Required: audio must be played, otherwise the audio will never be destroyed.
  public void Stop(bool fadeOut = true) {
    // Won't stop twice.
    if (!IsFinish) {
      // With SignalProcessing stopped, a later global pause no longer affects this audio.
      if (SignalProcessingCoroutine != null) {
        StopCoroutine(SignalProcessingCoroutine);
      }
      if (AudioFinishCoroutine != null) {
        StopCoroutine(AudioFinishCoroutine);
      }
      if (ChangeVolumeGraduallyCoroutine != null) {
        StopCoroutine(ChangeVolumeGraduallyCoroutine);
        RunningChangeVolumeGradually = false;
      }

      // The fadeOut operation can only work with looped audio.
      if (fadeOut && Channel.loop) {
        // IsFinish is set first so that the fade coroutine stops and destroys the source once the
        // volume reaches zero.
        IsFinish = true;
        ChangeVolume(0f);
      }
      else {
        Channel.Stop();
        DestroyImmediate(Channel);
        IsFinish = true;
      }
    }
  }

  public bool IsPlaying() {
    // This is checked first because a finished audio's Channel may already be destroyed.
    if (IsFinish) {
      return false;
    }
    return Channel.isPlaying;
  }
}
