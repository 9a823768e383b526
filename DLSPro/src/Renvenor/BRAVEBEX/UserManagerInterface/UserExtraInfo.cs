using System;

namespace Renvenor.BRAVEBEX.UserManagerInterface
{
    /// <summary>
    /// Named facts about a user, in the order they are shown.
    /// </summary>
    public class UserExtraInfo
    {
        public UserExtraInfo(params UserExtraInfoAttribute[] attributes)
        {
            Attributes = attributes;
        }

        public UserExtraInfoAttribute[] Attributes { get; private set; }

        public UserExtraInfoAttribute this[string name]
        {
            get { return Array.Find(Attributes, a => a.Name == name); }
        }
    }
}
