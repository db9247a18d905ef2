/*
 * Checks Room, which holds a seat array (MatchOrder), turn and match data and a player list.
 * GetProperties writes the room out as a keyed dictionary and UpdateProperties reads one back into
 * another Room, so one client's room can be rebuilt on another. The remaining checks cover player
 * bookkeeping and the seat queries, which read MatchOrder rather than Players.
 */
using System.Collections.Generic;
using System.Linq;
using VelteVio.Multiplayer;
using Xunit;

namespace VelteVio.Tests
{
    public class RoomTests
    {
        /// <summary>
        /// Fills a three-seat room through UpdateProperties with whole Seat objects under
        /// MatchOrderFull keys: a seated player, a bot, and an invitation from u1 to u3.
        /// </summary>
        static Room SharedRoom()
        {
            var room = new Room("r1", 3);
            room.UpdateProperties(new Dictionary<string, object>
            {
                { Room.Keys.MatchOrderFull(0), new Seat(SeatStatus.PlayerSeated, "u1", "Anna", 7) },
                { Room.Keys.MatchOrderFull(1), new Seat(SeatStatus.Bot, "server-1", "Bot", 3) },
                { Room.Keys.MatchOrderFull(2), Seat.Invitation("u3", "u1") },
                { Room.Keys.CurrentTurn, 1 },
                { Room.Keys.TurnTimer, 30 },
                { Room.Keys.MatchId, 5 },
                { Room.Keys.State, RoomState.InMatch },
                { Room.Keys.MatchInitializer, new byte[] { 1, 2 } },
            });
            return room;
        }

        [Fact]
        public void PropertiesCarryTheRoomToAnotherClient()
        {
            var source = SharedRoom();
            var copy = new Room("r1", 3);
            copy.UpdateProperties(source.GetProperties());

            // Seat.CompareUserID supplies the equality for the seat arrays, so the other seat
            // fields are checked one by one below.
            Assert.Equal(source.MatchOrder, copy.MatchOrder, Seat.CompareUserID);
            Assert.Equal("Anna", copy.MatchOrder[0].UserName);
            Assert.Equal(7, copy.MatchOrder[0].UserLevel);
            Assert.Equal("u1", copy.MatchOrder[2].InviteSender);
            Assert.Equal(1, copy.CurrentTurn);
            Assert.Equal(30, copy.TurnTimer);
            Assert.Equal(5, copy.CurrentMatchId);
            Assert.Equal(RoomState.InMatch, copy.State);
            Assert.Equal(new byte[] { 1, 2 }, copy.MatchInitializer);
            // Besides the full seat, GetProperties also publishes each seat's status under its own
            // MatchOrderStatus key; seat 1 reads Bot.
            Assert.Equal(SeatStatus.Bot, source.GetProperties()[Room.Keys.MatchOrderStatus(1)]);

            // A smaller set changes only its keys; the initializer alone may be cleared by null.
            copy.UpdateProperties(new Dictionary<string, object> { { Room.Keys.CurrentTurn, 2 }, { Room.Keys.MatchInitializer, null } });
            Assert.Equal(2, copy.CurrentTurn);
            Assert.Null(copy.MatchInitializer);
            Assert.Equal(RoomState.InMatch, copy.State);
            Assert.Equal("u1", copy.MatchOrder[0].UserId);
            copy.UpdateProperties(new Dictionary<string, object> { { Room.Keys.CurrentTurn, null } });
            Assert.Equal(2, copy.CurrentTurn);

            // A NumberOfPlayers change resizes MatchOrder: going from 3 to 4 appends an Empty seat
            // and leaves existing seats alone (the bot stays in seat 1); going to 2 cuts it to two
            // seats.
            copy.UpdateProperties(new Dictionary<string, object> { { Room.Keys.NumberOfPlayers, 4 } });
            Assert.Equal(4, copy.MatchOrder.Length);
            Assert.Equal(SeatStatus.Empty, copy.MatchOrder[3].Status);
            Assert.Equal("server-1", copy.MatchOrder[1].UserId);
            copy.UpdateProperties(new Dictionary<string, object> { { Room.Keys.NumberOfPlayers, 2 } });
            Assert.Equal(2, copy.MatchOrder.Length);
        }

        [Fact]
        public void PlayersAndSeatsAreManaged()
        {
            var room = SharedRoom();
            var anna = new User("u1", "Anna", 7);
            // AddPlayer refuses a second user whose id is already present, whatever its name.
            Assert.True(room.AddPlayer(anna));
            Assert.False(room.AddPlayer(new User("u1", "Other", 1)));

            var newAnna = new User("u1", "Anna B", 8);
            // UpdatePlayer swaps in the new object for a matching id and returns the one it
            // replaced, or null when no player has that id.
            Assert.Same(anna, room.UpdatePlayer(newAnna));
            Assert.Same(newAnna, room.GetPlayerById("u1"));
            Assert.Null(room.UpdatePlayer(new User("nobody", "", 1)));

            room.AddPlayer(new User("u2", "Bob", 2));
            room.AddPlayer(new User("u4", "Dan", 2));
            var bobAgain = new User("u2", "Bob 2", 2);
            // SyncPlayers makes the player list follow the given list and its order: u4, absent
            // from it, is dropped, u3 is added, and u2 becomes the bobAgain object.
            room.SyncPlayers(new List<User> { newAnna, new User("u3", "Carl", 4), bobAgain });
            Assert.Equal(new[] { "u1", "u3", "u2" }, room.Players.Select(p => p.id));
            Assert.Same(bobAgain, room.GetPlayerById("u2"));
            Assert.True(room.RemovePlayer("u3"));
            Assert.False(room.RemovePlayer("u3"));

            // u3 was just removed from Players yet still maps to seat 2 through its invitation; no
            // seat is Empty, so FirstEmptySeat gives -1.
            Assert.Equal(0, room.MatchOrderForUser("u1"));
            Assert.Equal(2, room.MatchOrderForUser("u3"));
            Assert.Equal(-1, room.MatchOrderForUser("nobody"));
            Assert.Equal(-1, room.FirstEmptySeat());
            // True here with one seated player beside a bot and an invitation; it turns false once
            // seat 2 holds a seated player.
            Assert.True(room.AmIAlone());
            // Bots lists the ids of bot seats; the seated u1 does not count as a bot.
            Assert.Equal(new[] { "server-1" }, room.Bots);
            Assert.True(room.ContainsBot("server-1"));
            Assert.False(room.ContainsBot("u1"));
            // Seat 2 is Invitation(u3, u1): a seated u3 does not match it but an invitation for u3
            // with no sender does, so the status counts here and the sender does not.
            Assert.False(room.ContainsUser(new Seat(SeatStatus.PlayerSeated, "u3", "Carl", 4)));
            Assert.True(room.ContainsUser(Seat.Invitation("u3", null)));

            // MatchOrder hands back the room's own array, so writing into it changes the seats the
            // queries see.
            room.MatchOrder[1] = Seat.Empty();
            Assert.Equal(1, room.FirstEmptySeat());
            room.MatchOrder[2] = new Seat(SeatStatus.PlayerSeated, "u3", "Carl", 4);
            Assert.False(room.AmIAlone());
        }
    }
}
