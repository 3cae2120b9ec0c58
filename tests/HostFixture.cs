using BraraTo.DeviceStack;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Registers a fresh stand-in host for each test, with gateway 100 of class 40 and gateway 101 of
/// class 41 (the class marked with the EAP size bug in the shipped database).
/// </summary>
public abstract class HostTests
{
    protected readonly VNServerStandIn Host = new VNServerStandIn();

    protected HostTests()
    {
        Host.DeviceClasses[100] = 40;
        Host.DeviceClasses[101] = 41;
        CallbackRegistry.VNServerCallbacks = Host;
    }
}
