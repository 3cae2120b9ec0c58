/*
 * Holds the three values SVStack.ConvertUpstreamMessage reads from raw data.
 */
namespace BraraTo.DeviceStack
{
    public class UpstreamMessageContent
    {
        public int Opcode;
        public int Prio;
        public int BattWarn;
    }
}
