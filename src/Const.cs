/*
 * Integer score constants that other code reads; nothing here computes or changes.
 */
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class Const
    {
        public const int ScoreStar = 500;
        public const int ScoreHoop = 250;
        public const int ScoreHoopOrder = 350;
    }
}
