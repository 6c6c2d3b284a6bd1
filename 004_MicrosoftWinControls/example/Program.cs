/*
 * Entry point: turns on visual styles, then runs MainForm until that window closes.
 */
using System;
using System.Windows.Forms;

namespace WinControlsExample
{
    static class Program
    {
        /// <summary>Starts the example window.</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
