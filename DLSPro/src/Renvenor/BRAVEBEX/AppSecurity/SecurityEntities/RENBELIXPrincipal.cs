using System.Security.Principal;

namespace Renvenor.BRAVEBEX.AppSecurity.SecurityEntities
{
    /// <summary>
    /// The logged-in operator, with the name of the role and the language the operator uses.
    /// </summary>
    public class RENBELIXPrincipal : IPrincipal
    {
        private readonly string roleName;

        public RENBELIXPrincipal(string userName, string roleName, int userLanguageID)
        {
            Identity = new GenericIdentity(userName ?? "");
            this.roleName = roleName;
            UserLanguageID = userLanguageID;
        }

        public IIdentity Identity { get; private set; }

        public int UserLanguageID { get; private set; }

        public bool IsInRole(string role)
        {
            return string.Equals(role, roleName, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
