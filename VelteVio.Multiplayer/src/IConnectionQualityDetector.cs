/*
 * Reports connection-quality changes through an event and can mute those reports for a given time.
 */
using System;

namespace VelteVio.Multiplayer
{
    public interface IConnectionQualityDetector
    {
        event Action<bool> ConnectionQualityChanged;

        void IgnoreConnectionQualityForSeconds(float seconds);
    }
}
