// Stand-in for the shop's ticket printer (Windows printing behind CommonMethod.CurrentPrint and
// the "Evo" printer SDK behind the P_* calls): each printed ticket is appended to
// <folder>/<printer name>.txt, and its picture, if any, saved beside it as a PNG. The folder is
// the environment variable KZ_PRINT_DIR, else print/ in the current directory.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace GarroZo.Global
{
    internal static class TicketPrinter
    {
        public static string Folder
        {
            get { return Environment.GetEnvironmentVariable("KZ_PRINT_DIR") ?? Path.Combine(Environment.CurrentDirectory, "print"); }
        }

        public static void Print(string printerName, Image img, string ticket)
        {
            string name = string.IsNullOrEmpty(printerName) ? "default" : printerName;
            Directory.CreateDirectory(Folder);
            string file = Path.Combine(Folder, name + ".txt");
            if (img != null)
            {
                string picture = Path.Combine(Folder, name + "-" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".png");
                img.Save(picture, ImageFormat.Png);
                ticket = "[" + Path.GetFileName(picture) + "]\n" + ticket;
            }
            File.AppendAllText(file, ticket + "\n", Encoding.UTF8);
        }
    }
}
