using GameSparks.RT;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two-player race, on RunManager's object. Player1 runs as RunManager's controller and Player2
/// as controller2; Me is this player, SecondPlayer the other, replayed from its packets: 1 position
/// and velocity, 100 jump, 200 and 201 slide and stand markers, 99 death.
/// </summary>
public class MatchManager : MonoBehaviour
{
    public GameSparksRTUnity gameSparksRTUnity;

    public PlayerInfo Player1;
    public PlayerInfo Player2;
    public PlayerInfo Me;
    public PlayerInfo SecondPlayer;

    public Text ScoreText1;
    public Text ScoreText2;

    private RunManager run;
    private StickManController opponent;

    void Awake()
    {
        run = GetComponent<RunManager>();
        RealtimeSessionInfo session = GameSparksLogic.Instance.Session;
        Player1 = session.Players[0];
        Player2 = session.Players[1];
        Player1.ScoreText = ScoreText1;
        Player2.ScoreText = ScoreText2;
        run.controller.MainPlayer = Player1.MainPlayer;
        run.controller2.MainPlayer = Player2.MainPlayer;
        Me = Player1.MainPlayer ? Player1 : Player2;
        SecondPlayer = Player1.MainPlayer ? Player2 : Player1;
        opponent = Player1.MainPlayer ? run.controller2 : run.controller;

        // The opponent wears its own outfit instead of this player's.
        StkcmanSpriteOutfit outfit = opponent.GetComponent<StkcmanSpriteOutfit>();
        outfit.enabled = false;
        string[] codes = { SecondPlayer.HeadCode, SecondPlayer.EyeCode, SecondPlayer.MouthCode, SecondPlayer.HandCode, SecondPlayer.ShoesCode };
        outfit.ApplyOutfit(BaseSceneManager.instance.GetComponent<StickOutfit>().GetOutfitByCode(codes));
    }

    void Start()
    {
        RealtimeSessionInfo session = GameSparksLogic.Instance.Session;
        gameSparksRTUnity.Configure(session.Host, session.Port, session.AccessToken, null, null, OnReady, OnPacket);
        gameSparksRTUnity.Connect();
    }

    void OnReady(bool ready)
    {
        if (ready)
        {
            StartCoroutine(run.StartRun());
        }
    }

    void OnPacket(RTPacket packet)
    {
        if (packet.Sender != SecondPlayer.PeerID) return;
        switch (packet.OpCode)
        {
            case 1:
                opponent.transform.position = packet.Data.GetVector3(1).Value;
                opponent.rBody.velocity = packet.Data.GetVector3(2).Value;
                break;
            case 100:
                opponent.Jump();
                break;
            case 200:
                Marker("Slide", packet.Data.GetVector3(1).Value);
                break;
            case 201:
                Marker("Stand", packet.Data.GetVector3(1).Value);
                break;
            case 99:
                SecondPlayer.died = true;
                SecondPlayer.Score = packet.Data.GetInt(1).Value;
                SecondPlayer.ScoreText.text = ((int)SecondPlayer.Score).ToString();
                opponent.transform.position = packet.Data.GetVector3(2).Value;
                opponent.HitRT();
                if (Player1.died && Player2.died)
                {
                    ShowWinner();
                }
                break;
        }
    }

    /// <summary>
    /// Where the other player slid or stood up, a trigger tagged Slide or Stand makes the opponent do
    /// the same when it runs into it.
    /// </summary>
    void Marker(string tag, Vector3 position)
    {
        GameObject marker = new GameObject(tag);
        marker.tag = tag;
        marker.AddComponent<BoxCollider2D>();
        marker.transform.position = position;
    }

    public void ShowWinner()
    {
        run.ShowWinner(Me.Score, SecondPlayer.Score, Me.NAME, SecondPlayer.NAME);
    }
}
