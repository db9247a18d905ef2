/*
 * Represents a player with an id, name, level, readiness, rematch and last-move bookkeeping, and
 * two pause flags. Its state travels as a property dictionary: GetProperties writes the fields
 * under keys from the nested Keys class, and UpdateProperties reads the same keys back, so both
 * must change together. Paused combines a self-set pause with a service-side flag that never
 * enters the dictionary. Collection identity is the id alone, through CompareID.
 */
using System;
using System.Collections.Generic;
using VelteVio.Extensions;

namespace VelteVio.Multiplayer
{
    [Serializable]
    public class User
    {
        public static readonly IEqualityComparer<User> CompareID = new IDEqualityComparer();

        public string id;
        public string name;
        public int level;
        public bool readyFor1vs1;
        public int restartForMatchId;
        public  int  lastReceivedMoveID;

        private static readonly Random rng = new Random();

        /// <summary>
        /// internalPaused is set through Paused and synced through the properties. externalPaused
        /// is set only by the constructor and SetPausedForService, and stays local.
        /// </summary>
        private bool internalPaused;
        private bool externalPaused;

        public User(string id, string name, int level, bool pausedForService = false)
        {
            this.id    = id ?? string.Empty;
            this.name  = name ?? string.Empty;
            this.level = Math.Min(Math.Max(level, 1), 99);
            externalPaused = pausedForService;
        }

        protected User(User source)
        {
            id                   = source.id;
            name                 = source.name;
            level                = source.level;
            readyFor1vs1         = source.readyFor1vs1;
            restartForMatchId    = source.restartForMatchId;
            internalPaused       = source.internalPaused;
            externalPaused       = source.externalPaused;
            lastReceivedMoveID   = source.lastReceivedMoveID;
        }

        /// <summary>
        /// The getter is true if either flag is set, but the setter writes only internalPaused.
        /// Setting it to false therefore still reads true while externalPaused is set.
        /// </summary>
        public bool Paused
        {
            get { return internalPaused || externalPaused; }
            set { internalPaused = value; }
        }

        public bool ShouldBeBot { get { return externalPaused; } }

        /// <summary>
        /// Builds a user with a unique Guid-based id and a random number in its name, from 1000000
        /// up to but not including 9999999. The constructor clamps the level.
        /// </summary>
        public static User NewBot(int level)
        {
            return new User(
                id: "server-" + Guid.NewGuid(),
                name: "$GUEST$ " + rng.Next(1000000, 9999999),
                level: level,
                pausedForService: false);
        }

        public virtual User Clone()
        {
            return new User(this);
        }

        /// <summary>
        /// Publishes internalPaused rather than Paused because UpdateProperties reads this key into
        /// internalPaused. Publishing the combined value would turn a service-side pause into a
        /// self pause wherever it is read back.
        /// </summary>
        public virtual IDictionary<string, object> GetProperties()
        {
            return new Dictionary<string, object>
            {
                { Keys.Id              , id },
                { Keys.Name            , name },
                { Keys.Level           , level },
                { Keys.ReadyFor1vs1    , readyFor1vs1 },
                { Keys.RestartForMatchId, restartForMatchId },
                { Keys.SelfPaused      , internalPaused }, // Cannot be 'Paused'!
                { Keys.LastReceivedMoveId, lastReceivedMoveID }
            };
        }

        /// <summary>
        /// Values are stored as read, so level bypasses the 1–99 clamp the constructor applies, and
        /// externalPaused is left untouched.
        /// </summary>
        public virtual void UpdateProperties(IDictionary<string, object> changedProperties)
        {
            changedProperties.Read(Keys.Id              , ref id);
            changedProperties.Read(Keys.Name            , ref name);
            changedProperties.Read(Keys.Level           , ref level);
            changedProperties.Read(Keys.ReadyFor1vs1    , ref readyFor1vs1);
            changedProperties.Read(Keys.RestartForMatchId, ref restartForMatchId);
            changedProperties.Read(Keys.SelfPaused      , ref internalPaused);
            changedProperties.Read(Keys.LastReceivedMoveId, ref lastReceivedMoveID);
        }

        public void SetPausedForService(bool inactive)
        {
            externalPaused = inactive;
        }

        public override string ToString()
        {
            return string.Format("User: ID={0}, nm={1}, lvl={2}, rdy={3}, p={4}/{5}->{6}, rfm={7}, lrm={8}",
                id, name, level, readyFor1vs1, internalPaused, externalPaused, Paused, restartForMatchId, lastReceivedMoveID);
        }

        /// <summary>
        /// Compares and hashes by id only, handles null users, and hashes a null id the same as the
        /// empty string.
        /// </summary>
        protected class IDEqualityComparer : IEqualityComparer<User>
        {
            public bool Equals(User x, User y)
            {
                if (ReferenceEquals(x, y))
                    return true;

                if (x == null || y == null)
                    return false;

                return x.id == y.id;
            }

            public int GetHashCode(User obj)
            {
                return (obj == null) ? 0 : (obj.id ?? string.Empty).GetHashCode();
            }
        }

        public static class Keys
        {
            public const string Id                  = "id";
            public const string Name                = "name";
            public const string Level               = "lvl";
            public const string ReadyFor1vs1        = "rdy";
            public const string RestartForMatchId   = "rmid";
            public const string SelfPaused          = "paus";
            public const string LastReceivedMoveId  = "lstmv";
        }
    }
}
