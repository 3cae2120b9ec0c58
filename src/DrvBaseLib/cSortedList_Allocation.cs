/*
 * Internal mirror of CredentialDataListItemMemoryInfo that UpdateGatewayDataBlock fills.
 */
namespace DrvBaseLib
{
    public class cSortedList_Allocation
    {
        public int ListObjectId;
        public int CredentialId;
        public int Offset;
        public int Bytes;
    }
}
