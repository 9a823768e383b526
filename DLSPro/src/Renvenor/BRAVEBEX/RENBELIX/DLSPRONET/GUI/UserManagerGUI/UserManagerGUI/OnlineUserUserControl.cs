using System.Collections.Generic;
using System.Linq;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common.GUI;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserManagerGUI.UserManagerGUI
{
    /// <summary>
    /// The operators online: one line per open session, with its computer and login time.
    /// </summary>
    public class OnlineUserUserControl : RefreshedListControl
    {
        public OnlineUserUserControl() : base(Phrase.OperatorWord, Phrase.ComputerWord, Phrase.LoginTime)
        {
        }

        protected override IEnumerable<string[]> ReadRows()
        {
            return Authen.GetInstance.GetOnlineUsers().Select(s => new[] { s.UserName, s.MachineName, s.LoginTime.ToString("g") });
        }
    }
}
