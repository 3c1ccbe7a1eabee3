/*
 * Supplies GameSparks with its timer, HMAC and WebSocket implementations. TimerController drives
 * its registered timers from elapsed wall-clock time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameSparks.Core;

namespace GameSparks.Platforms
{
	public class DefaultPlatform : PlatformBase
	{
		public override IGameSparksTimer GetTimer ()
		{
            return new GameSparksTimer ();
        }

		public override string MakeHmac (string stringToHmac, string secret)
		{
			return GameSparksUtil.MakeHmac (stringToHmac, secret);
		}

		public override IGameSparksWebSocket GetSocket (string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error)
		{
			var gameSparksWebSocket = new GameSparksWebSocket ();
			// The socket is wired to the callbacks before it is returned.
			gameSparksWebSocket.Initialize (url, messageReceived, closed, opened, error);
			return gameSparksWebSocket;
		}
    }


    public class TimerController
    {
        private long timeOfLastUpdate;
        private List<IControlledTimer> timers = new List<IControlledTimer>();

        public void Initialize()
        {
            timeOfLastUpdate = DateTime.UtcNow.Ticks;
        }

        /// <summary>
        /// Each timer gets the ticks (100 ns units) elapsed since the previous Update. Advancing
        /// timeOfLastUpdate by exactly that delta keeps the intervals contiguous. Initialize must
        /// run first; otherwise the first delta counts from tick zero.
        /// </summary>
        public void Update()
        {
            long deltaTime = DateTime.UtcNow.Ticks - timeOfLastUpdate;
            timeOfLastUpdate += deltaTime;
            foreach (IControlledTimer timer in timers)
            {
                timer.Update(deltaTime);
            }
        }

        public void AddTimer(IControlledTimer timer)
        {
            timers.Add(timer);
        }

        public void RemoveTimer(IControlledTimer timer)
        {
            timers.Remove(timer);
        }
    }
}
