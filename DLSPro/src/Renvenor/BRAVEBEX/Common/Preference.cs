using System;
using System.Globalization;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;

namespace Renvenor.BRAVEBEX.Common
{
    /// <summary>
    /// Preferences kept in the database, per operator or machine-wide (shared by every operator of
    /// this installation). An operator's own value wins over the machine-wide one.
    /// </summary>
    public static class Preference
    {
        /// <summary>
        /// The value stored under the name, as the type asked for, or null when none is stored.
        /// </summary>
        public static object Get(string name, Type type, string userName)
        {
            object value = DLSProDatabase.Scalar("SELECT Value FROM Preferences WHERE Name = @p0 AND UserName IN (@p1, '') ORDER BY UserName DESC LIMIT 1",
                name, userName ?? "");
            return value == null ? null : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stores a machine-wide value.
        /// </summary>
        public static void Set(string name, object value)
        {
            Set(name, value, "");
        }

        public static void Set(string name, object value, string userName)
        {
            DLSProDatabase.Execute("INSERT OR REPLACE INTO Preferences (UserName, Name, Value) VALUES (@p0, @p1, @p2)",
                userName ?? "", name, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Removes every stored preference, so each falls back to its default.
        /// </summary>
        public static void ResetAll()
        {
            DLSProDatabase.Execute("DELETE FROM Preferences");
        }
    }
}
