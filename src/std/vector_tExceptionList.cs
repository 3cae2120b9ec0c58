using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque vector of exception list entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct vector_tExceptionList
    {
    }
}
