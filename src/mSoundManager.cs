/*
 * Scene-wide audio singleton that routes clips to four AudioSources: _Background_1 holds the
 * looping crowd sound or menu theme, _Background_2 one-off crowd reactions and face-off chants,
 * _SFX_Source ball and stick effects, and _Goalie_Source goalie calls. Each Trigger or Play method
 * sets a clip and restarts its source, so a new sound on a source cuts off the one before it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;

public class mSoundManager : MonoBehaviour
{
    public static mSoundManager instance;
    public AudioListener _Audio_Listner;

    public AudioSource _Background_1;
    public AudioSource _Background_2;
    public AudioSource _SFX_Source;
    public AudioSource _Goalie_Source;

    [Header("Crowd")]
    public AudioClip _Main_Menu_Theme;
    public List<AudioClip> _Crowd_Score = new List<AudioClip>();
    public List<AudioClip> _Crowd_Chanting = new List<AudioClip>();
    [Header("Crowd")]
    public AudioClip _Crowd_Loop;
    public AudioClip _Crowd_Miss;
    [Header("Stick")]
    public List<AudioClip> _Check_Sfx = new List<AudioClip>();
    [Header("FaceOff")]
    public List<AudioClip> _Face_Off_Chants = new List<AudioClip>();
     
    [Header("Ball")]
    public AudioClip _Pass_Sfx;
    public AudioClip _Shot_Sfx;
    public AudioClip _Hit_Goal_Sfx;
    public AudioClip _Hit_Goal_Frame_Sfx;
    [Header("Net_Goal")]
    public List<AudioClip> _Net_Hits = new List<AudioClip>();
    public AudioClip _Poke_Sfx;
    [Header("Goalie")]
    public AudioClip _Goalie_Side_Left;
    public AudioClip _Goalie_Side_Right;
    public AudioClip _Goalie_Top_Left;
    public AudioClip _Goalie_Top_Right;
    public AudioClip _Goalie_Top_Center;
    public AudioClip _Goalie_X;

    private void Awake()
    {
        // Only the first instance becomes the singleton; a later one returns here and leaves its
        // own sources untouched.
        if (instance != null) return;
        instance = this;
        // Preloads the crowd loop on the first source without playing it.
        _Background_1.clip = _Crowd_Loop;
    }

    public void StartMenuTheme()
    {
        // A missing key reads as 0, so the theme plays unless IS_MUTED was saved as non-zero; the
        // crowd loop and effects below skip this check.
        if(PlayerPrefs.GetInt("IS_MUTED",0) == 0)
        {
            _Background_1.clip = _Main_Menu_Theme;
            _Background_1.Play();
        }
    }
    public void StopSound()
    {
        _Background_1.Stop();
        _Background_2.Stop();
        _SFX_Source.Stop();
        _Goalie_Source.Stop();
    }

    public void StartCrowdLoop()
    {
        _Background_1.clip = _Crowd_Loop;
        _Background_1.Play();
    }
    public void EndCrowdLoop()
    {
        _Background_1.Stop();
    }
    public void TriggerScoreSFX()
    {
        // Random.Range with int bounds excludes the upper bound, so the index stays in range; the
        // list needs at least one clip or indexing throws, as in the other random picks.
        _Background_2.clip = _Crowd_Score[Random.Range(0, _Crowd_Score.Count)];
        _Background_2.Play();
    }

    public void TriggerMissSFX()
    {
        _Background_2.clip = _Crowd_Miss;
        _Background_2.Play();
    }

    public void TriggerShotSFX()
    {
        _SFX_Source.clip = _Shot_Sfx;
        _SFX_Source.Play();
    }
    public void TriggerPassSFX()
    {
        _SFX_Source.clip = _Pass_Sfx;
        _SFX_Source.Play();
    }

    public void TriggerCheckSFX()
    {
        _SFX_Source.clip = _Check_Sfx[Random.Range(0, _Check_Sfx.Count)];
        _SFX_Source.Play();
    }

    public void TriggerPokeSFX()
    {
        _SFX_Source.clip = _Poke_Sfx;
        _SFX_Source.Play();
    }

    public void TriggerMissedPoke()
    {
        // A missed poke plays the same clip as a pass.
        _SFX_Source.clip = _Pass_Sfx;
        _SFX_Source.Play();
    }

    public void TriggerCatchSFX()
    {

    }
    /// <summary>
    /// All goalie calls share one source, so a new call replaces one still playing.
    /// </summary>
    public void TriggerGoalieCall(AudioClip _Clip)
    {
        _Goalie_Source.clip = _Clip;
        _Goalie_Source.Play();
    }

    public void PlayFaceOffChant()
    {
        _Background_2.clip = _Face_Off_Chants[Random.Range(0, _Face_Off_Chants.Count)];
        _Background_2.Play();
    }

    public void PlayNetHit()
    {
        _SFX_Source.clip = _Net_Hits[Random.Range(0, _Net_Hits.Count)];
        _SFX_Source.Play();
    }

}
