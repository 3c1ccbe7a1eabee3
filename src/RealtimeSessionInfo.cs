/*
 * Holds the connection details for one real-time match and a list of its participants. SetPlayer
 * builds a PlayerInfo from its positional arguments and appends it. Nothing checks for duplicates,
 * so calling it twice with the same ID adds two entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RealtimeSessionInfo {

    public string Host;
    public int Port;
    public string AccessToken;
    public string MatchID;
    public List<PlayerInfo> Players = new List<PlayerInfo>();

    public RealtimeSessionInfo(string Host, int Port, string AccessToken, string MatchID)
    {
        this.Host = Host;
        this.Port = Port;
        this.AccessToken = AccessToken;
        this.MatchID = MatchID;
    }

    /// <summary>
    /// Outfit must hold at least five codes in the order head, eyes, mouth, hand, shoes. A shorter
    /// array throws before the player is added.
    /// </summary>
    public void SetPlayer(int ID, string NAME, float Score, string XP, string[] Outfit, bool MainPlayer)
    {
        PlayerInfo player = new PlayerInfo();
        player.PeerID = ID;
        player.NAME = NAME;
        player.Score = Score;
        player.XP = XP;
        player.HeadCode = Outfit[0];
        player.EyeCode = Outfit[1];
        player.MouthCode = Outfit[2];
        player.HandCode = Outfit[3];
        player.ShoesCode = Outfit[4];
        player.MainPlayer = MainPlayer;
        Players.Add(player);
    }
}

public class PlayerInfo {

    public int PeerID;
    public string NAME;
    public float Score;
    public string XP;
    public bool MainPlayer;
    /// <summary>
    /// These defaults stand only for a PlayerInfo built directly, because SetPlayer overwrites all
    /// five codes.
    /// </summary>
    public string HeadCode = "0000";
    public string EyeCode = "1000";
    public string MouthCode = "2000";
    public string HandCode = "3000";
    public string ShoesCode = "4000";
    public bool died;
    public Text ScoreText;
}
