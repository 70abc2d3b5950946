/*
 * Three transaction types. Debit is 0 and so the default, Credit is 1 and All is 2.
 */
namespace Helper.Models
{
    public enum TransactionTypes
    {
        Debit,
        Credit,
        All
    }
}
