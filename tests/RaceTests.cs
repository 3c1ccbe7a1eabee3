/*
 * Plays a two-player race from matchmaking to the end. It checks how a found match builds the
 * session and dresses the rival, what packets the player's moves send, how incoming packets move
 * the rival, and the results shown when the race ends. A final test round-trips vectors through
 * RTData.
 */
using GameSparks.RT;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// The rival comes first with peer 1 and head code 0002; the player, whose id matches the
    /// authenticated userId me, is peer 2.
    /// </summary>
    const string Found = "message MatchFoundMessage {\"host\":\"localhost\",\"port\":5000,\"accessToken\":\"token\",\"matchId\":\"m1\",\"participants\":["
        + "{\"id\":\"rival\",\"peerId\":1,\"displayName\":\"Bob Ray\",\"participantData\":{\"score\":900,\"xp\":\"200\",\"outfit\":[\"0002\",\"1000\",\"2000\",\"3003\",\"4000\"]}},"
        + "{\"id\":\"me\",\"peerId\":2,\"displayName\":\"Ann Lee\",\"participantData\":{\"score\":1200,\"xp\":\"300\",\"outfit\":[\"0001\",\"1000\",\"2000\",\"3000\",\"4000\"]}}]}";

    static void FindRace()
    {
        Run("answer DeviceAuthenticationRequest {\"userId\":\"me\"}", "scene Main", "tick 2", "send BaseSceneManager FindMatch", Found, "tick");
    }

    [Fact]
    public void AFoundMatchBecomesASessionAndLoadsTheRaceWithTheRivalInItsOutfit()
    {
        FindRace();
        Assert.True(Wrote("GameSparks MatchmakingRequest"));
        // Players keep the message's order, only the one with id me is the main player, and the
        // rival's Mask dresses StickMan while StickMan2's head anchor stays empty.
        RealtimeSessionInfo session = GameSparksLogic.Instance.Session;
        Assert.Equal(new[] { "Bob Ray", "Ann Lee" }, session.Players.ConvertAll(p => p.NAME));
        Assert.Equal(new[] { false, true }, session.Players.ConvertAll(p => p.MainPlayer));
        Assert.Equal("3003", session.Players[0].HandCode);
        Assert.Equal("Multiplayer", SceneManager.GetActiveScene().name);
        Assert.True(Wrote("GameSparksRT connected to localhost:5000"));
        Assert.Equal("MaskSprite", Find("World/StickMan/Head/HeadPos").transform.GetChild(0).gameObject.name);
        Assert.Equal(0, Find("World/StickMan2/Head/HeadPos").transform.childCount);
    }

    [Fact]
    public void MovesGoOutAsPacketsAndBothDeathsShowTheWinner()
    {
        FindRace();
        // After 182 ticks the two touches and the ground hit lead to unreliable packets with op
        // codes 100, 200, 201 and 1; the first is addressed to peer 1.
        Run("tick 182", "touch 100", "tick", "release", "tick", "hit StickMan2 ground", "touch 1000", "tick", "release", "tick 60");
        Assert.True(Wrote("GameSparksRT send 100 UNRELIABLE {} to [1]"));
        Assert.True(Wrote("GameSparksRT send 200 UNRELIABLE {1: ("));
        Assert.True(Wrote("GameSparksRT send 201 UNRELIABLE {1: ("));
        Assert.True(Wrote("GameSparksRT send 1 UNRELIABLE {1: ("));

        StickManController rival = RunManager.instance.controller;
        // Only the first packet shows on the rival, giving position (5, 1) and vertical velocity
        // 2; the two later ones leave them unchanged.
        Run("packet 1 1 {\"1\":[5,1,0],\"2\":[0,2,0]}", "packet 1 2 {\"1\":[9,9,0],\"2\":[0,0,0]}", "packet 200 1 {\"1\":[6,1,0]}");
        Assert.Equal(new Vector2(5, 1), (Vector2)rival.transform.position);
        Assert.Equal(2, rival.rBody.velocity.y);
        Run("trigger StickMan Slide");
        Assert.Equal("Slide", rival.GetComponent<Animator>().state);

        // Op code 99 carries the rival's score of 10, makes the rival's body dynamic and leaves
        // BackPanel hidden.
        Run("packet 99 1 {\"1\":10,\"2\":[7,0,0]}");
        Assert.Equal("10", Get<Text>("P1Score").text);
        Assert.Equal(RigidbodyType2D.Dynamic, rival.Body.bodyType);
        Assert.False(Find("BackPanel").activeSelf);
        Run("hit StickMan2 spike");
        // Coins are a twentieth of the score, truncated: a score of 1200 gives 60 coins, shown as
        // +60, and the XpCoins event carries 7 times that, 420.
        int score = (int)RunManager.Score, coins = (int)(score / 1000f * 50);
        Assert.Equal("Ann : " + score, Get<Text>("Multip_P1").text);
        Assert.Equal("Bob : 10", Get<Text>("Multip_P2").text);
        Assert.Equal("+" + coins, Get<Text>("Canvas/Multip_P1/Reward/Amount").text);
        Assert.True(Wrote("XpCoins {\"CNS\":" + coins * 7 + ","));
        Assert.True(Find("BackPanel").activeSelf);
    }

    [Fact]
    public void VectorsRoundTripAndATwoComponentVectorIsNoVector3()
    {
        // Reading an index as a vector of another size, or reading an index never set, gives null.
        RTData data = new RTData().SetVector2(1, new Vector2(1, 2)).SetVector3(2, new Vector3(3, 4, 5)).SetVector4(3, new Vector4(6, 7, 8, 9));
        Assert.Equal(new Vector2(1, 2), data.GetVector2(1));
        Assert.Equal(new Vector3(3, 4, 5), data.GetVector3(2));
        Assert.Equal(new Vector4(6, 7, 8, 9), data.GetVector4(3));
        Assert.Null(data.GetVector3(1));
        Assert.Null(data.GetVector4(2));
        Assert.Null(data.GetVector2(4));
    }
}
