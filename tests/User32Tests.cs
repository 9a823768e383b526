/*
 * Checks that frmMain.RegisterWindowMessage returns the same message ID as a direct ANSI user32
 * call for the same name, so the main window and its helpers agree.
 */
using System.Runtime.InteropServices;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Xunit;

namespace DLSPro.Tests
{
    public class User32Tests
    {
        // Declared as a helper program that passes the name as an ANSI string declares it.
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageA", CharSet = CharSet.Ansi)]
        private static extern int RegisterWindowMessageAnsi(string pString);

        [Fact]
        public void MainWindowRegistersTheWholeMessageNameAsTheHelpersDo()
        {
            int update = frmMain.RegisterWindowMessage("DLSWebUpdateUI.mutex");
            // Windows hands out registered message IDs in the range 0xC000 to 0xFFFF, and the same
            // ID for the same name.
            Assert.InRange(update, 0xC000, 0xFFFF);
            Assert.Equal(update, RegisterWindowMessageAnsi("DLSWebUpdateUI.mutex"));
            // A different name must give a different ID, so the whole name is registered rather
            // than a prefix.
            Assert.NotEqual(update, frmMain.RegisterWindowMessage("DLSFeedback"));
        }
    }
}
