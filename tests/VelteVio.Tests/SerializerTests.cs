/*
 * Round-trips a GameState and a GameReplay through Serializer over a MemoryStream and checks the
 * loaded objects field by field. Write and Read wrap Serialize and Deserialize; byte comparisons
 * then require that writing a loaded or deep-cloned state yields exactly the first bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VelteVio.Scala40;
using Xunit;
using static VelteVio.Tests.Game;

namespace VelteVio.Tests
{
    public class SerializerTests
    {
        static byte[] Write(object value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, value);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Deserialize is given a null second argument and the target type, and its object result
        /// is cast to T.
        /// </summary>
        static T Read<T>(byte[] data)
        {
            using (var stream = new MemoryStream(data))
                return (T)Serializer.Deserialize(stream, null, typeof(T));
        }

        [Fact]
        public void AGameStateIsSavedAndLoaded()
        {
            // One Draw is played and then fields are set directly, so the saved state covers an
            // Apertura, a picked joker, a tabled run with a joker and a variant flag.
            var game = new Game(players: 3);
            game.Play(new Draw());
            game.State.Players[0].Apertura = 1;
            game.State.Players[0].PickedJoker = Joker(2);
            var run = game.Table(0, C(4, Suit.Cuori), Joker(), C(6, Suit.Cuori));
            game.State.Variants = GameVariants.FirstCanPlayAfterDrawing;

            var data = Write(game.State);
            var loaded = Read<GameState>(data);
            var state = game.State;

            // No winner was set, and the loaded WinnerId is -1.
            Assert.Equal(-1, loaded.WinnerId);
            Assert.Equal(state.TurnPhase, loaded.TurnPhase);
            Assert.Equal(state.CumulatedTurn, loaded.CumulatedTurn);
            Assert.Equal(state.Variants, loaded.Variants);
            Assert.Equal(state.Mazzo.Cards, loaded.Mazzo.Cards);
            Assert.Equal(state.Scarti.Cards, loaded.Scarti.Cards);
            Assert.Equal(3, loaded.Players.Length);
            for (int i = 0; i < 3; i++)
                Assert.Equal(state.Players[i].Mano.Cards, loaded.Players[i].Mano.Cards);
            Assert.Equal(1, loaded.Players[0].Apertura);
            // Assert.Same shows a loaded card is the very instance Joker(2) returns, not a new
            // object, so cards can be compared by reference.
            Assert.Same(Joker(2), loaded.Players[0].PickedJoker);
            // The run is looked up in the loaded Giochi with the original run object, and its
            // cards and joker replacement must match.
            var loadedRun = loaded.Giochi.GetRun(run);
            Assert.Equal(run.Cards, loadedRun.Cards);
            Assert.Equal(run.JokerReplacement, loadedRun.JokerReplacement);
            // Writing the loaded state again, and writing a DeepClone of the original, must both
            // reproduce the bytes of data exactly.
            Assert.Equal(data, Write(loaded));
            Assert.Equal(data, Write(Serializer.DeepClone(state)));
        }

        [Fact]
        public void AReplayIsSavedAndLoaded()
        {
            // The replay nests a CompositeAction inside the action list, and its initializer
            // carries MatchState lists whose order must survive.
            var replay = new GameReplay
            {
                GameInitializer = new GameInitializer
                {
                    numberOfPlayers = 2,
                    randomSeed = 42,
                    matchState = new MatchState { targetScore = 101, scores = new List<int> { 10, 0 }, respawned = new List<bool> { false, true }, gamesPlayed = 2 }
                },
                Actions = new List<GameAction>
                {
                    new StartGame(),
                    new Draw(),
                    new CompositeAction { Actions = new List<GameAction> {
                        new MakeRun { PlayerId = 1, SelectedCards = new[] { C(5, Suit.Cuori), Joker() }, AttachTo = new RunId { Value = 3 }, JokerReplaces = C(7, Suit.Cuori) },
                        new ConfirmOpen { PlayerId = 1 } } },
                    new PickUp { PlayerId = 1 },
                    new Discard { PlayerId = 1, SelectedCard = C(9, Suit.Fiori, 1) },
                }
            };

            var loaded = Read<GameReplay>(Write(replay));

            Assert.Equal(42, loaded.GameInitializer.randomSeed);
            Assert.Equal(new[] { 10, 0 }, loaded.GameInitializer.matchState.scores);
            Assert.Equal(new[] { false, true }, loaded.GameInitializer.matchState.respawned);
            Assert.Equal(2, loaded.GameInitializer.matchState.gamesPlayed);
            // Actions are compared through their ToString text, then a few fields are checked by
            // casting to the concrete types.
            Assert.Equal(replay.Actions.Select(a => a.ToString()), loaded.Actions.Select(a => a.ToString()));
            var makeRun = (MakeRun)((CompositeAction)loaded.Actions[2]).Actions[0];
            Assert.Equal(3, makeRun.AttachTo.Value);
            Assert.Same(C(7, Suit.Cuori), makeRun.JokerReplaces);
            // Cards inside actions also load as the same instances, including one with the third
            // argument 1.
            Assert.Same(C(9, Suit.Fiori, 1), ((Discard)loaded.Actions[4]).SelectedCard);
        }
    }
}
