/*
 * Holds one record of mining settings and status as mostly string properties: pool, wallet, host
 * identity, share counts and hashrate, per-GPU and overclock lists, and a separate set of xmr
 * fields. Disposing it empties both lists once, and later calls do nothing.
 */
using System.Collections.Generic;
using System;

namespace miner.Models
{
    public class webCheck : IDisposable
    {
        /// <summary>
        /// Set on the first Dispose call, so later calls skip the clearing.
        /// </summary>
        private bool disposedValue;

        public string function { get; set; }
        public string coin { get; set; }
        public string miningPoolUrl { get; set; }
        public string wallet { get; set; }
        public string minerCore { get; set; }
        public string IP { get; set; }
        public string MAC { get; set; }
        public string email { get; set; }
        public string worker { get; set; }
        public string delayTime { get; set; }
        public string workingTime { get; set; }
        public string status { get; set; }

        public bool isMining { get; set; }
        public string Accepted { get; set; }
        public string Rejected { get; set; }
        public string Hashrate { get; set; }

        public List<GPUItem> GPU { get; set; }
        public List<OverclockItem> overclock { get; set; }
        public string Power { get; set; }

        public string xmrPool { get; set; }
        public string xmrWallet { get; set; }
        public string xmrHashrate { get; set; }
        public string xmrAccept { get; set; }
        public string xmrReject { get; set; }



        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The null-conditional calls let disposal succeed when either list was never
                    // assigned; any other reference to these same list objects also sees them
                    // emptied.
                    GPU?.Clear();
                    overclock?.Clear();
                }

                disposedValue = true;
            }
        }
        

        public void Dispose()
        {
            Dispose(disposing: true);
            // No finalizer is declared here, so this matters only if a subclass adds one.
            GC.SuppressFinalize(this);
        }
    }
}
