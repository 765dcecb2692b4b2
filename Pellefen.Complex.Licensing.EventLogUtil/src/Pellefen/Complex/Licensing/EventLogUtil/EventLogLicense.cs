/*
 * Keeps license state as entries in a Windows event log. License messages are written with event
 * ID 2 and rollbacks with event ID 3, both under category 2, and the reads pick entries back out
 * by those same IDs. Every write and read goes through one EventLogWriter instance. Only
 * RegisterLicense calls EnsureEventLog before writing; AddLicenseMessage and AddRollbackLicense
 * write without it.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Pellefen.Complex.Licensing.EventLogUtil;
namespace Pellefen.Complex.Licensing.EventLogUtil
{
    public sealed class EventLogLicense
    {
        public EventLogLicense()
        {
        }
        public void RegisterLicense(string licMessage)
        {
            writer.EnsureEventLog();
            WriteEntry(licMessage, EventLogEntryType.Information, 2, 2);
        }

        public bool IsLicenseLogExist()
        {
            // Looks for the log under the name from StringDecryptor.Decrypt(-1415560833), which is
            // the same name RemoveEventLog deletes.
            var exists = EventLog.Exists(StringDecryptor.Decrypt(-1415560833));
            bool result;
            if (exists)
                result = true;
            else
                result = false;
            return result;
        }

        public bool IsLicenseSourceExist()
        {
            var exists = EventLog.SourceExists(StringDecryptor.Decrypt(-1415560860));
            bool result;
            if (exists)
                result = true;
            else
                result = false;
            return result;
        }

        /// <summary>
        /// A license counts as current only when there is a last event, the entry list is not
        /// empty, and that last event is not a rollback (ID 3). For example, a last event with ID 2
        /// returns true. GetLastEvent is called twice here, so the log is read twice.
        /// </summary>
        public bool IsActualLicenseExits()
        {
            bool hasEvents = GetLastEvent() != null && GetAllEvents().Count != 0;
            bool isNotRollback;
            if (hasEvents)
            {
                isNotRollback = !(GetLastEvent().EventID == 3);
                if (isNotRollback)
                {
                    return true;
                }
            }

            return false;
        }

        public void AddLicenseMessage(string message) { WriteEntry(message, EventLogEntryType.Information, 2, 2); }
        public void AddRollbackLicense(string message) { WriteEntry(message, EventLogEntryType.Information, 3, 2); }
        public EventLogEntry GetLicense()
        {
            var entry = writer.GetFilteredEntry(false, 2, 2);
            return entry;
        }

        public EventLogEntry GetLastEvent()
        {
            var entry = writer.GetEdgeEntry(false);
            return entry;
        }

        public EventLogEntry GetRollbackInfo()
        {
            var entry = writer.GetFilteredEntry(false, 3, 2);
            return entry;
        }

        public List<EventLogEntry> GetAllEvents()
        {
            var entries = writer.GetAllEntries();
            return entries;
        }
        public void RemoveEventLog() { EventLog.Delete(StringDecryptor.Decrypt(-1415560833)); }
        private void WriteEntry(string message, EventLogEntryType entryType, int eventId, short category) { writer.WriteEntry(message, entryType, eventId, category); }
        private readonly EventLogWriter writer = new EventLogWriter();
    }
}
