using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace Pellefen.Complex.Licensing.EventLogUtil
{
    /// <summary>
    /// Wraps one fixed event log and its source, opening a fresh EventLog handle on the local
    /// machine for each call.
    /// </summary>
    internal sealed class EventLogManager
    {
        // Log parameters
        private const string SOURCE = "Pellefen License";
        /// <summary>
        /// SOURCE is registered only under this log, so writes through SOURCE land here.
        /// </summary>
        private const string LOGNAME = "Pellefen Complex";

        #region SYSTEM.DIAGNOSTICS.EVENTLOG
        /// <summary>
        /// Create the Source and Event Log (do not close System.Diagnostics.EventLog object)
        /// </summary>
        public bool Create()
        {
            // Can only create Source when Event Log does not exist!
            if (!EventLog.Exists(LOGNAME) && !EventLog.SourceExists(SOURCE))
            {
                // Registering the source under LOGNAME also brings the log itself into being.
                EventLog.CreateEventSource(new EventSourceCreationData(SOURCE, LOGNAME));

                return true; // Create successful
            }

            // Also reached when only one of the log or the source exists; nothing is registered
            // then.
            return false; // Already exist!
        }

        /// <summary>
        /// Write message in Event Log
        /// </summary>
        /// <param name="message">The message you want to write in EventLog</param>
        public void Write(string message)
        {
            if (Create() || EventLog.Exists(LOGNAME)) // Create the Event Log when missing, then check it exists
            {
                using (EventLog eventLog = new EventLog(LOGNAME, Environment.MachineName, SOURCE))
                {
                    eventLog.WriteEntry(message);
                }
            }
        }

        /// <summary>
        /// Write message in EventLog
        /// </summary>
        /// <param name="message">The message you want to write in EventLog</param>
        /// <param name="eventType">Event Type</param>
        /// <param name="eventID">ID of the message</param>
        /// <param name="category">Category of the message</param>
        public bool Write(string message, EventLogEntryType eventType, int eventID, short category)
        {
            if (Create() || EventLog.Exists(LOGNAME)) // Create the Event Log when missing, then check it exists
            {
                using (EventLog eventLog = new EventLog(LOGNAME, Environment.MachineName, SOURCE))
                {
                    eventLog.WriteEntry(message, eventType, eventID, category);
                }

                return true; // If write is succeeded
            }

            return false; // Write message failed
        }

        /// <summary>
        /// Read EventLog entry from the top of the log entries or from the buttom depending on parameters
        /// </summary>
        /// <param name="direction">True = read first entry in EventLog. False = read last entry in EventLog</param>
        /// <returns>EventLog entry</returns>
        public EventLogEntry Read(bool direction)
        {
            // Returns null without opening the log when either the log or the source is missing.
            if (!EventLog.Exists(LOGNAME) || !EventLog.SourceExists(SOURCE))
            {
                return null;
            }

            using (EventLog eventLog = new EventLog(LOGNAME, Environment.MachineName, SOURCE))
            {
                // Guards the array access below, which would throw on an empty log.
                if (eventLog.Entries.Count == 0)
                {
                    return null; // Log entries not found
                }

                // Copy log entries to array
                EventLogEntry[] logEntries = new EventLogEntry[eventLog.Entries.Count];
                // Entries is a non-generic collection; copying to a typed array lets LINQ First
                // and Last work on it.
                eventLog.Entries.CopyTo(logEntries, 0);

                if (direction) // Read first entry
                {
                    return logEntries.First();
                }
                else // Read last entry
                {
                    return logEntries.Last();
                }
            }
        }

        /// <summary>
        /// Read a specified EventLog entry based on ID and Category
        /// </summary>
        /// <param name="direction">True = read first matching entry. False = read last matching entry</param>
        /// <param name="eventID">ID of the event you are looking for</param>
        /// <param name="category">Category of the event you are looking for</param>
        /// <returns>EventLog entry</returns>
        public EventLogEntry Read(bool direction, int eventID, short category)
        {
            if (!EventLog.Exists(LOGNAME) || !EventLog.SourceExists(SOURCE))
            {
                return null;
            }

            using (EventLog eventLog = new EventLog(LOGNAME, Environment.MachineName, SOURCE))
            {
                if (eventLog.Entries.Count == 0)
                {
                    return null; // Log entries not found
                }

                // Copy log entries to array
                EventLogEntry[] logEntries = new EventLogEntry[eventLog.Entries.Count];
                eventLog.Entries.CopyTo(logEntries, 0);

                if (direction) // Read first event entry
                {
                    // FirstOrDefault gives null when no entry has both this InstanceId and
                    // CategoryNumber.
                    return (from e in logEntries
                            where e.InstanceId == eventID && e.CategoryNumber == category // Specify requirements
                            select e).FirstOrDefault();
                }
                else // Read last event entry
                {
                    // LastOrDefault gives null the same way when no entry matches.
                    return (from e in logEntries
                            where e.InstanceId == eventID && e.CategoryNumber == category // Specify requirements
                            select e).LastOrDefault();
                }
            }
        }

        /// <summary>
        /// Read all log entries in Event Viewer and store them in a list
        /// </summary>
        /// <returns>Return all log entries</returns>
        public List<EventLogEntry> ReadAll()
        {
            // Check if Event Log exist (returns bool)
            if (EventLog.Exists(LOGNAME) && EventLog.SourceExists(SOURCE))
            {
                List<EventLogEntry> objectList = new List<EventLogEntry>();

                using (EventLog eventLog = new EventLog(LOGNAME, Environment.MachineName, SOURCE))
                {
                    // Copy log entries to array
                    EventLogEntry[] logEntries = new EventLogEntry[eventLog.Entries.Count];
                    eventLog.Entries.CopyTo(logEntries, 0);

                    // Populate list types
                    objectList.AddRange(logEntries);

                    return objectList; // List with all EventViewer entries
                }
            }
            // Null means the log or source is missing; an existing log with no entries yields an
            // empty list.
            return null; // File or entries does not exist
        }
        #endregion EventLog
    }
}
