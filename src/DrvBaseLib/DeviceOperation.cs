namespace DrvBaseLib
{
    /// <summary>
    /// Pending device operation.
    /// </summary>
    internal enum DeviceOperation
    {
        Unknown,
        Writing,
        SomehowWriting,
    }
}
