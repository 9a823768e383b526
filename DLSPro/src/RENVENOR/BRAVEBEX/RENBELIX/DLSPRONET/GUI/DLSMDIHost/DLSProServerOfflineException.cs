/*
 * An application exception type with no extra state, created either empty or with a message that
 * is passed to the base class.
 */
using System;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    class DLSProServerOfflineException : ApplicationException
    {
        public DLSProServerOfflineException()
        {
        }

        public DLSProServerOfflineException(string message) : base(message)
        {

        }
    }
}
