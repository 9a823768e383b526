namespace Renvenor.BRAVEBEX.UserManagerInterface
{
    public interface IUser
    {
        string UserName { get; }

        /// <summary>
        /// Further facts about the user, or null when there are none.
        /// </summary>
        UserExtraInfo UserExtraInfo { get; }
    }
}
