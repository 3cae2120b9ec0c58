/*
 * Carries the data still pending when gateway access fails, along with a fixed message;
 * PendingData only reads it back.
 */
using System;

namespace BraraTo.DeviceStack
{
    public class AccessingGatewayFailedException : ApplicationException
    {
        private string _pendingData;

        public AccessingGatewayFailedException(string pendingData) : base("Accessing gateway has failed.") 
        {
            _pendingData = pendingData;
        }

        public string PendingData 
        {
            get 
            {
                return _pendingData;
            }
        }
    }
}
