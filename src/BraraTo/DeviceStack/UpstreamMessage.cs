/*
 * Groups gateway, credential and lock ids with a message's raw data.
 */
namespace BraraTo.DeviceStack
{
    public class UpstreamMessage
    {
        public int GatewayPhi;
        public int CredentialId;
        public int LockId;
        public string RawData;
    }
}
