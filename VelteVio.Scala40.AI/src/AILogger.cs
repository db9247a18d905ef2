/*
 * Writes bot log messages to the console with an "[IA] " prefix while enabled is true, and always
 * passes them to the replaceable log sink.
 */
using System;

namespace VelteVio.Scala40.AI
{
    public static class AILogger
    {
        public static bool enabled = true;

        public static ILogger log = NullLogger.Value;

        public static void Log(String formattedMessage, params object[] args)
        {
            if (enabled)
                Console.Out.WriteLine(string.Format("[IA] " + formattedMessage, args));

            log.Info(formattedMessage, args);
        }

    }
}
