using System;
using System.Collections.Generic;
using System.Data;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;

namespace Renvenor.BRAVEBEX.ViewOptions.ViewAccounts
{
    /// <summary>
    /// Reads and changes the account groups in the database.
    /// </summary>
    public class ViewAccountGroupManager
    {
        /// <summary>
        /// The root group, which the schema creates.
        /// </summary>
        public const int RootGroupID = 1;

        public static ViewAccountGroup RootGroup
        {
            get { return GetGroups().Find(g => g.GroupID == RootGroupID); }
        }

        /// <summary>
        /// Every group, ordered by name.
        /// </summary>
        public static List<ViewAccountGroup> GetGroups()
        {
            List<ViewAccountGroup> groups = new List<ViewAccountGroup>();
            foreach (DataRow row in DLSProDatabase.Query("SELECT GroupID, ParentID, Name, Description FROM AccountGroups ORDER BY Name").Rows)
            {
                groups.Add(new ViewAccountGroup { GroupID = Convert.ToInt32(row[0]), ParentID = Convert.ToInt32(row[1]), GroupName = (string)row[2], Description = row[3] as string });
            }
            return groups;
        }

        /// <summary>
        /// The group with this name (any case), or null.
        /// </summary>
        public static ViewAccountGroup FindGroupByName(string name)
        {
            return GetGroups().Find(g => string.Equals(g.GroupName, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Stores a new group and gives it its GroupID.
        /// </summary>
        public void CreateGroup(ref ViewAccountGroup group)
        {
            group.GroupID = Convert.ToInt32(DLSProDatabase.Scalar("INSERT INTO AccountGroups (ParentID, Name, Description) VALUES (@p0, @p1, @p2); SELECT last_insert_rowid()",
                group.ParentID, group.GroupName, group.Description));
        }

        public void RenameGroup(ViewAccountGroup group, string newName)
        {
            DLSProDatabase.Execute("UPDATE AccountGroups SET Name = @p1 WHERE GroupID = @p0", group.GroupID, newName);
            group.GroupName = newName;
        }

        /// <summary>
        /// Removes a group; its accounts and subgroups move to its parent. The root group stays.
        /// </summary>
        public void DeleteGroup(ViewAccountGroup group)
        {
            if (group.GroupID == RootGroupID)
            {
                throw new InvalidOperationException("The root group cannot be deleted");
            }
            DLSProDatabase.Execute("UPDATE Accounts SET GroupID = @p1 WHERE GroupID = @p0; UPDATE AccountGroups SET ParentID = @p1 WHERE ParentID = @p0; DELETE FROM AccountGroups WHERE GroupID = @p0",
                group.GroupID, group.ParentID);
        }
    }
}
