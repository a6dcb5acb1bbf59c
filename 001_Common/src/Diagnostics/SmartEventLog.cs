using System.Diagnostics;

namespace FenvaLio.SightMax.Diagnostics
{
    /// <summary>
    /// Writes the programs' errors to the event log, under the event IDs of ExceptionLogging.
    /// </summary>
    public class SmartEventLog
    {
        public const string OperatorGuiSource = "SightMax Operator GUI";

        /// <summary>
        /// The message is traced as well. The enum value becomes the numeric event ID, and a
        /// missing event source is registered on first write, which needs administrative rights.
        /// </summary>
        public static void WriteEntryForOperatorGui(string message, EventLogEntryType type, EventIdTypeForOperatorGui eventID)
        {
            Trace.WriteLine(message);
            EventLog.WriteEntry(OperatorGuiSource, message, type, (int)eventID);
        }
    }
}
