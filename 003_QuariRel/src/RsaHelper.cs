using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QuariRel
{
    /// <summary>
    /// The native DLLs are resolved on first call, not at startup. CharSet.Ansi marshals strings in
    /// the system ANSI code page.
    /// </summary>
    public class RsaHelper
    {
        [DllImport("LibBarcodePay.dll", CharSet = CharSet.Ansi)]
        public static extern bool RsaEncrypt(string lpszData, StringBuilder lpszCipherText, int dwCipherTextSize);
        [DllImport("LibBarcodePay.dll", CharSet = CharSet.Ansi)]
        public static extern void LibVersion(StringBuilder lpszCipherText, int dwCipherTextSize);

        /// <summary>
        /// EntryPoint binds the second DLL's LibVersion export under a different C# name.
        /// </summary>
        [DllImport("LibBarcodePay2.dll", EntryPoint = "LibVersion", CharSet = CharSet.Ansi)]
        public static extern void LibVersion2(StringBuilder lpszCipherText, int dwCipherTextSize);
        [DllImport("LibBarcodePay2.dll", CharSet = CharSet.Ansi)]
        public static extern bool LibEncrypt(string str, StringBuilder sb, int dwCipherTextSize);
        [DllImport("LibBarcodePay2.dll", CharSet = CharSet.Ansi)]
        public static extern bool LibDataDecrypt(string lpszCipherText, StringBuilder sb, int dwDataSize);
    }
}
