namespace Renvenor.BRAVEBEX.AppSecurity.Auth
{
    /// <summary>
    /// Answers of Authen.Login and LoginWithNewPassword. SuccessFul is the same answer as Success.
    /// </summary>
    public enum AuthenticationResult
    {
        Success,
        SuccessFul = Success,
        Invalid,
        InsufficientPrivilages,
        Expired,
        Locked,
        multipleRolesAssigned,
        passwordPolicyEnforced,
        UnauthorizedNetwork,
        HashNotOK,
        PasswordInUse,
        error,
        Unknown
    }
}
