// Bots play one game of Scala 40 with the library's classes: dotnet run --project example -- [players] [seed]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VelteVio.Scala40;
using VelteVio.Scala40.AI;

int players = args.Length > 0 ? int.Parse(args[0]) : 2;
int seed = args.Length > 1 ? int.Parse(args[1]) : 1;
const int TurnLimit = 300;

var serializer = new Scala40Serializer();
var runValidator = new RunValidator();
var scores = new ScoreCalculator(runValidator);
var executor = new ActionExecutor(scores, runValidator);
var localValidator = new LocalActionValidator(scores, runValidator, 40);
var validator = new GlobalActionValidator(localValidator, new FutureActionValidator(scores, runValidator, 40),
    gs => (GameState)serializer.DeepClone(gs), executor);

Scala40AIConfig.CatchReasoningExceptions = true;
AILogger.enabled = false;

var initializer = new GameInitializer { numberOfPlayers = players, randomSeed = seed };
var state = new GameState(initializer);
var replay = new GameReplay { GameInitializer = initializer, Actions = new List<GameAction>() };
var bots = state.Players.Select(p => new ScalaBot(p, runValidator, localValidator)).ToArray();
var fallbacks = state.Players.Select(p => new TimeoutBot(p, runValidator, localValidator)).ToArray();
EndGameChange end = null;

// Returns false without recording anything when the bot offers no actions or the game refuses
// them, so the caller can try the fallback bot. Several actions are wrapped in one CompositeAction
// for the current player and judged as one. Each change is applied to the state before the bots
// are told of it.
bool Play(IEnumerable<GameAction> actions)
{
    var list = actions?.ToList() ?? new List<GameAction>();
    if (list.Count == 0)
        return false;
    var action = list.Count == 1 ? list[0] : new CompositeAction { PlayerId = state.CurrentPlayerId, Actions = list };
    var validity = action.Accept(validator, state);
    if (validity != ActionValidity.Ok)
    {
        Console.WriteLine($"  refused ({validity}): {action}");
        return false;
    }
    Console.WriteLine($"Turn {state.CumulatedTurn}, player {state.CurrentPlayerId}: {action}");
    replay.Actions.Add(action);
    foreach (var change in action.Accept(executor, state))
    {
        change.Apply(state);
        foreach (var bot in bots.Concat<IBot>(fallbacks))
            bot.OnGameStateChange(change);
        // A change that is not an EndGameChange leaves the earlier value of end in place.
        end = change as EndGameChange ?? end;
    }
    return true;
}

Play(new[] { new StartGame() });
// TurnLimit stops games in which no player closes: the loop runs while CumulatedTurn is at most
// 300.
while (state.WinnerId == -1 && state.CumulatedTurn <= TurnLimit)
{
    int player = state.CurrentPlayerId;
    // The TimeoutBot for the same player is asked only when the ScalaBot's play is refused or
    // empty; if both fail, the game stops.
    if (!Play(bots[player].CalculatePlay(state)) && !Play(fallbacks[player].CalculatePlay(state)))
    {
        Console.WriteLine($"No move of player {player} was accepted.");
        break;
    }
}

// end stays null when the loop stopped at the turn limit or because no move was accepted.
if (end == null)
    Console.WriteLine($"No winner: the game stopped at turn {state.CumulatedTurn} (turn limit {TurnLimit}).");
else
    Console.WriteLine($"Player {end.WinnerId} wins. Final scores: {string.Join(", ", end.FinalScores)}");

using (var stream = new MemoryStream())
{
    serializer.Serialize(stream, replay);
    // The stream is rewound so Deserialize reads the replay from its first byte; stream.Length is
    // the size of the serialized replay.
    stream.Position = 0;
    var loaded = (GameReplay)serializer.Deserialize(stream, null, typeof(GameReplay));
    Console.WriteLine($"Replay saved ({stream.Length} bytes) and read back: {loaded.Actions.Count} actions.");
}
