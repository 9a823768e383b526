namespace Renvenor.BRAVEBEX.UserManagerInterface
{
    /// <summary>
    /// A store of users. The program names its implementation in the IUserMangerImplementation setting.
    /// </summary>
    public interface IUserManager
    {
        /// <summary>
        /// The user of that name, or null when there is none.
        /// </summary>
        IUser GetUser(string userName);
    }
}
