/*
 * A named value of any type, set once; UserExtraInfo's indexer finds it by case-sensitive name.
 */
namespace Renvenor.BRAVEBEX.UserManagerInterface
{
    public class UserExtraInfoAttribute
    {
        public UserExtraInfoAttribute(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }
}
