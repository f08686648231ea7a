/*
 * Exposes the frame value through a property with no setter.
 */
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public partial class ReplayBuffer
    {
        public float Frame
        {
            get { return frame; }
        }
    }
}
