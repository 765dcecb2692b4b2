/*
 * Holds hardware and operating-system identifiers of the current machine, gathered when an
 * instance is made. The constructor is private, so RetrieveInformation is the only way to get an
 * instance, and it always calls LoadInformation before returning it. RetrieveInformationAsync runs
 * the same call on a task. GetIEnumerable is a WMI helper that lists one property across all
 * instances of a management class.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Threading.Tasks;

namespace Pellefen.Complex.Licensing.Utils {
    public sealed partial class SystemInformation {
        /// <summary>
        /// Private so that no instance can be created before LoadInformation has run.
        /// </summary>
        private SystemInformation() {
        }

        public static SystemInformation RetrieveInformation() {
            var data = new SystemInformation();
            data.LoadInformation();

            return data;
        }

        public static Task<SystemInformation> RetrieveInformationAsync() {
            // StartNew runs RetrieveInformation on the thread pool; its exceptions surface when
            // the task is awaited or its Result is read.
            return Task.Factory.StartNew(RetrieveInformation);
        }

        /// <summary>
        /// Returns an empty list when the class has no instances or none has a value for the
        /// property. Nulls are skipped, not kept as placeholders, so list positions do not line up
        /// with instances.
        /// </summary>
        private List<string> GetIEnumerable(string className, string propery) {
            var collection = new List<string>();

            // GetInstances enumerates the WMI objects of className on the local machine.
            var instances = new ManagementClass(className).GetInstances();

            foreach (ManagementBaseObject o in instances) {
                var serialNumber = o.Properties[propery].Value;
                if (serialNumber == null) {
                    continue;
                }

                collection.Add(serialNumber.ToString());
            }

            return collection;
        }

        #region CpuSerialNumber

        /// <summary>
        /// DebuggerBrowsable Never hides the backing fields in the debugger so that only the
        /// properties show.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _cpuSerialNumber;

        public string CpuSerialNumber {
            get { return this._cpuSerialNumber; }
            private set { this._cpuSerialNumber = value; }
        }

        #endregion

        #region MainBoardSerialNumber

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mainBoardSerialNumber;

        public string MainBoardSerialNumber {
            get { return this._mainBoardSerialNumber; }
            private set { this._mainBoardSerialNumber = value; }
        }

        #endregion

        #region HddSerialNumbers

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _hddSerialNumbers;

        /// <summary>
        /// Like every property here, it has a private setter, so values are set only from inside
        /// this class.
        /// </summary>
        public List<string> HddSerialNumbers {
            get { return this._hddSerialNumbers; }
            private set { this._hddSerialNumbers = value; }
        }
        #endregion

        #region LogicalDiskDrivesSerialNumbers

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _logicalDiskDrivesSerialNumbers;

        public List<string> LogicalDiskDrivesSerialNumbers {
            get { return this._logicalDiskDrivesSerialNumbers; }
            private set { this._logicalDiskDrivesSerialNumbers = value; }
        }
        #endregion

        #region RamSerialNumbers

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _ramSerialnumbers;

        public List<string> RamSerialNumbers {
            get { return this._ramSerialnumbers; }
            private set { this._ramSerialnumbers = value; }
        }

        #endregion

        #region OperatingSystemSerialNumber

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _operatingSystemSerialNumber;

        public string OperatingSystemSerialNumber {
            get { return this._operatingSystemSerialNumber; }
            private set { this._operatingSystemSerialNumber = value; }
        }
        #endregion
    }
}
