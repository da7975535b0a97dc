/*
 * Wraps several AudioSources on a prefab that InitData creates once and keeps across scene loads,
 * all reached through the static s. Music plays through musicMgr, and asking for the track already
 * current does nothing. Ordinary effects go to soundEffectMgr as overlapping one-shots or to slots
 * in soundEffectShot, depending on the shot argument. PlayKuaiEffect stops the other effect
 * sources, plays on KuaiEffectMgr and records StartTime. For MaxTime seconds after that, every
 * other effect request is dropped. Only Play and Stop check s for null, so InitData must run
 * before the effect methods.
 */
using UnityEngine;
using System;

public class AudioManager : MonoBehaviour
{

    private const int MAX_SHOT = 4;
    /// <summary>
    /// Set only by InitData.
    /// </summary>
    private static AudioManager s;
    public AudioSource musicMgr;
    public AudioSource soundEffectMgr;
    public AudioSource KuaiEffectMgr;
    public AudioSource[] soundEffectShot;
    [HideInInspector]
    public AudioClip ac;
    /// <summary>
    /// The realtime of the last PlayKuaiEffect call. It starts at 0, so effect requests in the
    /// first 1.5 seconds after startup are also dropped.
    /// </summary>
    public float StartTime;
    public float MaxTime = 1.5f;
    /// <summary>
    /// Cleared by Stop so that the same track can be started again afterwards.
    /// </summary>
    string curMusicName = "";
    public string MonopolizeName = "";


    public static AudioManager Instance() { return s; }

    void Awake()
    {
    }


    public static void InitData()
    {
        if (s == null)
        {
            // The "ObjMusicSound" prefab must carry an AudioManager with its sources assigned.
            GameObject Obj = STTTools.NewResObj("UI/", "ObjMusicSound");
            Obj.name = "ObjMusicSound";
            s = Obj.GetComponent<AudioManager>();
            DontDestroyOnLoad(Obj);
        }
    }

    public void Init()
    {
    }

    public static void Play(string fileName)
    {
        AudioManager.Play(fileName, true);
    }

    public static void Play(string fileName, bool loop)
    {
        if (s == null)
        {
            return;
        }
        // A request for the current track neither restarts it nor changes its loop setting.
        if (!fileName.Equals(s.curMusicName))
        {

            s.ac = STTTools.Load(fileName) as AudioClip;
            s.musicMgr.clip = s.ac;
            s.musicMgr.loop = loop;
            // Every newly started track gets volume 0.2.
            s.musicMgr.volume = 0.2f;
            s.musicMgr.Play();
            s.curMusicName = fileName;
        }
    }

    public static void Stop()
    {
        if (s == null)
        {
            return;
        }
        s.musicMgr.Stop();
        s.curMusicName = "";
        s.soundEffectMgr.Stop();
        // Stops every effect slot, but KuaiEffectMgr keeps playing.
        for (int i = 0; i < s.soundEffectShot.Length; i++)
        {
            if (s.soundEffectShot[i] != null)
            {
                s.soundEffectShot[i].Stop();
            }
        }

    }

    /// <summary>
    /// Resumes musicMgr with whatever clip it already holds, but only when it is not playing.
    /// </summary>
    public void Play()
    {
        if (!musicMgr.isPlaying)
        {
            musicMgr.Play();
        }
    }

    public static void PlayEffect(Config.EffectComm id)
    {
        string filename = Config.AudioCfg.getSoundEffect(id);
        if (filename != "")
        {
            AudioManager.PlayEffectName(filename);
        }
    }

    public static void PlayEffect(Config.EffectComm id, int shot)
    {
        string filename = Config.AudioCfg.getSoundEffect(id);
        if (filename != "")
        {
            AudioManager.PlayEffectName(filename, shot);
        }
    }

    public static void PlayEffectName(string fileName)
    {
        AudioManager.PlayEffectName(fileName, -1);
    }

    public static void PlayKuaiEffect(string FileName)
    {
        AudioClip ac = STTTools.Load(FileName) as AudioClip;
        // Silences the other effect sources so that the Kuai sound plays alone.
        s.soundEffectMgr.Stop();
        for (int i = 0; i < s.soundEffectShot.Length; i++)
        {
            s.soundEffectShot[i].Stop();
        }
        s.KuaiEffectMgr.PlayOneShot(ac, 1f);

        // Opens the MaxTime window in which PlayEffect and PlayEffectName return early.
        s.StartTime = Time.realtimeSinceStartup;

    }
    public static void PlayEffectName(string fileName, int shot)
    {
        // Checking here as well skips loading a clip that would only be dropped.
        if (Time.realtimeSinceStartup - s.StartTime < s.MaxTime)
        {
            return;
        }
        AudioClip ac = STTTools.Load(fileName) as AudioClip;
        PlayEffect(ac, 1f, shot);
    }

    public static void PlayEffectClip(AudioClip clip)
    {
        PlayEffectClip(clip, -1);
    }

    public static void PlayEffectClip(AudioClip clip, int shot)
    {
        PlayEffect(clip, 1f, shot);
    }

    public static void PlayEffectClip(AudioClip clip, float vol)
    {
        PlayEffectClip(clip, vol, -1);
    }

    public static void PlayEffectClip(AudioClip clip, float vol, int shot)
    {
        PlayEffect(clip, vol, shot);
    }

    private static void PlayEffect(AudioClip clip, float vol, int shot)
    {
        if (Time.realtimeSinceStartup - s.StartTime < s.MaxTime)
        {
            return;
        }
        // A negative shot plays an overlapping one-shot. Shot 0 replaces slot 0 without looping,
        // and shot 1 replaces slot 1 with looping. Any other value takes the first idle slot from
        // index 1 up, and the clip is dropped when every slot is busy.
        if (shot < 0)
        {
            s.soundEffectMgr.PlayOneShot(clip, vol);
        }
        else if (shot == 0)
        {
            s.soundEffectShot[shot].Stop();
            s.soundEffectShot[shot].clip = clip;
            s.soundEffectShot[shot].loop = false;
            s.soundEffectShot[shot].Play();
        }
        else if (shot == 1)
        {
            s.soundEffectShot[shot].Stop();
            s.soundEffectShot[shot].clip = clip;
            s.soundEffectShot[shot].loop = true;
            s.soundEffectShot[shot].Play();
        }
        else
        {
            // Starts at 1, so a playing loop in slot 1 is never overwritten here.
            for (int i = 1; i < s.soundEffectShot.Length; i++)
            {
                if (!s.soundEffectShot[i].isPlaying)
                {
                    s.soundEffectShot[i].Stop();
                    s.soundEffectShot[i].clip = clip;
                    s.soundEffectShot[i].loop = false;
                    s.soundEffectShot[i].Play();
                    break;
                }
            }
        }
    }
}
