using System;
using System.Collections.Generic;

namespace VelteVio.Scala40.AI
{
    /// <summary>
    /// Exception thrown by bot reasoning in case the parameters, the current state of the game/hand, or any other reason
    /// is unexpected and cannot be handled. In general the caller shouldn't assume that some actions always
    /// exist for this reason, and should always verify the return value.
    /// </summary>
    public class Scala40IAException : System.Exception
    {
        public Scala40IAException()
        {

        }

        public Scala40IAException(string msg)
            : base(msg)
        {

        }

        public Scala40IAException(string msg, Exception innerE)
            : base (msg, innerE)
        {

        }
    }

        /// <summary>
        /// Defines the failure modes in case the game state is unexpected (e.g. the game rules were updated
        /// and this old class don't correspond to new behaviour) or any other unresolved exception is thrown
        /// during reasoning.
        /// </summary>
    public static class Scala40AIConfig
    {
        /// <summary>
        /// When evaluate is called and reasoning or AI exceptions occur they are handled
        /// based on this enum.
        /// </summary>
        public enum ReasoningFailureHandling
        {
            /// <summary>
            /// Complies with the BotPolicies.Evaluate premise: exceptions are thrown and the caller is in charge of handling them approprietly. This
            /// is the suggested way to debug bot reasoning.
            /// </summary>
            ThrowException,

            /// <summary>
            /// The evaluate function returns an empty list of game actions in case of failure.
            /// </summary>
            EmptyList,

            /// <summary>
            /// The evaluate function returns null.
            /// </summary>
            Null
        }

        /// <summary>
        /// The publicly active reasoning failure handling model.
        /// </summary>
        public static ReasoningFailureHandling failureHandling = ReasoningFailureHandling.ThrowException;

        /// <summary>
        /// If true then exceptions are catched during individual policy evaluation (but the overall evaluation may still throw it). This is generally used on release, when execution time is expected to be long,
        /// in order to never crash the game because of reasoning un-robustness in corner cases.
        /// </summary>
        public static bool CatchReasoningExceptions = false;

        /// <summary>
        /// A dirty fix to the icredibly common IL2CPP Random() exception of  unknown origin. It forces the use of deterministic algorithms instead of the commonly used
        /// non-deterministic (e.g. Random() function). This implies lower game quality. 
        /// </summary>
        public static bool AlwaysDeterministic = false;
    }
    
    /// <summary>
    /// Base for all bot policies: wraps a subclass's reasoning with one fallback step and the
    /// configured failure handling.
    /// </summary>
    public abstract class BotPolicy
    {
        protected ScalaBot parentBot;

        /// <summary>
        /// In case this policy fails (e.g. to find a certain action) the given fallback policy
        /// is evaluated. This is how the bot implement subroutines.
        /// </summary>
        protected BotPolicy fallbackPolicy;

        /// <summary>
        /// Last exception thrown during evaluation, if any (null otherwise)
        /// </summary>
        protected Scala40IAException lastException;

        /// <summary>
        /// parentBot gives policies access to the owner, the validators and the other policy lists.
        /// </summary>
        public BotPolicy(ScalaBot parentBot)
        {
            this.parentBot = parentBot;
        }

        /// <summary>
        /// Implemented policy code implemented in derived classes. As far as the exterl user is concerned this function shouldn't be used.
        /// </summary>
        protected abstract List<GameAction> Evaluate_Internal(GameState gameState, List<GameAction> prevActions = null);

        /// <summary>
        /// Evaluates this policy (and its fallback policy if this one finds nothing) and handles failures
        /// according to the active reasoning failure handling model.
        /// </summary>
        public List<GameAction> Evaluate(GameState gameState, List<GameAction> prevAction = null)
        {
            lastException = null;

            List<GameAction> retVal = null;
            try
            {
                retVal = Evaluate_Internal(gameState, prevAction);

                if (retVal == null && fallbackPolicy != null)
                    retVal = fallbackPolicy.Evaluate_Internal(gameState, prevAction);
            }
            catch (Exception e) when (Scala40AIConfig.CatchReasoningExceptions || Scala40AIConfig.failureHandling != Scala40AIConfig.ReasoningFailureHandling.ThrowException)
            {
                // A reasoning failure is handled below like a policy that found nothing.
                lastException = new Scala40IAException(e.Message, e);
            }

            // Handle failures according to settings
            if (retVal == null)
            {
                switch (Scala40AIConfig.failureHandling)
                {
                    case Scala40AIConfig.ReasoningFailureHandling.ThrowException:
                        // Wraps the recorded exception as the inner exception so the original
                        // stack trace is kept.
                        if (lastException != null)
                            throw new Scala40IAException(lastException.Message, lastException);
                        else
                            throw new Scala40IAException("[IA] Generic policy exception");

                    // Returns empty list if no other options
                    case Scala40AIConfig.ReasoningFailureHandling.EmptyList:
                        return new List<GameAction>();

                    // Return plain null
                    case Scala40AIConfig.ReasoningFailureHandling.Null:
                        return null;
                }
            }

            // Success, return found game actions.
            return retVal;
        }
    }
}
