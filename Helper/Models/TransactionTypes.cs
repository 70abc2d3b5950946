namespace Helper.Models
{
    /// <summary>
    /// Debit must stay first, at 0: PrintHelper prints a transaction whose type is 0 as a debit.
    /// </summary>
    public enum TransactionTypes
    {
        Debit,
        Credit,
        All
    }
}
