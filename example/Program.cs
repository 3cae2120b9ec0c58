/*
 * Calls SVStack jobs in turn against a host object and prints each result. The host is built first
 * and set in CallbackRegistry before the first SVStack call. One gateway phi from the arguments
 * ties the run together: it is used for the device class set on the host, the data block, the send
 * and battery calls, and the final dump of what the host recorded. The gateway data block lives
 * inside a using statement, so it is disposed before the later calls run.
 */
using System;
using System.Collections.Generic;
using BraraTo.DeviceStack;
using Stubs;

/// <summary>
/// Does what a host program does: registers a host, then calls each public job once and prints
/// what comes back. Usage: Example.exe [payload-hex] [gateway-phi] [gateway-device-class]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string payload = args.Length > 0 ? args[0] : "0123456789ABCDEF";
        // int.Parse throws FormatException on a non-numeric argument, so the phi and device class
        // arguments must be decimal integers.
        int gatewayPhi = args.Length > 1 ? int.Parse(args[1]) : 1000;
        VNServerStandIn host = new VNServerStandIn();
        // The host's device class for the gateway phi is the third argument, or 40 when it is
        // absent.
        host.DeviceClasses[gatewayPhi] = args.Length > 2 ? int.Parse(args[2]) : 40;
        // Set before the first SVStack call, so every job below runs with this host registered.
        CallbackRegistry.VNServerCallbacks = host;

        Console.WriteLine("GetVersion: " + SVStack.GetVersion());
        Console.WriteLine("GetDeviceDatabaseVersion: " + SVStack.GetDeviceDatabaseVersion());
        string message2 = SVStack.CreateCredentialDataMessage(2, payload);
        string message3 = SVStack.CreateCredentialDataMessage(3, payload);
        Console.WriteLine("CreateCredentialDataMessage(2): " + message2);
        Console.WriteLine("CreateCredentialDataMessage(3): " + message3);

        // The block is disposed when the using statement ends, before
        // SendCredentialProgDataToGateway runs.
        using (UpdateGatewayDataBlock block = SVStack.GetUpdateGatewayDataBlock(gatewayPhi))
        {
            block.DeactivateCredentialDataList();
            List<CredentialDataListItemMemoryInfo> allocation = new List<CredentialDataListItemMemoryInfo>();
            // Each add receives the allocation list built so far, and its result is then appended,
            // so the second call sees the first item.
            allocation.Add(block.AddCredentialMessageStringToCredentialDataList(1, 1, message2, allocation));
            allocation.Add(block.AddCredentialMessageStringToCredentialDataList(2, 2, message3, allocation));
            foreach (CredentialDataListItemMemoryInfo item in allocation)
            {
                Console.WriteLine("Added credential " + item.CredentialId + ": list " + item.ListObjectId + ", offset " + item.Offset + ", " + item.Bytes + " bytes");
            }
            // Printed before and after ActivateCredentialDataList so the two values can be
            // compared.
            Console.WriteLine("EstimateDataAmount before activation: " + block.EstimateDataAmount());
            block.ActivateCredentialDataList(allocation);
            Console.WriteLine("EstimateDataAmount after activation: " + block.EstimateDataAmount());
            Console.WriteLine("GatewayHasEapSizeBug: " + block.GatewayHasEapSizeBug);
        }

        Console.WriteLine("SendCredentialProgDataToGateway: " + SVStack.SendCredentialProgDataToGateway(3, 1, message3, gatewayPhi));
        // The two parts are one hour apart, with the older one first.
        LockBasicStatePart[] parts =
        {
            new LockBasicStatePart { BitValues = 2, Data = 0, DateTime = DateTime.Now.AddHours(-1) },
            new LockBasicStatePart { BitValues = 1, Data = 0, DateTime = DateTime.Now }
        };
        Console.WriteLine("DetermineLockBatteryState: " + SVStack.DetermineLockBatteryState(gatewayPhi, parts));
        UpstreamMessageContent content = SVStack.ConvertUpstreamMessage(payload, "");
        Console.WriteLine("ConvertUpstreamMessage: Opcode " + content.Opcode + ", Prio " + content.Prio + ", BattWarn " + content.BattWarn);

        Console.WriteLine("The stand-in host received for phi " + gatewayPhi + ":");
        // Prints the packets the host recorded for the gateway phi, followed by the calls it
        // logged.
        foreach (string packet in host.Received[gatewayPhi])
        {
            Console.WriteLine("  packet " + packet);
        }
        foreach (string call in host.Events[gatewayPhi])
        {
            Console.WriteLine("  " + call);
        }
        return 0;
    }
}
