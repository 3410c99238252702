/*
 * Starts the Windows Forms application and keeps running a fresh main form for as long as the form
 * closes with the relaunch exit code.
 */
using System;
using System.Windows.Forms;

namespace NameThisTool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FormMain frm;                       
            do
            {
                // A new form is built on each pass because the previous one has been closed.
                frm = new FormMain();
                Application.Run(frm);                
            } while (frm.ExitCode == FormMain.ExitCodes.ExitWithRelaunch); //when exit with relaunch is given, run the program again
        }
    }
}
