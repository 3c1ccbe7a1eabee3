/*
 * Checks the outfit codes sent through BaseSceneManager: which item objects appear under each
 * anchor, how items replace or clear one another, and what codes are saved in PlayerPrefs and
 * later used to dress the menu and the runner.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OutfitTests : GameTest
{
    static string[] Worn(string anchor)
    {
        Transform t = Find(anchor).transform;
        string[] names = new string[t.childCount];
        for (int i = 0; i < names.Length; i++) names[i] = t.GetChild(i).gameObject.name;
        return names;
    }

    [Fact]
    public void WardrobeButtonsPutOnTakeOffAndReplaceItemsAndSaveTheCodes()
    {
        // A code sent twice takes the item off again, and a bare slot saves as its slot digit
        // followed by 000: after toggling the head, eye and mouth items, h, e and m hold 0000,
        // 1000 and 2000.
        Run("scene Main", "tick", "send BaseSceneManager UpdateOutfit 0001");
        Assert.Equal(new[] { "Cap" }, Worn("HeadPos"));
        Run("send BaseSceneManager UpdateOutfit 0001");
        Assert.Empty(Worn("HeadPos"));
        Run("send BaseSceneManager UpdateOutfit 1001", "send BaseSceneManager UpdateOutfit 1001", "send BaseSceneManager UpdateOutfit 2001", "send BaseSceneManager UpdateOutfit 2001");
        Assert.Equal(new[] { "0000", "1000", "2000" }, new[] { "h", "e", "m" }.Select(PlayerPrefs.GetString));

        // Putting on 0002 (Mask) replaces the cap and empties the eye and mouth anchors, while
        // StickOutfit.Eye stays at 1000.
        Run("send BaseSceneManager UpdateOutfit 0001", "send BaseSceneManager UpdateOutfit 1001", "send BaseSceneManager UpdateOutfit 2001", "send BaseSceneManager UpdateOutfit 0002");
        Assert.Equal(new[] { "Mask" }, Worn("HeadPos"));
        Assert.Empty(Worn("EyePos"));
        Assert.Empty(Worn("MouthPos"));
        Assert.Equal("1000", StickOutfit.Eye);

        // A hand item goes to the left-hand anchor, awards ach_rose and is saved under ha, with s
        // still at 4000.
        Run("send BaseSceneManager UpdateOutfit 3003");
        Assert.Equal(new[] { "RoseL" }, Worn("HandsPos_L"));
        Assert.True(Wrote("ach_rose"));
        Assert.Equal(new[] { "0002", "1000", "2000", "3003", "4000" }, new[] { "h", "e", "m", "ha", "s" }.Select(PlayerPrefs.GetString));
    }

    [Fact]
    public void TheSavedOutfitDressesTheMenuAndTheRunnerSkippingEmptySlots()
    {
        PlayerPrefs.SetString("h", "0001");
        PlayerPrefs.SetString("e", "1000");
        PlayerPrefs.SetString("m", "2001");
        PlayerPrefs.SetString("ha", "3003");
        PlayerPrefs.SetString("s", "4001");
        Run("scene Main", "tick");
        Assert.Equal(new[] { "Cap" }, Worn("BaseSceneManager/StickManUI/HeadPos"));
        Assert.Equal(new[] { "BootsR" }, Worn("BaseSceneManager/StickManUI/ShoesPos_R"));

        // In the Game scene the same codes dress the runner with sprite objects, and the eye slot
        // at 1000 stays empty.
        Run("scene Game", "tick");
        Assert.Equal(new[] { "CapSprite" }, Worn("World/StickMan/Head/HeadPos"));
        Assert.Empty(Worn("World/StickMan/Head/EyePos"));
        Assert.Equal(new[] { "SmileSprite" }, Worn("World/StickMan/Head/MouthPos"));
        Assert.Equal(new[] { "RoseSpriteR" }, Worn("World/StickMan/Body/HandR"));
        Assert.Equal(new[] { "BootsSpriteL" }, Worn("World/StickMan/Body/FootL"));
    }
}
