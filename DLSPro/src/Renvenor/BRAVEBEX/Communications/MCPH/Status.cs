namespace Renvenor.BRAVEBEX.Communications.MCPH
{
    /// <summary>
    /// Result of an MCPH service request.
    /// </summary>
    public enum Status
    {
        Success,
        Failure
    }
}
