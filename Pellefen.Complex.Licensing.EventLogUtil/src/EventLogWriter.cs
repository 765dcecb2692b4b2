/*
 * Wraps the Windows event log for one log name and one source name, both obtained at run time from
 * StringDecryptor by fixed ids. EnsureEventLog registers the source for that log, and the two
 * write methods call it before writing. If it created nothing, they still write when the log
 * already exists. The three read methods open the log, copy every entry into an array and pick
 * from it. Every call opens and disposes its own EventLog instance, so no state is kept between
 * calls and the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Pellefen.Complex.Licensing.EventLogUtil;
internal sealed class EventLogWriter
{
    public EventLogWriter() { }
    /// <summary>
    /// Returns true only when this call has just created the source bound to the log. When the log
    /// already exists or the source is already registered, it creates nothing and returns false.
    /// </summary>
    public bool EnsureEventLog()
    {
        if (!EventLog.Exists(StringDecryptor.Decrypt(-1415560833)) && !EventLog.SourceExists(StringDecryptor.Decrypt(-1415560860)))
        {
            EventSourceCreationData sourceData = new EventSourceCreationData(StringDecryptor.Decrypt(-1415560860), StringDecryptor.Decrypt(-1415560833));
            EventLog.CreateEventSource(sourceData); return true;
        }

        return false;
    }

    public void WriteMessage(string message)
    {
        // Writes when EnsureEventLog has just registered the source or the log already exists;
        // otherwise the message is dropped without any error.
        if (EnsureEventLog() || EventLog.Exists(StringDecryptor.Decrypt(-1415560833)))
            using (EventLog eventLog = new EventLog(StringDecryptor.Decrypt(-1415560833), Environment.MachineName, StringDecryptor.Decrypt(-1415560860))) { eventLog.WriteEntry(message); }
    }

    /// <summary>
    /// Uses the same guard as WriteMessage, but reports whether the entry was written; eventId and
    /// category go straight to EventLog.WriteEntry.
    /// </summary>
    public bool WriteEntry(string message, EventLogEntryType entryType, int eventId, short category)
    {
        if (EnsureEventLog() || EventLog.Exists(StringDecryptor.Decrypt(-1415560833)))
            using (EventLog eventLog = new EventLog(StringDecryptor.Decrypt(-1415560833), Environment.MachineName, StringDecryptor.Decrypt(-1415560860))) { eventLog.WriteEntry(message, entryType, eventId, category); return true; }

        return false;
    }

    public EventLogEntry GetEdgeEntry(bool first)
    {
        // Gives up when either the log or the source is missing, whereas GetFilteredEntry gives up
        // only when both are missing.
        if (!EventLog.Exists(StringDecryptor.Decrypt(-1415560833)) || !EventLog.SourceExists(StringDecryptor.Decrypt(-1415560860))) return null;

        using (EventLog eventLog = new EventLog(StringDecryptor.Decrypt(-1415560833), Environment.MachineName, StringDecryptor.Decrypt(-1415560860)))
        {
            // An empty log returns null here, so First and Last below never run on an empty array.
            if (eventLog.Entries.Count == 0) return null;
            EventLogEntry[] entries = new EventLogEntry[eventLog.Entries.Count];
            eventLog.Entries.CopyTo(entries, 0);
            // With first true the entry at index 0 is returned; otherwise the final element of the
            // copied array is returned.
            return first ? entries.First() : entries.Last();
        }
    }

    public EventLogEntry GetFilteredEntry(bool first, int eventId, short category)
    {
        if (!EventLog.Exists(StringDecryptor.Decrypt(-1415560833)) && !EventLog.SourceExists(StringDecryptor.Decrypt(-1415560860))) return null;

        using (EventLog eventLog = new EventLog(StringDecryptor.Decrypt(-1415560833), Environment.MachineName, StringDecryptor.Decrypt(-1415560860)))
        {
            if (eventLog.Entries.Count == 0) return null;
            EventLogEntry[] entries = new EventLogEntry[eventLog.Entries.Count];
            eventLog.Entries.CopyTo(entries, 0);
            // Matches on InstanceId and CategoryNumber together and returns null when no entry has
            // both; for example eventId 2 with category 2 skips an entry with id 2 in category 3.
            if (first) return entries.Where(entry => entry.InstanceId == eventId && entry.CategoryNumber == category).FirstOrDefault();
            return entries.Where(entry => entry.InstanceId == eventId && entry.CategoryNumber == category).LastOrDefault();
        }
    }

    /// <summary>
    /// Returns null when the log or the source is missing, but an empty list when the log exists
    /// and holds no entries.
    /// </summary>
    public List<EventLogEntry> GetAllEntries()
    {
        if (EventLog.Exists(StringDecryptor.Decrypt(-1415560833)) && EventLog.SourceExists(StringDecryptor.Decrypt(-1415560860)))
            using (EventLog eventLog = new EventLog(StringDecryptor.Decrypt(-1415560833), Environment.MachineName, StringDecryptor.Decrypt(-1415560860)))
            {
                List<EventLogEntry> result = new List<EventLogEntry>();
                EventLogEntry[] entries = new EventLogEntry[eventLog.Entries.Count];
                eventLog.Entries.CopyTo(entries, 0);
                result.AddRange(entries);
                return result;
            }

        return null;
    }
}
