using System;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;

namespace Renvenor.BRAVEBEX.UserManager
{
    /// <summary>
    /// Changes made to every normal (not system) operator at once, from the options pages.
    /// </summary>
    public class UserManagerController
    {
        /// <summary>
        /// Passwords expire the given number of days after they were changed; for operators whose
        /// passwords did not expire so far, the days count from now.
        /// </summary>
        public void EnablePasswordExpiresForAllNormalUsers(int days)
        {
            DLSProDatabase.Execute("UPDATE Operators SET PasswordChanged = CASE WHEN PasswordExpires = 0 THEN @p0 ELSE PasswordChanged END, " +
                "PasswordExpires = 1, PasswordExpiryDays = @p1 WHERE UserType = @p2", DateTime.Now, days, (int)UserType.NormalUser);
        }

        /// <summary>
        /// Passwords no longer expire; the number of days is kept for when expiry is turned on again.
        /// </summary>
        public void DisablePasswordExpiresForAllNormalUsers(int days)
        {
            DLSProDatabase.Execute("UPDATE Operators SET PasswordExpires = 0 WHERE UserType = @p0", (int)UserType.NormalUser);
        }
    }
}
