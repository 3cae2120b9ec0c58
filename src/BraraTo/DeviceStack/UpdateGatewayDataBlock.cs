/*
 * Wraps one Module1 gateway block created for a gateway and a credential list name, and works on
 * it through the inherited handle Z. Adding a credential message prefixes it with a size and a
 * message id, lets Module1 place it against the caller's current allocation and returns where it
 * landed. Activation hands a whole allocation to Module1. Each method that takes an allocation
 * converts it into cSortedList_Allocation items anew, so the block keeps no allocation of its own
 * between calls.
 */
using System;
using System.Collections.Generic;
using DrvBaseLib;

namespace BraraTo.DeviceStack
{
    public partial class UpdateGatewayDataBlock : GatewayDataBlock
    {
        #region Private attributes

        private int _gatewayPhi;
        private string CredentialDataListName;

        #endregion Private attributes

        #region Public functions

        /// <summary>
        /// Z is set here from CreateGatewayBlock, and Dispose on the base class later releases it.
        /// </summary>
        public UpdateGatewayDataBlock(int gatewayPhi, string credentialDataListName)
        {
            _gatewayPhi = gatewayPhi;
            CredentialDataListName = credentialDataListName;
            Z = Module1.CreateGatewayBlock(gatewayPhi, credentialDataListName);
        }

        public void DeactivateCredentialDataList()
        {
            Module1.DeactivateCredentialList(Z);
        }

        /// <summary>
        /// Builds the stored form of a credential message and writes it at a free place of the list.
        /// It returns the memory info for the new entry, or null when no free place holds it.
        /// </summary>
        public CredentialDataListItemMemoryInfo AddCredentialMessageStringToCredentialDataList(int credentialId, int messageId, string messageString, IEnumerable<CredentialDataListItemMemoryInfo> currentCredentialDataListAllocation)
        {
            // A null allocation throws NullReferenceException in ConvertToInternalAllocation's
            // foreach.
            List<cSortedList_Allocation> internalCredentialDataListAllocation = ConvertToInternalAllocation(currentCredentialDataListAllocation);

            int size;
            // When HasGatewayEapSizeBug reports true the size is fixed at 1. Otherwise it is the number of 30-byte
            // units plus one: a 130-character hex string is 65 bytes, 65 / 30 = 2.17, and TruncateToInt
            // gives size + 1.
            if (Module1.HasGatewayEapSizeBug(Z))
            {
                size = 1;
            }
            else
            {
                // The division is done in double and narrowed to float before TruncateToInt sees
                // it.
                size = Module1.TruncateToInt((float)(Module1.GetStringLength(messageString) / 2.0 / 30.0)) + 1;
            }

            // The stored string is size, then messageId, then the message, each prefix made by
            // ToPaddedHex with width 2, so size and id travel inside the entry itself.
            string messageStringWithExtendedSize = Module1.ToPaddedHex(size, 2) + Module1.ToPaddedHex(messageId, 2) + messageString;

            // Only a non-negative offset leads to an info object; nothing else records the entry
            // on this side.
            int newOffset = Module1.AddCredentialEntry(Z, internalCredentialDataListAllocation, messageStringWithExtendedSize);

            if (newOffset < 0)
            {
                return null;
            }

            CredentialDataListItemMemoryInfo credentialDataListItemMemoryInfo = new CredentialDataListItemMemoryInfo();
            // ListObjectId is read from the block after the add, while CredentialId is the
            // caller's own value.
            credentialDataListItemMemoryInfo.ListObjectId = Module1.GetListObjectId(Z);
            credentialDataListItemMemoryInfo.CredentialId = credentialId;
            // Halving the length of the prefixed string counts the size and id prefix as well as
            // the message.
            credentialDataListItemMemoryInfo.Bytes = (Module1.GetStringLength(messageStringWithExtendedSize) / 2);
            credentialDataListItemMemoryInfo.Offset = newOffset;

            return credentialDataListItemMemoryInfo;
        }



        /// <summary>
        /// Writes the table of the allocation's entries of this list and sends the block's data.
        /// </summary>
        public void ActivateCredentialDataList(IEnumerable<CredentialDataListItemMemoryInfo> credentialDataListAllocation)
        {
            // The allocation is converted afresh here, so earlier adds reach Module1 only if the
            // caller includes the infos they returned.
            List<cSortedList_Allocation> internalCredentialDataListAllocation = ConvertToInternalAllocation(credentialDataListAllocation);
            Module1.ActivateCredentialList(Z, internalCredentialDataListAllocation);
        }


        public void LoadData(String updateData)
        {
            Module1.LoadGatewayUpdateData(updateData, Z);
        }


        public int EstimateDataAmount()
        {
            int dataAmount = Module1.GetGatewayDataByteCount(Z);

            return dataAmount;
        }


        #endregion Public functions

        #region Private function

        /// <summary>
        /// Copies each item's four fields into a new cSortedList_Allocation in input order; an
        /// empty input yields an empty list.
        /// </summary>
        private List<cSortedList_Allocation> ConvertToInternalAllocation(IEnumerable<CredentialDataListItemMemoryInfo> credentialDataListAllocation)
        {
            List<cSortedList_Allocation> internalCredentialSortedListAllocationAfterUdlActivation = new List<cSortedList_Allocation>();
            cSortedList_Allocation currentAllocation = null;

            foreach (CredentialDataListItemMemoryInfo credentialDataListItemMemoryInfo in credentialDataListAllocation)
            {
                currentAllocation = new cSortedList_Allocation();
                currentAllocation.ListObjectId = credentialDataListItemMemoryInfo.ListObjectId;
                currentAllocation.CredentialId = credentialDataListItemMemoryInfo.CredentialId;
                currentAllocation.Offset = credentialDataListItemMemoryInfo.Offset;
                currentAllocation.Bytes = credentialDataListItemMemoryInfo.Bytes;

                internalCredentialSortedListAllocationAfterUdlActivation.Add(currentAllocation);
            }

            return internalCredentialSortedListAllocationAfterUdlActivation;
        }

        #endregion Private function
    }
}
