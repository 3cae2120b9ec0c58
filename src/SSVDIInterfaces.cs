using System.Runtime.InteropServices;

/// <summary>
/// Native interface handles; zero means the interface is absent.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct SSVDIInterfaces
{
    internal nint DI_LSMHandle;
    internal nint DI_G2Handle;
    internal nint DI_OfflineHandle;
}
