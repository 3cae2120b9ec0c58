/*
 * Holds one credential list entry's place, copied into cSortedList_Allocation.
 */
namespace BraraTo.DeviceStack
{
    public class CredentialDataListItemMemoryInfo
    {
        public int ListObjectId;
        public int CredentialId;
        public int Offset;
        public int Bytes;
    }
}
