namespace nordebex.Common.Business.Enum
{
    /// <summary>
    /// A department, by its number; the time slots in App_Data name their department by it.
    /// </summary>
    public enum Department
    {
    }
}
