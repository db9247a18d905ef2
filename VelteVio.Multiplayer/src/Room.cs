/*
 * Models a game room as a fixed-length array of seats plus turn, timer, match id, lifecycle state
 * and an opaque match-initializer byte array, alongside a separate list of connected User objects.
 * Room state travels as string-keyed dictionaries. GetProperties flattens the fields under names
 * from the nested Keys class, and UpdateProperties reads the same names back, so both sides must
 * change together. Seat queries search MatchOrder, and user queries search Players.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VelteVio.Extensions;
using static VelteVio.Multiplayer.Room.Keys;

namespace VelteVio.Multiplayer
{
    public class Room
    {
        internal const int DefaultTimer = int.MaxValue;

        /// <summary>
        /// Kept apart from the seat array: nothing ties a user to a seat, and entries stay unique
        /// by id only when added through AddPlayer.
        /// </summary>
        public readonly List<User> Players = new List<User>();

        private string            id;
        private int               numberOfPlayers;
        /// <summary>
        /// Its length is kept equal to numberOfPlayers by the constructor and by UpdateProperties.
        /// </summary>
        private Seat[]            matchOrder;
        private int               currentTurn = -1, turnTimer;
        private int               currentMatchId;
        private RoomState         state = RoomState.WaitingForFullRoom;
        private byte[]            matchInitializer;
        public          bool        IsPrivate { get; set; }

        /// <summary>
        /// Each slot gets its own Empty seat; for example, 2 players gives two Empty seats, so
        /// FirstEmptySeat() returns 0.
        /// </summary>
        public Room(string ID, int numberOfPlayers)
        {
            id = ID;
            this.numberOfPlayers = numberOfPlayers;
            matchOrder = Enumerable.
                Range(0, numberOfPlayers).
                Select(_ => Seat.Empty()).
                ToArray();
        }

        /// <summary>
        /// Copy made by Clone. The seat array is new but holds the same immutable Seat objects, and
        /// matchInitializer is shared by reference. Players is not copied, so the copy starts with
        /// no users.
        /// </summary>
        protected Room(Room source)
        {
            id = source.Id;
            numberOfPlayers = source.NumberOfPlayers;
            matchOrder = source.MatchOrder.ToArray();
            currentTurn = source.CurrentTurn;
            turnTimer = source.TurnTimer;
            currentMatchId = source.currentMatchId;
            state = source.state;
            matchInitializer = source.matchInitializer;
            IsPrivate = source.IsPrivate;
        }

        /// <summary>
        /// Returns a new dictionary on each access. It is fixed at four players and writes only the
        /// seat status keys, not the whole-Seat entries that GetProperties also writes.
        /// </summary>
        public static IDictionary<string, object> DefaultProperties
        {
            get
            {
                return new Dictionary<string, object>
                {
                    { Keys.NumberOfPlayers, 4 },
                    { Keys.CurrentTurn    , -1 },
                    { Keys.TurnTimer      , /* Never Timeouts */ DefaultTimer },
                    { MatchId        , 0 },
                    { Keys.State          , RoomState.WaitingForFullRoom },
                    { Keys.MatchInitializer, null },

                    { MatchOrderStatus(0), SeatStatus.Empty },
                    { MatchOrderStatus(1), SeatStatus.Empty },
                    { MatchOrderStatus(2), SeatStatus.Empty },
                    { MatchOrderStatus(3), SeatStatus.Empty },
                };
            }
        }

        public string Id
        {
            get { return id ?? string.Empty; }
        }

        public int NumberOfPlayers
        {
            get { return numberOfPlayers; }
        }

        public IList<string> Bots { get { return MatchOrder.Where(s => s.Status == SeatStatus.Bot).Select(s => s.UserId).ToList(); } }

        public Seat[] MatchOrder
        {
            get { return matchOrder; }
        }

        public int CurrentTurn
        {
            get { return currentTurn; }
        }

        public int TurnTimer
        {
            get { return turnTimer; }
        }

        public int CurrentMatchId
        {
            get { return currentMatchId; }
        }

        public RoomState State
        {
            get { return state; }
        }

        public byte[] MatchInitializer
        {
            get { return matchInitializer; }
        }

        public virtual Room Clone()
        {
            return new Room(this);
        }

        /// <summary>
        /// Writes both the whole Seat and its status for each seat; for example, 2 players adds
        /// mof0, mos0, mof1 and mos1.
        /// </summary>
        public virtual IDictionary<string, object> GetProperties()
        {
            var result = new Dictionary<string, object>
            {
                { Keys.NumberOfPlayers, numberOfPlayers },
                { Keys.CurrentTurn    , currentTurn     },
                { Keys.TurnTimer      , turnTimer       },
                { MatchId        , currentMatchId  },
                { Keys.State          , state           },
                { Keys.MatchInitializer, matchInitializer  }
            };

            for (int i = 0; i < numberOfPlayers; i++)
            {
                result.Add(MatchOrderFull(i)  , MatchOrder[i]);
                result.Add(MatchOrderStatus(i), MatchOrder[i].Status);
            }

            return result;
        }

        public virtual void UpdateProperties(IDictionary<string, object> changedProperties)
        {
            if (changedProperties == null)
                return;

            // Read before the seats, because the array is resized to this count first; a null map
            // has already been ignored above.
            changedProperties.Read(Keys.NumberOfPlayers  , ref numberOfPlayers);

            if (matchOrder.Length != numberOfPlayers)
            {
                // Growing adds null slots and shrinking drops trailing seats. For example, going
                // from 2 to 4 adds two nulls, which the loop fills with Empty seats unless the map
                // supplies them.
                Array.Resize(ref matchOrder, numberOfPlayers);
            }

            for (int i = 0; i < numberOfPlayers; i++)
            {
                changedProperties.Read(MatchOrderFull(i), ref matchOrder[i]);

                // Keeps the array free of nulls, which every seat query below dereferences.
                if (matchOrder[i] == null)
                    matchOrder[i] = Seat.Empty();
            }

            changedProperties.Read(Keys.CurrentTurn    , ref currentTurn);
            changedProperties.Read(Keys.TurnTimer      , ref turnTimer);
            changedProperties.Read(MatchId        , ref currentMatchId);
            changedProperties.Read(Keys.State          , ref state);
            changedProperties.Read(Keys.MatchInitializer, ref matchInitializer, true);
        }

        /// <summary>
        /// Returns the first non-Empty seat with this id, or -1. The status check stops Empty
        /// seats, whose UserId is null, from matching a null id.
        /// </summary>
        public int MatchOrderForUser(string userId)
        {
            for (int i = 0; i < MatchOrder.Length; i++)
                if (MatchOrder[i].Status != SeatStatus.Empty && MatchOrder[i].UserId == userId)
                    return i;

            return -1;
        }

        public int FirstEmptySeat()
        {
            for (int i = 0; i < MatchOrder.Length; i++)
                if (MatchOrder[i].Status == SeatStatus.Empty)
                    return i;

            return -1;
        }

        public bool AddPlayer(User user)
        {
            if (Players.Contains(user, User.CompareID))
                return false;

            Players.Add(user);
            return true;
        }

        /// <summary>
        /// Swaps in the new instance for the stored user with the same id and returns the old one.
        /// A null input or an unknown id returns null and changes nothing.
        /// </summary>
        public User UpdatePlayer(User user)
        {
            if (user == null)
                return null;

            int index = Players.FindIndex(u => u.id == user.id);

            if (index < 0)
                return null;

            // The finally block runs after the return value is taken, so the old entry is returned
            // and only then overwritten.
            try
            {
                return Players[index];
            }
            finally
            {
                Players[index] = user;
            }
        }

        public bool RemovePlayer(string userId)
        {
            return Players.RemoveAll(p => p.id == userId) > 0;
        }

        /// <summary>
        /// Contains uses default equality, which User does not override, so the first step keeps
        /// only entries that are the very same instances found in players. The loop then adds each
        /// missing user or replaces the stored one with the same id. When two inputs share an id,
        /// the later one is kept.
        /// </summary>
        public void SyncPlayers(IList<User> players)
        {
            Players.RemoveAll(p => !players.Contains(p));

            foreach (User p in players)
                if (!AddPlayer(p))
                    UpdatePlayer(p);
        }

        /// <summary>
        /// Returns 15 for every state; subclasses may vary it by state.
        /// </summary>
        public virtual int UserTimeout(RoomState roomState)
        {
            return 15;
        }

        #region Obsolete

        [Obsolete]
        public bool Check1vs1()
        {
            return false;
        }

        [Obsolete]
        public bool Cancel1vs1()
        {
            return false;
        }
        #endregion

        #region Container Methods

        /// <summary>
        /// Counts only PlayerSeated seats, so bots and pending invites are ignored; returns true
        /// when zero or one human is seated.
        /// </summary>
        public bool AmIAlone()
        {
            return matchOrder.Count(s => s.Status == SeatStatus.PlayerSeated) <= 1;
        }

        public User GetPlayerById(string userId)
        {
            return Players.FirstOrDefault(p => p.id == userId);
        }

        /// <summary>
        /// Checks UserId without looking at status, so a null id can return an Empty seat; returns
        /// null when nothing matches.
        /// </summary>
        public Seat GetSeatById(string userId)
        {
            return MatchOrder.FirstOrDefault(p => p.UserId == userId);
        }

        /// <summary>
        /// Status must match as well; for example, an InvitePending seat does not match a
        /// PlayerSeated seat with the same id.
        /// </summary>
        public bool ContainsUser(Seat user)
        {
            return MatchOrder.Contains(user, Seat.CompareUserID);
        }

        public bool ContainsUser(string userID)
        {
            return MatchOrder.Any(u => u.UserId == userID);
        }

        public bool ContainsBot(string botId)
        {
            return MatchOrder.Any(s => s.Status == SeatStatus.Bot && s.UserId == botId);
        }
        #endregion

        /// <summary>
        /// Placeholder {2} is State and {1} is NumberOfPlayers, so the header shows the id, then
        /// the state, then the player count.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder(string.Format("Room {0} in state {2}\n\tNumber Of Players: {1}\n\tMatch Order:\n", Id, NumberOfPlayers, State));
            foreach (Seat p in MatchOrder)
                sb.AppendFormat("\t\t{0}\n", p);

            sb.AppendLine("\tUsers:");
            foreach (User u in Players)
                sb.AppendFormat("\t\t{0}\n", u);

            sb.AppendFormat("\tCurrent Turn: {0}\n\tTurn Timeout: {1}", CurrentTurn, TurnTimer);

            return sb.ToString();
        }

        public static class Keys
        {
            public const string NumberOfPlayers = "#pl";
            public const string CurrentTurn     = "turn";
            public const string TurnTimer       = "time";
            public const string MatchId         = "mid";
            public const string State           = "state";
            public const string MatchInitializer = "init";
            public const string MatchOrderPrefix = "mo";

            public const string Visible = "vis";

            public const string HostOperationRequestId = "hori";
            public const string HostOperationRequest   = "horm";

            /// <summary>
            /// Always lists exactly four seats, whatever a room's NumberOfPlayers is.
            /// </summary>
            public static readonly string[] LobbyProperties = { NumberOfPlayers, MatchOrderFull(0), MatchOrderFull(1), MatchOrderFull(2), MatchOrderFull(3) };

            /// <summary>
            /// Whole-Seat key; for example, seat 2 gives mof2, and the status key below gives mos2.
            /// </summary>
            public static string MatchOrderFull(int seatNumber)
            {
                return string.Format("{0}f{1}", MatchOrderPrefix, seatNumber);
            }

            public static string MatchOrderStatus(int seatNumber)
            {
                return string.Format("{0}s{1}", MatchOrderPrefix, seatNumber);
            }
        }
    }
}
