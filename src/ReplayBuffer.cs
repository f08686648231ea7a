using Microsoft.Xna.Framework;

namespace SelteRa
{
    public partial class ReplayBuffer
    {
        DataFrame[] dataFrames;
        float frame;
        /// <summary>
        /// Frame is a float, so playback position can fall between stored frames.
        /// </summary>
        public float Frame
        {
            get { return frame; }
        }
    }
}
