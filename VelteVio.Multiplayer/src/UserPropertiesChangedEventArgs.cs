using System;
using System.Collections.Generic;

namespace VelteVio.Multiplayer
{
    /// <summary>
    /// The properties of a user in the current room were synchronized.
    /// </summary>
    public class UserPropertiesChangedEventArgs : EventArgs
    {
        public readonly User User;
        public readonly IDictionary<string, object> ChangedProperties;

        public UserPropertiesChangedEventArgs(User user, IDictionary<string, object> changedProperties)
        {
            User = user;
            ChangedProperties = changedProperties;
        }
    }
}
