/*
 * Holds a user's name and extra info, both set once by the constructor; OperatorUserManager builds
 * one with the operator's role as its only attribute.
 */
using Renvenor.BRAVEBEX.UserManagerInterface;

namespace Renvenor.BRAVEBEX.UserManager
{
    /// <summary>
    /// An operator, as OperatorUserManager gives it.
    /// </summary>
    public class OperatorUser : IUser
    {
        public OperatorUser(string userName, UserExtraInfo userExtraInfo)
        {
            UserName = userName;
            UserExtraInfo = userExtraInfo;
        }

        public string UserName { get; private set; }

        public UserExtraInfo UserExtraInfo { get; private set; }
    }
}
