// Stands in for DLSFeedbackStandalone.exe, the program that sends the operator's feedback.
using System;
using System.Windows.Forms;

static class Program
{
    /// <summary>
    /// This installation has no feedback service, so the program only says so.
    /// </summary>
    [STAThread]
    static void Main()
    {
        MessageBox.Show("Feedback cannot be sent from this installation.", "DLS feedback");
    }
}
