namespace Processcostv3.Domain.Enums
{
    /// <summary>
    /// Period that the number of orders refers to: per piece or per month.
    /// </summary>
    public enum PerBes
    {
        Stk,
        Monat
    }
}
