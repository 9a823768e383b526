using System;
using System.Data;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog
{
    /// <summary>
    /// The operations log (recent activity), kept in the database. An entry keeps its phrase and
    /// arguments, so it reads in the language of whoever reads it.
    /// </summary>
    public static class OpsLog
    {
        private const char ArgumentSeparator = '\n';

        /// <summary>
        /// Adds an entry by the current operator; objectId is -1 when it is about no one object.
        /// </summary>
        public static void Write(Phrase message, string[] args, OpslogCategory category, OpsLogObjectType objectType, int objectId, OpsLogLevel level)
        {
            DLSProDatabase.Execute("INSERT INTO OpsLog (Time, UserName, Category, ObjectType, ObjectID, Level, PhraseID, Args) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                DateTime.Now, Authen.GetInstance.LocalUserIdentity, (int)category, (int)objectType, objectId, (int)level, (int)message, string.Join(ArgumentSeparator.ToString(), args ?? new string[0]));
        }

        /// <summary>
        /// The entries, newest first: Time, UserName, Category, ObjectType, ObjectID, Level (the enum
        /// names) and the Message in the current language.
        /// </summary>
        public static DataTable GetEntries()
        {
            DataTable entries = new DataTable("OpsLog");
            entries.Columns.Add("Time", typeof(DateTime));
            entries.Columns.Add("UserName", typeof(string));
            entries.Columns.Add("Category", typeof(string));
            entries.Columns.Add("ObjectType", typeof(string));
            entries.Columns.Add("ObjectID", typeof(int));
            entries.Columns.Add("Level", typeof(string));
            entries.Columns.Add("Message", typeof(string));
            foreach (DataRow row in DLSProDatabase.Query("SELECT Time, UserName, Category, ObjectType, ObjectID, Level, PhraseID, Args FROM OpsLog ORDER BY LogID DESC").Rows)
            {
                string[] args = ((string)row[7]).Split(ArgumentSeparator);
                entries.Rows.Add(row[0], row[1], ((OpslogCategory)Convert.ToInt32(row[2])).ToString(), ((OpsLogObjectType)Convert.ToInt32(row[3])).ToString(),
                    Convert.ToInt32(row[4]), ((OpsLogLevel)Convert.ToInt32(row[5])).ToString(), LanguageController.GetTranslatedPhrase((Phrase)Convert.ToInt32(row[6]), args));
            }
            return entries;
        }
    }
}
