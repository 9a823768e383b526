namespace Renvenor.BRAVEBEX.ViewOptions
{
    /// <summary>
    /// Whether the operator's role grants a permission. The code names the granted state in
    /// several ways; all of them are one value.
    /// </summary>
    public enum OperatorRoleStates
    {
        Disabled,
        OperatorRole,
        ReadWrite = OperatorRole,
        Enabled = OperatorRole,
        ENABLED = OperatorRole,
        Allowed = OperatorRole,
        Manage = OperatorRole,
        Administrator = OperatorRole,
        ADMINISTRATION = OperatorRole,
        FulfilsRequirement = OperatorRole
    }
}
