using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Tag passed by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Zero_then_variadic_args_t
    {
    }
}
