/*
 * Holds a user name and a password as two settable strings.
 */
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    public class Credentials
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
