/*
 * Drives the Main scene's menu parts by commands and checks their effects on mixers, PlayerPrefs,
 * written lines and object state. The tests cover sound muting across a restart, links and the
 * rate prompt, and several small components.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI.Extensions;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Reads the mixer's Volume parameter; in this AudioMixer a parameter never set leaves the out
    /// value at 0.
    /// </summary>
    static float Volume(AudioMixer mixer)
    {
        mixer.GetFloat("Volume", out float volume);
        return volume;
    }

    [Fact]
    public void MutingBothSoundsSavesThemAndEarnsQuietAndARestartKeepsThem()
    {
        // Muting music alone earns nothing; once SFX is muted too, both mixers sit at -80, both
        // prefs are 0 and ach_quiet is awarded.
        Run("scene Main", "tick", "send Settings MuteMusic");
        Assert.False(Wrote("ach_quiet"));
        Run("send Settings MuteSFX");
        Settings settings = Get<Settings>("Settings");
        Assert.Equal(-80, Volume(settings.Music));
        Assert.Equal(-80, Volume(settings.SFX));
        Assert.Equal(0, PlayerPrefs.GetInt("Music") + PlayerPrefs.GetInt("SFX"));
        Assert.True(Wrote("AwardAchievement {\"ach_id\":\"ach_quiet\"}"));

        // The prefs dictionary is put back after the reset, so the second load reads what the
        // first session saved, as after a restart.
        SortedDictionary<string, object> saved = PlayerPrefs.values;
        Engine.Reset();
        Scenes.Register();
        PlayerPrefs.values = saved;
        Run("scene Main", "tick");
        settings = Get<Settings>("Settings");
        Assert.Equal(-80, Volume(settings.Music));
        Assert.True(settings.SFXMute.gameObject.activeSelf);
    }

    [Fact]
    public void SocialLinksAndTheRatePromptOpenTheirPagesAndSetTheRateCounter()
    {
        // Later leaves the rate counter at 0, Rate opens the store page and sets it to -1, and the
        // later answers keep it at -1.
        Run("scene Main", "tick", "send Social OpenPage https://example.com/page", "send RatePanel Later");
        Assert.True(Wrote("OpenURL https://example.com/page"));
        Assert.Equal(0, PlayerPrefs.GetInt("rate"));
        Run("send RatePanel Rate");
        Assert.Contains("OpenURL market://details?id=com.prinoro.stickmanrun", Engine.Output);
        Assert.Equal(-1, PlayerPrefs.GetInt("rate"));
        Run("send RatePanel Later", "send RatePanel NoThanks");
        Assert.Equal(-1, PlayerPrefs.GetInt("rate"));
        Assert.True(Wrote("ach_mean"));
    }

    [Fact]
    public void SmallComponentsDoTheirParts()
    {
        Run("scene Main", "tick", "send Panel Close");
        Assert.Equal("Close", Get<Animator>("Panel").state);
        Run("send Panel Closed");
        Assert.False(Find("Panel").activeSelf);

        GameMessage message = Get<GameMessage>("GameMessage");
        message.Field1.SetActive(true);
        Run("send GameMessage Closed");
        Assert.False(message.Field1.activeSelf);

        Assert.NotNull(Get<UnityEngine.UI.ToggleGroup>("Accordion"));
        Assert.NotNull(Get<UnityEngine.UI.VerticalLayoutGroup>("Accordion"));
        Assert.NotNull(Get<UnityEngine.UI.ContentSizeFitter>("Accordion"));

        // The outline shader value follows SpriteOutline's enabled flag: 1 while on, 0 once off.
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        Get<SpriteRenderer>("Outline").GetPropertyBlock(block);
        Assert.Equal(1, block.GetFloat("_Outline"));
        Get<SpriteOutline>("Outline").enabled = false;
        Get<SpriteRenderer>("Outline").GetPropertyBlock(block);
        Assert.Equal(0, block.GetFloat("_Outline"));

        // Only the click made while testHref is enabled writes its line, so exactly one appears.
        Run("send Links ClickHref shop");
        Get<testHref>("Links").enabled = false;
        Run("send Links ClickHref shop");
        Assert.Single(Engine.Output, line => line == "Click on the shop");

        Run("tick 120");
        GameObject[] bubbles = Engine.roots.Where(r => r.name == "Bubble").ToArray();
        Assert.Equal(3, bubbles.Length);
        Assert.InRange(bubbles[0].GetComponent<Rigidbody2D>().velocity.x, -5, -2);

        Run("visible Throw");
        Vector2 thrown = Get<Rigidbody2D>("Throw").velocity;
        // The bounds are written as products: x from 4 to 42, y from 8 to 56.
        Assert.InRange(thrown.x, 1 * 4, 3 * 14);
        Assert.InRange(thrown.y, 2 * 4, 4 * 14);

        // A Ball at x 10 inside the arm's trigger puts the target at x 1 to three places; 60 ticks
        // later it is back near 0.
        new GameObject { tag = "Ball" }.transform.position = new Vector3(10, 0, 0);
        Run("stay Arm Ball");
        Assert.Equal(1, Find("Menu/Arm/target").transform.position.x, 3);
        Run("tick 60");
        Assert.Equal(0, Find("Menu/Arm/target").transform.position.x, 1);
    }
}
