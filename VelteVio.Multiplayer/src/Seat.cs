/*
 * Describes one room slot as an immutable value: its status, occupant id, name and level, and the
 * sender of a pending invite. Instances come from Empty(), Invitation() or the public constructor.
 * The nested comparer defines equality by status and id.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace VelteVio.Multiplayer
{
    [Serializable]
    public class Seat
    {
        /// <summary>
        /// Despite the field's name, equality here also requires a matching Status.
        /// </summary>
        public static readonly IEqualityComparer<Seat> CompareUserID = new StatusAndIdComparer();

        public readonly SeatStatus Status;
        public readonly string UserId;
        public readonly string UserName;
        public readonly int UserLevel;

        public readonly string InviteSender;

        private Seat()
        {
        }

        private Seat(string uid, string inviteSender)
        {
            Status = SeatStatus.InvitePending;
            UserId = uid ?? string.Empty;
            InviteSender = inviteSender ?? string.Empty;
        }

        /// <summary>
        /// An Empty status returns early, leaving id and name null and level 0. Otherwise nulls
        /// become empty strings and level is clamped to 1–99, so 0 becomes 1 and 150 becomes 99.
        /// </summary>
        public Seat(SeatStatus status, string uid, string uname, int ulevel)
        {
            if ((Status = status) == SeatStatus.Empty)
                return;

            UserId = uid ?? string.Empty;
            UserName = uname ?? string.Empty;
            UserLevel = Math.Min(Math.Max(ulevel, 1), 99);
        }

        public static Seat Empty()
        {
            return new Seat();
        }

        public static Seat Invitation(string userId, string sender)
        {
            return new Seat(userId, sender);
        }

        public override string ToString()
        {
            return Status == SeatStatus.Empty
                ? "[Empty Seat]"
                : string.Format("[{0}: User ID = {1}, Name = {2}, Level = {3}]",
                Status, UserId, UserName, UserLevel);
        }

        private class StatusAndIdComparer : IEqualityComparer<Seat>
        {
            public bool Equals(Seat x, Seat y)
            {
                return x.Status == y.Status && x.UserId == y.UserId;
            }

            public int GetHashCode(Seat obj)
            {
                // Empty seats hash to 0. Other seats mix the status, shifted left 8 bits, with the
                // id hash, relying on the constructors giving every non-Empty seat a non-null
                // UserId.
                return (obj.Status == SeatStatus.Empty) ? 0 : ((byte)obj.Status << 8) ^ obj.UserId.GetHashCode();
            }
        }
    }
}
