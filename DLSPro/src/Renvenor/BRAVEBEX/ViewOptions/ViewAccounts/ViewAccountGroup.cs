namespace Renvenor.BRAVEBEX.ViewOptions.ViewAccounts
{
    /// <summary>
    /// A group of accounts, under its parent group (ParentID 0 for the root group).
    /// </summary>
    public class ViewAccountGroup
    {
        public int GroupID { get; internal set; }
        public int ParentID { get; set; }
        public string GroupName { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            return GroupName;
        }
    }
}
