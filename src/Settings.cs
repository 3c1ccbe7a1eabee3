/*
 * Applies and toggles music and sound effects on two audio mixers, mirroring each state in a mute
 * icon and in the preferences. Every mixer write sets the Volume parameter to 0 for on or -80 for
 * off. The toggles decide by reading that value back, so only an exact 0 counts as on. MuteAll and
 * UnMuteAll work as a pair: MuteAll records which channels were already off, and UnMuteAll turns
 * back on only the ones MuteAll silenced, leaving the preferences untouched.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Settings : MonoBehaviour {
    private bool Opened = false;
    private Animator anim;

    public AudioMixer Music, SFX;

    public Image MusicMute, SFXMute;

    public static Settings Instance;

    private bool WasMusicMuted, WasSfxMuted;

	void Start () {
        // Only the first Settings to start becomes Instance; later ones still run but are not
        // referenced statically.
        if(Instance == null)
        {
            Instance = this;
        }
        anim = GetComponent<Animator>();
        // If either key is missing, both channels start on and both keys are written as 1, so one
        // missing key also resets the other.
        if(!PlayerPrefs.HasKey("Music") || !PlayerPrefs.HasKey("SFX"))
        {
            SFXMute.gameObject.SetActive(false);
            SFX.SetFloat("Volume",0);
            MusicMute.gameObject.SetActive(false);
            Music.SetFloat("Volume", 0);
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.SetInt("SFX", 1);
        } else
        {
            if(PlayerPrefs.GetInt("Music") == 1)
            {
                MusicMute.gameObject.SetActive(false);
                Music.SetFloat("Volume", 0);
            }
            else
            {
                MusicMute.gameObject.SetActive(true);
                Music.SetFloat("Volume", -80);
            }

            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                SFXMute.gameObject.SetActive(false);
                SFX.SetFloat("Volume", 0);
            }
            else
            {
                SFXMute.gameObject.SetActive(true);
                SFX.SetFloat("Volume", -80);
            }
        }
        
	}

    /// <summary>
    /// Alternates between the Open and Close animations; Opened starts false, so the first call
    /// opens.
    /// </summary>
    public void Toggle()
    {
        if (Opened)
        {
            anim.Play("Close");
        } else
        {
            anim.Play("Open");
        }

        Opened = !Opened;
    }

    /// <summary>
    /// Must be paired with UnMuteAll. A second MuteAll in between reads both channels at -80 and
    /// records them as already muted, so the following UnMuteAll leaves them off.
    /// </summary>
    public void MuteAll()
    {
        float _sfx = 0;
        SFX.GetFloat("Volume", out _sfx);
        if (_sfx == 0)
        {
            SFXMute.gameObject.SetActive(true);
            SFX.SetFloat("Volume", -80);
            WasSfxMuted = false;
        } else
        {
            WasSfxMuted = true; 
        }

        _sfx = 0;

        Music.GetFloat("Volume", out _sfx);

        if (_sfx == 0)
        {
            MusicMute.gameObject.SetActive(true);
            Music.SetFloat("Volume", -80);
            WasMusicMuted = false;
        }
        else
        {
            WasMusicMuted = true;
        }
    }

    public void UnMuteAll()
    {
        if (!WasMusicMuted)
        {
            MusicMute.gameObject.SetActive(false);
            Music.SetFloat("Volume", 0);
        }
        if (!WasSfxMuted)
        {
            SFXMute.gameObject.SetActive(false);
            SFX.SetFloat("Volume", 0);
        }
    }

    /// <summary>
    /// Flips SFX between 0 and -80 based on its current value and saves 0 or 1 under SFX. It then
    /// unlocks the quiet achievement if both channels now read -80.
    /// </summary>
    public void MuteSFX()
    {
        float _sfx = 0;
        SFX.GetFloat("Volume", out _sfx);
        if(_sfx == 0)
        {
            SFXMute.gameObject.SetActive(true);
            SFX.SetFloat("Volume", -80);
            PlayerPrefs.SetInt("SFX", 0);
        } else
        {
            SFXMute.gameObject.SetActive(false);
            SFX.SetFloat("Volume", 0);
            PlayerPrefs.SetInt("SFX", 1);
        }


        float SFXV;
        float MusicV;
        SFX.GetFloat("Volume", out SFXV);
        Music.GetFloat("Volume", out MusicV);

        if(SFXV == -80 && MusicV == -80)
        {
            AchievementManager.UnlockAchievement("ach_quiet");
        }
    }

    /// <summary>
    /// Mirrors MuteSFX for music and saves under Music. The same check runs afterward, so whichever
    /// toggle mutes the second channel unlocks the quiet achievement.
    /// </summary>
    public void MuteMusic()
    {
        float _sfx = 0;
        Music.GetFloat("Volume", out _sfx);
        if (_sfx == 0)
        {
            MusicMute.gameObject.SetActive(true);
            Music.SetFloat("Volume", -80);
            PlayerPrefs.SetInt("Music", 0);
        }
        else
        {
            MusicMute.gameObject.SetActive(false);
            Music.SetFloat("Volume", 0);
            PlayerPrefs.SetInt("Music", 1);
        }


        float SFXV;
        float MusicV;
        SFX.GetFloat("Volume", out SFXV);
        Music.GetFloat("Volume", out MusicV);

        if (SFXV == -80 && MusicV == -80)
        {
            AchievementManager.UnlockAchievement("ach_quiet");
        }
    }
}
