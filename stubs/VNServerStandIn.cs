// Stand-in for the VN server host and its gateways: a plain in-memory host that lets the
// library's code run without the server. It records what it is sent per phi and answers from
// what it holds; it is not the real server.
using System;
using System.Collections.Generic;
using BraraTo.DeviceStack;

namespace Stubs
{
    public class VNServerStandIn : IVNServerCallbacks
    {
        /// <summary>Device class of each gateway phi, as the host's device table would hold it.</summary>
        public readonly Dictionary<int, int> DeviceClasses = new Dictionary<int, int>();
        /// <summary>Gateways that do not answer.</summary>
        public readonly HashSet<int> OfflineGateways = new HashSet<int>();
        /// <summary>Every packet a gateway received, in order.</summary>
        public readonly Dictionary<int, List<string>> Received = new Dictionary<int, List<string>>();
        /// <summary>Every call the host got for a phi, in order, e.g. "TransmitDatablockStarted".</summary>
        public readonly Dictionary<int, List<string>> Events = new Dictionary<int, List<string>>();
        private readonly Dictionary<string, string> deviceData = new Dictionary<string, string>();

        private List<string> Of(Dictionary<int, List<string>> table, int phi)
        {
            if (!table.ContainsKey(phi)) table[phi] = new List<string>();
            return table[phi];
        }

        private string Take(int phi, string payload)
        {
            if (OfflineGateways.Contains(phi)) return null;
            Of(Received, phi).Add(payload);
            int bytes = 0;
            foreach (string packet in Received[phi]) bytes += packet.Length / 2;
            return bytes.ToString("X4");
        }

        public string ReadPublic(int phi, int page) { return GetDeviceData(phi, 0, 0, page); }
        public void Write(int phi, string payload, string hEAS, int writeSlowTimeout_ms) { Take(phi, payload); }
        public string Read(int phi, int readIndex, int responseLength)
        {
            string all = string.Concat(Of(Received, phi));
            return readIndex * 2 >= all.Length ? "" : all.Substring(readIndex * 2, Math.Min(responseLength * 2, all.Length - readIndex * 2));
        }
        public string GetEas(int phi, int dataset, string hEAS, string payload) { return GetDeviceData(phi, 0, 0, dataset); }
        public string WriteRead(int phi, string payload, int Timeout_ms) { return Take(phi, payload); }
        public string GetDeviceData(int phi, int phiExtension, int deviceTypeAsInt, int dataset)
        {
            string data;
            return deviceData.TryGetValue(phi + "/" + phiExtension + "/" + deviceTypeAsInt + "/" + dataset, out data) ? data : "";
        }
        public void SetDeviceData(int phi, int phiExtension, int deviceTypeAsInt, int dataset, int version, int progMem, string dataString)
        {
            deviceData[phi + "/" + phiExtension + "/" + deviceTypeAsInt + "/" + dataset] = dataString;
        }
        public int GetMasterDeviceClass(int phi) { return DeviceClasses[phi]; }
        public int GetMasterPhi(int phi) { return phi; }
        public void TransmitDatablockStarted(int phi, int phiExtenstion, int dataset) { Of(Events, phi).Add("TransmitDatablockStarted"); }
        public void TransmitDatablockProgressed(int current, int total, int phi, int phiExtenstion, int dataset)
        {
            Of(Events, phi).Add("TransmitDatablockProgressed " + current + "/" + total);
        }
        public void TransmitDatablockSucceeded(int phi, int phiExtenstion, int dataset) { Of(Events, phi).Add("TransmitDatablockSucceeded"); }
        public bool SendMessageAndCheckForAbortion(int messageTypeId, int messageId, string descriptionFormat, int nestingLevel, IEnumerable<string> argDescriptions, IEnumerable<object> args)
        {
            return false;
        }
    }
}
