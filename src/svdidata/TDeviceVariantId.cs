namespace svdidata
{
    /// <summary>
    /// Device variant id; only used by numeric cast.
    /// </summary>
    internal enum TDeviceVariantId
    {
    }
}
