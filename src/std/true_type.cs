using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Tag passed by value to select the overload for the "yes" case.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct true_type
    {
    }
}
