using GarroZo.Command;
using System;
using System.Windows.Forms;
namespace KzUpdate
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The object is created outside the try, so any exception from its constructor is not
            // shown in the message box.
            PaymentMethod app = new PaymentMethod();
            try
            {
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + ex.StackTrace);
                return;
            }
        }
    }
}
