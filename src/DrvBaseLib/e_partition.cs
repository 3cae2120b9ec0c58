namespace DrvBaseLib
{
    /// <summary>
    /// Memory partition; only used by numeric cast.
    /// </summary>
    internal enum e_partition
    {
    }
}
