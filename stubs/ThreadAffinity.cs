// Stand-in for the Xbox-only Thread.SetProcessorAffinity (XNA on Xbox 360): a PC schedules the
// thread itself, so this does nothing.
using System.Threading;

namespace SelteRa
{
    public static class ThreadAffinity
    {
        public static void SetProcessorAffinity(this Thread thread, params int[] hardwareThreads)
        {
        }
    }
}
