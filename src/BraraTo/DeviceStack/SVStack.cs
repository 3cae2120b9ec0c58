/*
 * Static entry points over Module1: version and database lookups, credential message encoding by
 * device type, lock battery state, upstream message decoding and sending credential data to a
 * gateway. Public DeviceStack types are copied into DrvBaseLib types before each Module1 call that
 * needs them. GetUpdateGatewayDataBlock hands out a disposable block bound to the one shared
 * credential list name, which is the only state kept here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DrvBaseLib;

namespace BraraTo.DeviceStack
{
    public class SVStack
    {
        #region Private attributes

        private static string CredentialDataListName = "VN_TD_Containers";

        #endregion Private attributes

        #region Private functions

        /// <summary>
        /// Lays managedArray out as a leading 0, then up to 4096 copied values, then a -1
        /// terminator, so nativeArray needs room for size + 2 ints. For a 3-element array, slot 0
        /// holds 0, slots 1 to 3 hold the data and slot 4 holds -1.
        /// </summary>
        private unsafe static void CopyToDriverStyleArray(int[] managedArray, int* nativeArray)
        {
            int size = managedArray.Length;

            // Elements beyond 4096 are dropped without notice.
            if (managedArray.Length > 4096)
            {
                size = 4096;
            }

            // copy data to native side
            nativeArray[0] = 0;

            // mark terminator
            *(nativeArray + (size + 1)) = -1;

            IntPtr ptr = new IntPtr(nativeArray + 1);
            Marshal.Copy(managedArray, 0, ptr, size);
        }

        /// <summary>
        /// Builds a new list in input order, one t_VN_OP_BASIC_STATE per part, and the byte
        /// BitValues widens to ushort unchanged. An empty input gives an empty list, and a null
        /// input throws in the foreach.
        /// </summary>
        private static List<t_VN_OP_BASIC_STATE> ConvertToInternalType(IEnumerable<LockBasicStatePart> lockBasicStateParts)
        {
            t_VN_OP_BASIC_STATE nativeLockStatePart = null;
            List<t_VN_OP_BASIC_STATE> nativeLockBasicStateParts = new List<t_VN_OP_BASIC_STATE>();

            foreach (LockBasicStatePart lockStatePart in lockBasicStateParts)
            {
                nativeLockStatePart = new t_VN_OP_BASIC_STATE();
                nativeLockStatePart.BitValues = lockStatePart.BitValues;
                nativeLockStatePart.Data = lockStatePart.Data;
                nativeLockStatePart.DateTime = lockStatePart.DateTime;

                nativeLockBasicStateParts.Add(nativeLockStatePart);
            }

            return nativeLockBasicStateParts;
        }

        #endregion Private functions

        #region Public functions

        public static string GetVersion()
        {
            return Module1.GetVersionString();
        }

        public static string GetDeviceDatabaseVersion()
        {
            return Module1.LookupDbString("PVal", "Admin", "PName='DBVersion'", 0, "");
        }

        public static string CreateCredentialDataMessage(int deviceTypeAsInt, string Payload)
        {
            string encodedPacket;

            // Only types 2 and 3 are accepted; any other value throws before Module1 is called.
            if (deviceTypeAsInt == 2)
            {
                encodedPacket = Module1.EncodeParityCredentialMessage(1, Payload);
            }
            else if (deviceTypeAsInt == 3)
            {
                encodedPacket = Module1.EncodeChecksumCredentialMessage(1, Payload);
            }
            else
            {
                throw new ApplicationException("Invalid credential device type.");
            }

            return encodedPacket;
        }

        /// <summary>
        /// Each call creates a new block and so a new Module1 handle, and disposing the returned
        /// block releases that handle.
        /// </summary>
        public static UpdateGatewayDataBlock GetUpdateGatewayDataBlock(int gatewayPhi)
        {
            return new UpdateGatewayDataBlock(gatewayPhi, CredentialDataListName);
        }


        public static int DetermineLockBatteryState(int phi, IEnumerable<LockBasicStatePart> lockBasicStateParts)
        {
            return Module1.GetNewestLockBatteryState(phi, ConvertToInternalType(lockBasicStateParts));
        }

        /// <summary>
        /// rawData is a hex message like every other here: its first three bytes are the opcode,
        /// the priority and the battery warning. deviceData is not read.
        /// </summary>
        public static UpstreamMessageContent ConvertUpstreamMessage(string rawData, string deviceData)
        {
            UpstreamMessageContent content = null;
            content = new UpstreamMessageContent();
            // Reads start at positions 1, 3 and 5, two characters apart, one per hex byte.
            content.Opcode = Module1.ReadHexByte(rawData, 1);
            content.Prio = Module1.ReadHexByte(rawData, 3);
            content.BattWarn = Module1.ReadHexByte(rawData, 5);

            return content;
        }


        /// <summary>
        /// Returns 0 once the gateway has the message; otherwise throws AccessingGatewayFailedException.
        /// </summary>
        public static int SendCredentialProgDataToGateway(int credentialId, int messageId, string messageString, int gatewayPhi)
        {
            // returnValue is never changed, so 0 comes back whenever SendCredentialEntry returns
            // without throwing.
            int returnValue = 0;
            Module1.SendCredentialEntry(credentialId, messageId, messageString, gatewayPhi);

            return returnValue;
        }

        #endregion Public functions
    }
}
