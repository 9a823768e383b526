namespace Renvenor.BRAVEBEX.Options.Accounts
{
    /// <summary>
    /// A contact of an account: the customer's name for it.
    /// </summary>
    public class Contactor
    {
        public string CustomerAccountName { get; set; }
    }
}
