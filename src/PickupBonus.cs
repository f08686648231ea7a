/*
 * Places one letter of the word BONUS as a collectible that behaves like a star pickup, but with a
 * larger radius of 0.05 and that letter's mesh.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SelteRa
{
    public class PickupBonus : PickupStar
    {
        public enum Letters
        {
            B,
            O,
            N,
            U,
            S,
        }
        /// <summary>
        /// Indexed by (int)letter, so its order must match the Letters enum.
        /// </summary>
        ResourceMeshes.Assets[] Assets = new ResourceMeshes.Assets[] {ResourceMeshes.Assets.BonusB, ResourceMeshes.Assets.BonusO,
            ResourceMeshes.Assets.BonusN, ResourceMeshes.Assets.BonusU, ResourceMeshes.Assets.BonusS, };
        Letters letter;
        public Letters Letter
        {
            get { return letter; }
            set { letter = value; }
        }
        public PickupBonus(Vector3 pos, Letters letter)
        {
            Type = Types.Bonus;
            Letter = letter;
            Set(pos, 0.05f);
            Asset = Assets[(int)letter];
            // Overrides the random angle chosen in Set so every letter starts unrotated.
            AngleSpin = 0;
        }
        public override void DebugDraw()
        {
        }
    }
}
