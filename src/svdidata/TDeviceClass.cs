namespace svdidata
{
    /// <summary>
    /// Device class; numeric classes are used by cast, DC_LOCK is a separate marker.
    /// </summary>
    internal enum TDeviceClass
    {
        DC_LOCK = 100,
    }
}
