using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.UserManagerInterface;

namespace Renvenor.BRAVEBEX.UserManager
{
    /// <summary>
    /// The program's own user store: the operators of the database, with their role as extra info.
    /// </summary>
    public class OperatorUserManager : IUserManager
    {
        public IUser GetUser(string userName)
        {
            object role = DLSProDatabase.Scalar("SELECT r.Name FROM Operators o JOIN Roles r ON r.RoleID = o.RoleID WHERE o.UserName = @p0", userName ?? "");
            return role == null ? null : new OperatorUser(userName, new UserExtraInfo(new UserExtraInfoAttribute("Role", role)));
        }
    }
}
