/*
 * Owns one Module1 gateway block handle in Z, which a subclass sets. Disposing releases that block
 * and sets Z to -1. A second Dispose would pass -1 to ReleaseGatewayBlock. The EAP size query asks
 * Module1 about the same handle.
 */
using System;

namespace BraraTo.DeviceStack
{
    public abstract class GatewayDataBlock : IDisposable
    {
        protected int Z;

        protected void ReleaseResources()
        {
            Module1.ReleaseGatewayBlock(Z);
            Z = -1;
        }

        private void Destroy()
        {
            ReleaseResources();
        }

        public bool GatewayHasEapSizeBug
        {
            get
            {
                bool hasBug = Module1.HasGatewayEapSizeBug(Z);
                return hasBug;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Destroy();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
