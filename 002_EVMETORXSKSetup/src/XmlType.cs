/*
 * Declares the enum of XML file kinds and two sequential structs that mirror native Win32
 * structures for P/Invoke. Field order and widths must match the native layout, or the values read
 * back land in the wrong fields.
 */
using System.Runtime.InteropServices;

namespace EVMETOR.XSK.Setup
{
    /// <summary>The kind of XML file SIXmlHelper edits.</summary>
    public enum XmlType
    {
        Web_Config
    }

    /// <summary>Win32 SYSTEM_INFO, filled by kernel32 GetSystemInfo.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CpuInfo
    {
        /// <summary>
        /// Together with Reserved, this fills the DWORD union at the start of SYSTEM_INFO.
        /// </summary>
        public ushort ProcessorArchitecture;
        public ushort Reserved;
        public uint PageSize;
        public System.IntPtr MinimumApplicationAddress;
        public System.IntPtr MaximumApplicationAddress;
        /// <summary>
        /// DWORD_PTR is pointer-sized: 4 bytes in a 32-bit process and 8 in a 64-bit one. That is
        /// why this field is UIntPtr.
        /// </summary>
        public System.UIntPtr ActiveProcessorMask;
        public uint NumberOfProcessors;
        public uint ProcessorType;
        public uint AllocationGranularity;
        public ushort ProcessorLevel;
        public ushort ProcessorRevision;
    }

    /// <summary>Win32 MEMORYSTATUS, filled by kernel32 GlobalMemoryStatus.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MemoryInfo
    {
        public uint Length;
        public uint MemoryLoad;
        /// <summary>
        /// These are SIZE_T in the native struct, so UIntPtr keeps their width correct for both
        /// 32-bit and 64-bit processes.
        /// </summary>
        public System.UIntPtr TotalPhys;
        public System.UIntPtr AvailPhys;
        public System.UIntPtr TotalPageFile;
        public System.UIntPtr AvailPageFile;
        public System.UIntPtr TotalVirtual;
        public System.UIntPtr AvailVirtual;
    }
}
