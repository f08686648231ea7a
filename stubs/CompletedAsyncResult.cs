// Stand-in helper for the XNA Xbox services below (GamerServices, Storage): an asynchronous call
// that has already finished. Each call gets its own signalled wait handle, because callers close it.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework
{
    internal class CompletedAsyncResult : IAsyncResult
    {
        private readonly WaitHandle waitHandle = new ManualResetEvent(true);

        public CompletedAsyncResult(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
        public object AsyncState { get { return null; } }
        public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }
    }
}
