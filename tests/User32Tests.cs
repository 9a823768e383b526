using System.Runtime.InteropServices;
using Xunit;

namespace DLSPro.Tests
{
    public class User32Tests
    {
        // Declared as the main window declares it.
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageA", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern int RegisterWindowMessage(string pString);

        [Fact]
        public void RegisterWindowMessageGivesOneNumberForOneName()
        {
            int update = RegisterWindowMessage("DLSWebUpdateUI.mutex");
            Assert.InRange(update, 0xC000, 0xFFFF);
            Assert.Equal(update, RegisterWindowMessage("DLSWebUpdateUI.mutex"));
            Assert.NotEqual(update, RegisterWindowMessage("FeedbackDLSWebUpdateUI"));
        }
    }
}
