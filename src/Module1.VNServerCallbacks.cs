/*
 * Bridges native driver callbacks to BraraTo.DeviceStack.CallbackRegistry.VNServerCallbacks. Each
 * method unpacks its native arguments, forwards them and hands the result back in native form. No
 * method reads the transfer or interfaces pointers; only the observer and the tx and rx blocks are
 * read. WriteRead is the one path that moves data both ways: it turns the sent block into hex text
 * and the reply back into block bytes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DrvBaseLib;
using ldbmisc;

internal unsafe partial class Module1
{
  internal static void OnTransmitDatablockSucceeded(SVDIObserver* observer)
  {
    // Reads three ints at byte offsets 8, 12 and 16 of the observer and passes them in that order.
    BraraTo.DeviceStack.CallbackRegistry.VNServerCallbacks.TransmitDatablockSucceeded(*(int*)((IntPtr)observer + 8), *(int*)((IntPtr)observer + 12), *(int*)((IntPtr)observer + 16));
  }

  /// <summary>
  /// U1 marshals the bool return as a single byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool SendMessageAndCheckForAbortion(int cmdID, int msgTypeId, int msgCode, string description, int level, string par1, string par1Desc, string par2, string par2Desc, string par3, string par3Desc, string par4, string par4Desc, string par5, string par5Desc, string par6, string par6Desc)
  {
    // Builds two parallel six-item lists in which description i belongs to value i. cmdID is not
    // forwarded, and a null par stays a null item.
    IList<object> par1AndValues = null;
    IList<string> par1AndValuesDescription = null;
    par1AndValues = null;
    par1AndValuesDescription = new List<string>();
    par1AndValues = new List<object>();
    par1AndValuesDescription.Add(par1Desc);
    par1AndValuesDescription.Add(par2Desc);
    par1AndValuesDescription.Add(par3Desc);
    par1AndValuesDescription.Add(par4Desc);
    par1AndValuesDescription.Add(par5Desc);
    par1AndValuesDescription.Add(par6Desc);
    par1AndValues.Add(par1);
    par1AndValues.Add(par2);
    par1AndValues.Add(par3);
    par1AndValues.Add(par4);
    par1AndValues.Add(par5);
    par1AndValues.Add(par6);
    bool Returnvalue = BraraTo.DeviceStack.CallbackRegistry.VNServerCallbacks.SendMessageAndCheckForAbortion(msgTypeId, msgCode, description, level, par1AndValuesDescription, par1AndValues);
    return Returnvalue;
  }

  internal static string GetDeviceData(VNServerDataTransfer* transfer, int phi, int phiExtension, int deviceTypeAsInt, int dataset)
  {
    string Returnvalue = BraraTo.DeviceStack.CallbackRegistry.VNServerCallbacks.GetDeviceData(phi, phiExtension, deviceTypeAsInt, dataset);
    return Returnvalue;
  }

  internal static void SetDeviceData(VNServerDataTransfer* transfer, int phi, int phiExtension, int deviceTypeAsInt, int dataset, int version, int progMem, string dataString)
  {
    BraraTo.DeviceStack.CallbackRegistry.VNServerCallbacks.SetDeviceData(phi, phiExtension, deviceTypeAsInt, dataset, version, progMem, dataString);
  }

  /// <summary>
  /// rxBlock is resized to half the reply's length, one byte per two hex characters, before parsing
  /// fills it, so a reply such as "0A1B" gives 2 bytes. A null reply throws at rxString.Length, and
  /// the method returns 0 whatever the reply.
  /// </summary>
  internal static int WriteRead(VNServerDataTransfer* transfer, int masterPHI, Block* txBlock, Block* rxBlock, [MarshalAs(UnmanagedType.U1)] bool repeatPossible, int Timeout_ms, int Z)
  {
    string txString = null;
    string rxString = null;
    txString = null;
    rxString = null;
    txString = BlockToHexString(txBlock, GetBlockLength(txBlock));
    rxString = BraraTo.DeviceStack.CallbackRegistry.VNServerCallbacks.WriteRead(masterPHI, txString, Timeout_ms);
    ResizeBlock(rxBlock, rxString.Length / 2);
    ParseStringToBytes(rxString, GetBlockData(rxBlock), GetBlockLength(rxBlock));
    int Returnvalue = 0;
    return Returnvalue;
  }

  internal static int ExecuteMethod(VNServerDataTransfer* transfer, Block* __plBlock, Block* __rxBlock, byte methodID, int destHandle, int Z)
  {
    int Returnvalue = 0;
    return Returnvalue;
  }

  internal static string GetEas(VNServerDataTransfer* transfer, int phi, int dataset, string hEAS_G2p, string Payload, SSVDIInterfaces* interfaces)
  {
    string Returnvalue = BraraTo.DeviceStack.CallbackRegistry.VNServerCallbacks.GetEas(phi, dataset, hEAS_G2p, Payload);
    return Returnvalue;
  }

  internal static int GetMasterDeviceClass(VNServerDataTransfer* transfer, int Z)
  {
    int Returnvalue = BraraTo.DeviceStack.CallbackRegistry.VNServerCallbacks.GetMasterDeviceClass(Z);
    return Returnvalue;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool CanTransfer(VNServerDataTransfer* transfer)
  {
    bool Returnvalue = true;
    return Returnvalue;
  }
}
