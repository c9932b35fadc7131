// Stand-in for the SoundManager store asset: no sound is played here; clips are named and the volumes are kept.
using UnityEngine;

public class SoundManager
{
    public static float musicVolume = 1f;
    public static float sfxVolume = 1f;

    public static AudioClip Load(string clipName)
    {
        AudioClip clip = new AudioClip();
        clip.name = clipName;
        return clip;
    }

    public static void PlayCappedSFX(AudioClip clip, string cappedID) { }

    public static void PlaySFX(AudioClip clip, bool looping, float pitch) { }

    public static void SetVolumeMusic(float volume) { musicVolume = volume; }

    public static void SetVolumeSFX(float volume) { sfxVolume = volume; }
}
