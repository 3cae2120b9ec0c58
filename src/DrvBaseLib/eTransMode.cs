namespace DrvBaseLib
{
    /// <summary>
    /// Transfer mode of an EA buffer.
    /// </summary>
    internal enum eTransMode
    {
        airmode,
        bytemode,
        pagemode,
    }
}
