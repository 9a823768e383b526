using System;

namespace Renvenor.BRAVEBEX.AppSecurity.Auth
{
    /// <summary>
    /// Operator kinds: people, and system users that services log in as.
    /// </summary>
    public enum UserType
    {
        NormalUser,
        SystemUser
    }

    /// <summary>
    /// One open session, as Authen.GetOnlineUsers lists it.
    /// </summary>
    public class UserLoginInfo
    {
        public string SessionID { get; set; }
        public string UserName { get; set; }
        public string MachineName { get; set; }
        public DateTime LoginTime { get; set; }
        public UserType UserCategory { get; set; }
    }
}
