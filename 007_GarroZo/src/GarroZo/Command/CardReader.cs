/*
 * Declares bindings to functions in a native library, each exposed as a static extern method,
 * alongside one instance field holding a device number. Every import uses the stdcall convention
 * and returns a numeric status. Results come back through caller-allocated byte arrays or out
 * parameters, so callers size the buffers and read them after the call. The static methods never
 * read the icdev field, so callers must pass the number into each call that takes one.
 */
namespace GarroZo.Command
{
    using System.Runtime.InteropServices;

    public class CardReader
    {
        /// <summary>
        /// Stays 0 until a caller sets it. Its type, int, matches the value rf_init returns and the
        /// first parameter of most device calls.
        /// </summary>
        public int icdev;

        /// <summary>
        /// SetLastError=true lets a caller read the native error with Marshal.GetLastWin32Error
        /// straight after a call, before another interop call overwrites it. a_hex and hex_a take a
        /// source array, a destination array and a length. Byte arrays are passed as pointers to
        /// their data, so the destination must already be large enough for what the native side
        /// writes.
        /// </summary>
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short a_hex(byte[] asc, byte[] hex, int len);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short hex_a(byte[] hex, byte[] asc, int len);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short lib_ver(byte[] ver);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_anticoll(int icdev, int bcnt, out uint snr);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_authentication(int icdev, int mode, int secnr);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_authentication_2(int icdev, int mode, int keynr, int blocknr);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_beep(int icdev, int msec);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_clr_control_bit(int icdev, int _b);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_ctl_mode(int icdev, int mode);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_decrement(int icdev, int blocknr, uint val);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_decrypt(byte[] key, byte[] ptrsource, int len, byte[] ptrdest);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_disp(int icdev, short mode, int digit);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_disp8(int icdev, short mode, byte[] disp);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_disp_mode(int icdev, int mode);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_encrypt(byte[] key, byte[] ptrsource, int len, byte[] ptrdest);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_exit(int icdev);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_get_status(int icdev, byte[] state);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_getport(int icdev, out byte _byte);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_gettime(int icdev, byte[] time);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_gettime_hex(int icdev, byte[] time);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_halt(int icdev);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_increment(int icdev, int blocknr, uint val);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern int rf_init(short port, int baud);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_initval(int icdev, int blocknr, uint val);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_load_key(int icdev, int mode, int secnr, byte[] keybuff);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_load_key_hex(int icdev, int mode, int secnr, byte[] keybuff);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_read(int icdev, int blocknr, byte[] databuff);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_read_hex(int icdev, int blocknr, byte[] databuff);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_readval(int icdev, int blocknr, out uint val);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_request(int icdev, int mode, out ushort tagtype);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_request_std(int icdev, int mode, out ushort tagtype);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_reset(int icdev, int msec);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_restore(int icdev, int blocknr);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_select(int icdev, uint snr, out byte size);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_setbright(int icdev, byte bright);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_set_control_bit(int icdev, int _b);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_setport(int icdev, byte _byte);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_settime(int icdev, byte[] time);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_settime_hex(int icdev, byte[] time);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_srd_eeprom(int icdev, int offset, int len, byte[] databuff);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_swr_eeprom(int icdev, int offset, int len, byte[] databuff);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_transfer(int icdev, int blocknr);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_write(int icdev, int blocknr, byte[] databuff);
        [DllImport("Kzmwrf32.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Auto, SetLastError=true)]
        public static extern short rf_write_hex(int icdev, int blocknr, byte[] databuff);
    }
}
