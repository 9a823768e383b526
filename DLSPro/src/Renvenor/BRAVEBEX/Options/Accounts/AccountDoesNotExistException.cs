using System;

namespace Renvenor.BRAVEBEX.Options.Accounts
{
    /// <summary>
    /// No account with the given id or name exists (or it is in the recycle bin).
    /// </summary>
    public class AccountDoesNotExistException : Exception
    {
        public AccountDoesNotExistException(string account) : base("Account " + account + " does not exist")
        {
        }
    }
}
