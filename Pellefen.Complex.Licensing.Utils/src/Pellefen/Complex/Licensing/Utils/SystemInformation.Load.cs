/*
 * Fills the hardware-identity properties by reading the named property of each named WMI class
 * through GetIEnumerable. CPU, mainboard and operating-system values are each joined into one
 * string, while disk, volume and memory serials stay as sequences.
 */
namespace Pellefen.Complex.Licensing.Utils {
    public sealed partial class SystemInformation {
        private void LoadInformation() {
            // The empty separator runs several values together, so two processors with ids "AB"
            // and "CD" give "ABCD".
            this.CpuSerialNumber = string.Join(string.Empty, this.GetIEnumerable("Win32_Processor", "ProcessorId"));
            this.MainBoardSerialNumber = string.Join(string.Empty, this.GetIEnumerable("Win32_BaseBoard", "SerialNumber"));
            this.HddSerialNumbers = this.GetIEnumerable("Win32_DiskDrive", "SerialNumber");
            this.LogicalDiskDrivesSerialNumbers = this.GetIEnumerable("Win32_LogicalDisk", "VolumeSerialNumber");
            this.RamSerialNumbers = this.GetIEnumerable("Win32_PhysicalMemory", "SerialNumber");
            this.OperatingSystemSerialNumber = string.Join(string.Empty, this.GetIEnumerable("Win32_OperatingSystem", "SerialNumber"));
        }
    }
}
