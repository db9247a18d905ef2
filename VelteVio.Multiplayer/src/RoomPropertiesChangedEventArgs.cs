/*
 * Carries a room-property update to handlers: the room itself and the dictionary of properties
 * that changed, both fixed at construction.
 */
using System;
using System.Collections.Generic;

namespace VelteVio.Multiplayer
{
    /// <summary>
    /// The properties of the current room were updated.
    /// </summary>
    public class RoomPropertiesChangedEventArgs<TRoom> : EventArgs
        where TRoom : Room
    {
        public readonly TRoom Room;
        /// <summary>
        /// DictionaryExtensions.Read can read this, leaving a field unchanged for absent keys.
        /// </summary>
        public readonly IDictionary<string, object> ChangedProperties;

        public RoomPropertiesChangedEventArgs(TRoom room, IDictionary<string, object> changedProperties)
        {
            Room = room;
            ChangedProperties = changedProperties;
        }
    }
}
