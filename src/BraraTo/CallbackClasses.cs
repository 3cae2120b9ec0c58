/*
 * Declares a callback contract for device reads and writes, device-data exchange, datablock
 * transfer progress and messages, plus one static slot that holds an implementation of it. The
 * slot is shared by the whole process and has no locking.
 */
using DrvBaseLib;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BraraTo
{
    namespace DeviceStack
    {
        public class CallbackRegistry
        {
            /// <summary>
            /// Starts as null and nothing here assigns it, so something must set it before any
            /// member is invoked through it.
            /// </summary>
            public static IVNServerCallbacks VNServerCallbacks = null;
        }
    }
}

namespace BraraTo.DeviceStack
{
    // callback interface IVNServerCallbacks
    public interface IVNServerCallbacks
    {
        String ReadPublic(int phi, int page);
        void Write(int phi, String payload, String hEAS, int writeSlowTimeout_ms);
        String Read(int phi, int readIndex, int responseLength);
        String GetEas(int phi, int dataset, String hEAS, String payload);
        String WriteRead(int phi, String payload, int Timeout_ms);
        String GetDeviceData(int phi, int phiExtension, int deviceTypeAsInt, int dataset);
        void SetDeviceData(int phi, int phiExtension, int deviceTypeAsInt, int dataset, int version, int progMem, String dataString);
        int GetMasterDeviceClass(int phi);
        int GetMasterPhi(int phi);
        void TransmitDatablockStarted(int phi, int phiExtenstion, int dataset);
        /// <summary>
        /// Reports progress as current out of total for the datablock named by the trailing
        /// arguments.
        /// </summary>
        void TransmitDatablockProgressed(int current, int total, int phi, int phiExtenstion, int dataset);
        void TransmitDatablockSucceeded(int phi, int phiExtenstion, int dataset);
        /// <summary>
        /// The bool result is marshalled as a single byte when this interface crosses into native
        /// code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SendMessageAndCheckForAbortion(int messageTypeId, int messageId, String descriptionFormat, int nestingLevel, IEnumerable<String> argDescriptions, IEnumerable<Object> args);
    }
}
