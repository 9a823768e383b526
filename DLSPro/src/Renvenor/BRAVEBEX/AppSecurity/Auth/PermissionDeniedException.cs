using System;

namespace Renvenor.BRAVEBEX.AppSecurity.Auth
{
    /// <summary>
    /// Thrown when the logged-in operator's role does not allow what was asked.
    /// </summary>
    public class PermissionDeniedException : ApplicationException
    {
        public PermissionDeniedException(string message) : base(message)
        {
        }
    }
}
