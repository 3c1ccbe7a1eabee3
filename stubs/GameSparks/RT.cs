// Stand-in for the GameSparks realtime SDK (GameSparks.RT, GameSparksRTUnity): RTData and RTVector
// keep their values by index; a session connects at once, writes each packet it sends, and gets
// the packets that the host or a test delivers.
using System;
using System.Collections.Generic;
using System.Linq;
using GameSparks.RT;
using UnityEngine;

namespace GameSparks.RT
{
    public static class GameSparksRT
    {
        public enum DeliveryIntent { RELIABLE, UNRELIABLE, UNRELIABLE_SEQUENCED }
    }

    public struct RTVector
    {
        public float? x, y, z, w;
        public RTVector(float x, float y) { this.x = x; this.y = y; z = null; w = null; }
        public RTVector(float x, float y, float z) : this(x, y) { this.z = z; }
        public RTVector(float x, float y, float z, float w) : this(x, y, z) { this.w = w; }
        public override string ToString() { return "(" + string.Join(", ", new[] { x, y, z, w }.Where(v => v.HasValue)) + ")"; }
    }

    public class RTData
    {
        readonly SortedDictionary<uint, object> values = new SortedDictionary<uint, object>();
        public static RTData Get() { return new RTData(); }

        public RTData SetInt(uint index, int value) { values[index] = value; return this; }
        public int? GetInt(uint index) { return values.TryGetValue(index, out object v) && v is int i ? i : (int?)null; }
        public RTData SetRTVector(uint index, RTVector value) { values[index] = value; return this; }
        public RTVector? GetRTVector(uint index) { return values.TryGetValue(index, out object v) && v is RTVector r ? r : (RTVector?)null; }
        public override string ToString() { return "{" + string.Join(", ", values.Select(p => p.Key + ": " + p.Value)) + "}"; }
    }

    public class RTPacket
    {
        public int OpCode { get; internal set; }
        public int Sender { get; internal set; }
        public RTData Data { get; internal set; }
    }
}

public class GameSparksRTUnity : MonoBehaviour
{
    static GameSparksRTUnity session;
    Action<bool> onReady;
    Action<RTPacket> onPacket;
    string address;

    public void Configure(string host, int port, string accessToken, Action<int> onPlayerConnect, Action<int> onPlayerDisconnect, Action<bool> onReady, Action<RTPacket> onPacket)
    {
        address = host + ":" + port;
        this.onReady = onReady;
        this.onPacket = onPacket;
    }

    public void Connect()
    {
        session = this;
        Debug.Log("GameSparksRT connected to " + address);
        // This stub reports ready at once without contacting the host or port. The real session
        // calls onReady only after the realtime server accepts the access token.
        Engine.Invoke(onReady, true);
    }

    /// <summary>
    /// This stub only writes the packet to the log and returns 0. The real GameSparksRTUnity sends
    /// it through the realtime server to the target peers.
    /// </summary>
    public int SendData(int opCode, GameSparksRT.DeliveryIntent intent, RTData data, params int[] targetPlayers)
    {
        Debug.Log("GameSparksRT send " + opCode + " " + intent + " " + data + " to [" + string.Join(", ", targetPlayers) + "]");
        return 0;
    }

    /// <summary>Delivers a packet from a peer to the connected session.</summary>
    public static void Deliver(int opCode, int sender, RTData data)
    {
        if (session != null) Engine.Invoke(session.onPacket, new RTPacket { OpCode = opCode, Sender = sender, Data = data });
    }
}
