// Stand-in for the few WMI members that SystemInformation calls (System.Management), whose Mono
// build throws NotImplementedException from GetInstances. Every class has one instance, and each
// property of it reads as this machine's id (/etc/machine-id) joined with the class and property
// names: the same on every run, so the hardware hash that LicenseDecoder keys on stays stable.
using System.IO;

namespace System.Management {
    internal sealed class ManagementClass {
        private readonly string className;

        public ManagementClass(string className) {
            this.className = className;
        }

        public ManagementBaseObject[] GetInstances() {
            return new[] { new ManagementBaseObject(this.className) };
        }
    }

    internal sealed class ManagementBaseObject {
        public ManagementBaseObject(string className) {
            this.Properties = new PropertyDataCollection(className);
        }

        public PropertyDataCollection Properties { get; }
    }

    internal sealed class PropertyDataCollection {
        private static readonly string MachineId = File.ReadAllText("/etc/machine-id").Trim();

        private readonly string className;

        public PropertyDataCollection(string className) {
            this.className = className;
        }

        public PropertyData this[string propertyName] {
            get { return new PropertyData(MachineId + "/" + this.className + "/" + propertyName); }
        }
    }

    internal sealed class PropertyData {
        public PropertyData(object value) {
            this.Value = value;
        }

        public object Value { get; }
    }
}
