/*
 * Checks User: the property dictionary round trip to another client, the service pause that shows
 * locally but is not sent, and the bots made by NewBot.
 */
using VelteVio.Multiplayer;
using Xunit;

namespace VelteVio.Tests
{
    public class UserTests
    {
        [Fact]
        public void PropertiesCarryTheUserToAnotherClient()
        {
            var user = new User("u1", "Anna", 150, pausedForService: true)
            {
                readyFor1vs1 = true,
                restartForMatchId = 4,
                lastReceivedMoveID = 9,
            };
            user.Paused = true;
            var copy = new User("x", "y", 1);
            copy.UpdateProperties(user.GetProperties());

            Assert.Equal("u1", copy.id);
            Assert.Equal("Anna", copy.name);
            // Level 150 comes back as 99, so the level is capped along the round trip.
            Assert.Equal(99, copy.level);
            Assert.True(copy.readyFor1vs1);
            Assert.Equal(4, copy.restartForMatchId);
            Assert.Equal(9, copy.lastReceivedMoveID);
            Assert.True(copy.Paused);
            // The constructor's pausedForService is not carried, so the copy is Paused but not
            // ShouldBeBot.
            Assert.False(copy.ShouldBeBot);
        }

        [Fact]
        public void ServicePauseShowsButIsNotSent()
        {
            var user = new User("u1", "Anna", 5);
            user.SetPausedForService(true);
            Assert.True(user.Paused);
            Assert.True(user.ShouldBeBot);
            // Clearing Paused does not end a service pause; Paused still reads true.
            user.Paused = false;
            Assert.True(user.Paused);

            var copy = new User("u1", "Anna", 5);
            copy.UpdateProperties(user.GetProperties());
            // Only the service pause was set, so the copy sees neither Paused nor ShouldBeBot.
            Assert.False(copy.Paused);
            Assert.False(copy.ShouldBeBot);
        }

        [Fact]
        public void NewBotIsAServerGuest()
        {
            var bot = User.NewBot(0);
            Assert.StartsWith("server-", bot.id);
            Assert.StartsWith("$GUEST$ ", bot.name);
            Assert.Equal(1, bot.level);
            // Different NewBot arguments give different ids.
            Assert.NotEqual(bot.id, User.NewBot(1).id);
        }
    }
}
