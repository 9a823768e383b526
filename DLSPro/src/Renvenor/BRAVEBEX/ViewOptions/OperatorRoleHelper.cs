/*
 * Loads into static state whether the named operator's role is an administrator role, which
 * permission names that role lists, and the SARolesVisible lookup flag. Each permission property
 * passes its own name to State through CallerMemberName. A property is granted when the role is an
 * administrator role or lists a permission spelled exactly like that property. Each call to
 * InitByName replaces all three values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;

namespace Renvenor.BRAVEBEX.ViewOptions
{
    /// <summary>
    /// The permissions of the logged-in operator's role, loaded by InitByName. An administrator
    /// role is granted every permission; another role the permissions listed for it. Before
    /// anyone logs in nothing is granted.
    /// </summary>
    public static class OperatorRoleHelper
    {
        private static bool administrator;
        /// <summary>
        /// Holds permission names from RolePermissions; HashSet's default comparer makes the match
        /// case-sensitive.
        /// </summary>
        private static HashSet<string> granted = new HashSet<string>();

        /// <summary>
        /// Whether the SA roles are shown (lookup data SARolesVisible).
        /// </summary>
        public static bool SAGroupsVisible { get; set; }

        public static void InitByName(string userName)
        {
            // An unknown operator gives no row, so Scalar's null falls back to false.
            administrator = Convert.ToBoolean(DLSProDatabase.Scalar(
                "SELECT r.IsAdministrator FROM Operators o JOIN Roles r ON r.RoleID = o.RoleID WHERE o.UserName = @p0", userName ?? "") ?? false);
            granted = new HashSet<string>(DLSProDatabase.Query(
                "SELECT p.Permission FROM Operators o JOIN RolePermissions p ON p.RoleID = o.RoleID WHERE o.UserName = @p0", userName ?? "")
                .Rows.Cast<DataRow>().Select(r => (string)r[0]));
            // A missing row, and any stored value other than True in any case, both leave the SA
            // roles hidden.
            SAGroupsVisible = "True".Equals(DLSProDatabase.Scalar("SELECT Value FROM LookupData WHERE Name = @p0", "SARolesVisible") as string,
                StringComparison.OrdinalIgnoreCase);
        }

        public static OperatorRoleStates PackageDLS { get { return State(); } }
        public static OperatorRoleStates AdminFunctions { get { return State(); } }
        public static OperatorRoleStates SystemMaintenance { get { return State(); } }
        public static OperatorRoleStates OperatorMaintenance { get { return State(); } }
        public static OperatorRoleStates ManageAccounts { get { return State(); } }
        public static OperatorRoleStates AccountGroupMaintenance { get { return State(); } }
        public static OperatorRoleStates ModemManager { get { return State(); } }
        public static OperatorRoleStates Firmware { get { return State(); } }
        public static OperatorRoleStates BulkProgramming { get { return State(); } }
        public static OperatorRoleStates ImportExport { get { return State(); } }
        public static OperatorRoleStates RRIManagement { get { return State(); } }

        /// <summary>
        /// For example, AdminFunctions calls State("AdminFunctions"), so renaming a property
        /// changes the permission it checks.
        /// </summary>
        private static OperatorRoleStates State([CallerMemberName] string permission = null)
        {
            return administrator || granted.Contains(permission) ? OperatorRoleStates.OperatorRole : OperatorRoleStates.Disabled;
        }
    }
}
