/*
 * Builds the second level's room: its fixed scenery, a landing pad, the player's start pose and
 * the pickups for the challenge currently selected in the global game details. CreateRoomObjects
 * allocates the object array and then calls CreateBaseRoomObjects to fill the fixed scenery slots.
 * It adds the landing pad last, and only in Normal games. CreatePickups, GetPlayerStart and the
 * static ChallengeTasks and ChallengeTips each switch on the same challenge index, with cases 0 to
 * 4 and a default for any other value, including negatives. GetLandingPadPos is shared so that the
 * pad mesh and the pad pickup for a challenge sit at the same spot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    /// <summary>
    /// level 2 is second level
    /// </summary>
    public class Level2 : Level
    {
        /// <summary>
        /// Public per-challenge time values for other code to read; nothing in this class reads
        /// them. They do not rise in step with the numbered suffix, since ChallengeTime3 (57) is
        /// lower than ChallengeTime2 (60).
        /// </summary>
        public const float ChallengeTime1 = 25.00f;
        public const float ChallengeTime2 = 60.00f;
        public const float ChallengeTime3 = 57.00f;
        public const float ChallengeTime4 = 63.00f;
        public const float ChallengeTime5 = 70.00f;
        public const float ChallengeTimeBonus = 75.00f;

        /// <summary>
        /// Count of the fixed scenery slots that CreateBaseRoomObjects fills, indices 00 to 28. It
        /// is also the index of the extra landing pad slot. Adding a scenery object means raising
        /// this value; otherwise the new entry would overwrite the pad slot or run past the end of
        /// the array.
        /// </summary>
        const int NumBaseRoomObjects = 29;

        /// <summary>
        /// Returns the same fixed position for every challenge; it does not read the challenge
        /// index.
        /// </summary>
        public override Vector3 GetShadowPos()
        {
            return new Vector3(-0.5f, 4.0f, -0.4f);  
        }

        /// <summary>
        /// Every branch assigns all three out values, as C# requires. Any index other than 0 to 4
        /// falls to the default start. Angles are either zero or 90 degrees converted to radians
        /// (about 1.5708). The inAir flag is true only for challenge 4 and the default, whose start
        /// heights are 1.33 and 1.23 rather than 0 or 0.927.
        /// </summary>
        public override void GetPlayerStart(int challengeIndex, out Vector3 pos, out float angle, out bool inAir)
        {
            switch (challengeIndex)
            {
                case 0:
                    // The height 0.927 also starts challenge 2, and it is close to challenge 1's
                    // landing pad height of 0.9275.
                    pos = new Vector3(-0.70f, 0.927f, -0.00f);                    
                    angle = -0.00f;
                    inAir = false;
                    break;

                case 1:
                    pos = new Vector3(0.59f, 0.00f, -0.00f);
                    angle = MathHelper.ToRadians(90.0f);
                    inAir = false;
                    break;

                case 2:
                    pos = new Vector3(-0.56f, 0.927f, 0.40f);
                    angle = MathHelper.ToRadians(90.0f);
                    inAir = false;
                    break;

                case 3:
                    pos = new Vector3(-1.48f, 0.00f, 1.42f);
                    angle = -0.00f;
                    inAir = false;
                    break;

                case 4:
                    pos = new Vector3(0.66f, 1.33f, 0.84f);
                    angle = MathHelper.ToRadians(90.0f);
                    inAir = true;
                    break;

                default:
                    pos = new Vector3(-1.48f, 1.23f, -1.33f);
                    angle = -0.00f;
                    inAir = true;
                    break;
            }
        }

        /// <summary>
        /// Single source of the pad position per challenge, read by both CreateRoomObjects (for the
        /// mesh) and CreatePickups (for the PickupLandingPad). Changing a case here moves both
        /// together. Out-of-range indices share the default position, like the other switches in
        /// this class.
        /// </summary>
        private Vector3 GetLandingPadPos(int challengeIndex)
        {
            switch (challengeIndex)
            {
                case 0:
                    return new Vector3(0.89f, 0.00f, -1.31f);

                case 1:
                    return new Vector3(-0.61f, 0.9275f, -0.35f);

                case 2:
                    return new Vector3(-1.91f, 0.00f, -1.90f);

                case 3:
                    return new Vector3(0.89f, 0.00f, 0.66f);

                case 4:
                    return new Vector3(-0.96f, 0.8725f, -2.16f);

                default:
                    return new Vector3(0.84f, 0.00f, 1.26f);
            }
        }

        /// <summary>
        /// The challenge index is read once from the global game details, so the pad placed here
        /// matches the pickups only if CreatePickups sees the same index.
        /// </summary>
        public override void CreateRoomObjects()
        {
            int challengeIndex = Program.Game.GameDetails.ChallengeIndex;

            // One slot beyond the scenery for the landing pad. For example, 29 + 1 gives 30 slots,
            // indices 0 to 29.
            int numRoomObjects = NumBaseRoomObjects + 1;

            RoomObjects = new RoomObject[numRoomObjects];
            for (int i = 0; i < numRoomObjects; i++)
            {
                RoomObjects[i] = null;
            }

            // Must come after the array is allocated, because CreateBaseRoomObjects writes
            // straight into RoomObjects by index and does not create the array.
            CreateBaseRoomObjects();

            // In any other game type the pad slot at index NumBaseRoomObjects is left null, so the
            // array can end with a null entry.
            if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Normal)
            {
                // The pad mesh is lifted 0.005 above the pickup position, the same small y offset
                // used for the skirts, island, chairs and door in CreateBaseRoomObjects. For
                // challenge 0, (0.89, 0.00, -1.31) becomes (0.89, 0.005, -1.31).
                RoomObjects[NumBaseRoomObjects] = new RoomObject(GetLandingPadPos(challengeIndex) + new Vector3(0.00f, 0.005f, 0.00f), Vector3.Zero, ResourceMeshes.Assets.LandingPad);
            }
        }

        /// <summary>
        /// Each case allocates an array sized exactly to its pickups and fills every slot, so no
        /// entry is left null. Cases 0 to 4 end with the landing pad followed by one PickupBonus.
        /// The bonus letters run B, O, N, U, S in challenge order. The default case has no bonus,
        /// so its landing pad is the last entry. The pickup kinds used in a case line up with that
        /// index's flags in ChallengeTasks and ChallengeTips; for example, case 0 creates no hoops,
        /// and neither of its masks includes Hoops.
        /// </summary>
        public override void CreatePickups()
        {
            int challengeIndex = Program.Game.GameDetails.ChallengeIndex;

            switch (challengeIndex)
            {
                case 0:
                    // 10 slots: three targets, five stars, the pad and the bonus.
                    Pickups = new Pickup[10];

                    // The three targets share x 0.89 and a zero rotation, with the middle one
                    // raised to 1.40 and the outer two at 1.30 and z ±0.55.
                    Pickups[0] = new PickupTarget(new Vector3(0.89f, 1.30f, -0.55f), new Vector3(-0.00f, -0.00f, 0.0f), false);
                    Pickups[1] = new PickupTarget(new Vector3(0.89f, 1.40f, -0.00f), new Vector3(-0.00f, -0.00f, 0.0f), false);
                    Pickups[2] = new PickupTarget(new Vector3(0.89f, 1.30f, +0.55f), new Vector3(-0.00f, -0.00f, 0.0f), false);

                    // Five stars in a line at x 0.89 and height 0.50, spaced about 0.35 apart in z
                    // from 0.7 down to -0.75.
                    Pickups[3] = new PickupStar(new Vector3(0.89f, 0.50f, 0.7f));
                    Pickups[4] = new PickupStar(new Vector3(0.89f, 0.50f, 0.35f));
                    Pickups[5] = new PickupStar(new Vector3(0.89f, 0.50f, 0.0f));
                    Pickups[6] = new PickupStar(new Vector3(0.89f, 0.50f, -0.35f));
                    Pickups[7] = new PickupStar(new Vector3(0.89f, 0.50f, -0.75f));

                    Pickups[8] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[9] = new PickupBonus(new Vector3(0.0f, 1.79f, -0.0f), PickupBonus.Letters.B);
                    break;

                case 1:
                    // 19 slots: four targets, three hoops, ten stars, the pad and the bonus.
                    Pickups = new Pickup[19];

                    // The first three targets are turned -90 degrees in the first rotation
                    // component and share y 1.09 and z -2.13. The fourth, at x 2.10, keeps a zero
                    // rotation.
                    Pickups[0] = new PickupTarget(new Vector3(-0.81f, 1.09f, -2.13f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[1] = new PickupTarget(new Vector3(-0.19f, 1.09f, -2.13f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[2] = new PickupTarget(new Vector3(1.45f, 1.09f, -2.13f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[3] = new PickupTarget(new Vector3(2.10f, 1.09f, -1.62f), new Vector3(-0.00f, -0.00f, 0.00f), false);

                    Pickups[4] = new PickupHoop(new Vector3(1.13f, 1.50f, -0.60f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[5] = new PickupHoop(new Vector3(1.13f, 1.50f, -0.00f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[6] = new PickupHoop(new Vector3(1.13f, 1.50f, +0.60f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);

                    // The stars form a path: two stacked at x 1.93, then five in a row at z 1.44
                    // stepping 0.40 in x, then a turn to run along x -1.88 stepping 0.40 in z.
                    Pickups[7] = new PickupStar(new Vector3(1.93f, 1.00f, 1.63f));
                    Pickups[8] = new PickupStar(new Vector3(1.93f, 0.50f, 1.63f));
                    Pickups[9] = new PickupStar(new Vector3(-0.28f, 0.38f, 1.44f));
                    Pickups[10] = new PickupStar(new Vector3(-0.68f, 0.38f, 1.44f));
                    Pickups[11] = new PickupStar(new Vector3(-1.08f, 0.38f, 1.44f));
                    Pickups[12] = new PickupStar(new Vector3(-1.48f, 0.38f, 1.44f));
                    Pickups[13] = new PickupStar(new Vector3(-1.88f, 0.38f, 1.44f));
                    Pickups[14] = new PickupStar(new Vector3(-1.88f, 0.38f, 1.04f));
                    Pickups[15] = new PickupStar(new Vector3(-1.88f, 0.38f, 0.64f));
                    Pickups[16] = new PickupStar(new Vector3(-1.88f, 0.38f, 0.24f));

                    Pickups[17] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[18] = new PickupBonus(new Vector3(2.14f, 1.13f, -0.80f), PickupBonus.Letters.O);
                    break;

                case 2:
                    // 19 slots: six order hoops, eight stars, three targets, the pad and the
                    // bonus. This is the first case here to use PickupHoopOrder, and its tip mask
                    // adds OrderHoops.
                    Pickups = new Pickup[19];

                    Pickups[0] = new PickupHoopOrder(new Vector3(-0.56f, 1.50f, -1.41f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[1] = new PickupHoopOrder(new Vector3(-0.06f, 1.50f, -1.41f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[2] = new PickupHoopOrder(new Vector3(+0.48f, 1.50f, -1.41f), new Vector3(-0.00f, -0.00f, 0.00f), false);

                    // The second trio of order hoops repeats case 1's hoop x/z layout at the lower
                    // height of about 0.81. The last one's y is 0.80 rather than 0.81.
                    Pickups[3] = new PickupHoopOrder(new Vector3(1.13f, 0.81f, -0.60f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[4] = new PickupHoopOrder(new Vector3(1.13f, 0.81f, -0.00f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[5] = new PickupHoopOrder(new Vector3(1.13f, 0.80f, +0.60f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);

                    Pickups[6] = new PickupStar(new Vector3(0.77f, 0.38f, 1.44f));
                    Pickups[7] = new PickupStar(new Vector3(0.37f, 0.38f, 1.44f));
                    Pickups[8] = new PickupStar(new Vector3(-0.03f, 0.38f, 1.44f));
                    Pickups[9] = new PickupStar(new Vector3(-0.43f, 0.38f, 1.44f));

                    // Three targets stacked 0.60 apart in height at the same x/z, each tilted +45
                    // degrees in the first rotation component.
                    Pickups[10] = new PickupTarget(new Vector3(-1.90f, 0.62f, 1.47f), new Vector3(MathHelper.ToRadians(45.0f), -0.00f, 0.00f), false);
                    Pickups[11] = new PickupTarget(new Vector3(-1.90f, 1.22f, 1.47f), new Vector3(MathHelper.ToRadians(45.0f), -0.00f, 0.00f), false);
                    Pickups[12] = new PickupTarget(new Vector3(-1.90f, 1.82f, 1.47f), new Vector3(MathHelper.ToRadians(45.0f), -0.00f, 0.00f), false);

                    Pickups[13] = new PickupStar(new Vector3(-1.91f, 0.38f, 0.15f));
                    Pickups[14] = new PickupStar(new Vector3(-1.91f, 0.38f, -0.25f));
                    Pickups[15] = new PickupStar(new Vector3(-1.91f, 0.38f, -0.65f));
                    Pickups[16] = new PickupStar(new Vector3(-1.91f, 0.38f, -1.05f));

                    Pickups[17] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[18] = new PickupBonus(new Vector3(-0.31f, 1.52f, -2.05f), PickupBonus.Letters.N);
                    break;

                case 3:
                    // 19 slots: six order hoops in two trios, three plain hoops, two targets, six
                    // stars, the pad and the bonus.
                    Pickups = new Pickup[19];

                    Pickups[0] = new PickupHoopOrder(new Vector3(-0.50f, 0.62f, 1.42f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[1] = new PickupHoopOrder(new Vector3(-0.00f, 0.62f, 1.42f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[2] = new PickupHoopOrder(new Vector3(+0.50f, 0.62f, 1.42f), new Vector3(-0.00f, -0.00f, 0.00f), false);

                    // These three hoops are the only ones in this class rotated in the third
                    // rotation component rather than the first. They stack 0.50 apart at the spot
                    // where case 1 places two stars.
                    Pickups[3] = new PickupHoop(new Vector3(1.93f, 0.50f, 1.63f), new Vector3(-0.00f, -0.00f, MathHelper.ToRadians(90.0f)), false);
                    Pickups[4] = new PickupHoop(new Vector3(1.93f, 1.00f, 1.63f), new Vector3(-0.00f, -0.00f, MathHelper.ToRadians(90.0f)), false);
                    Pickups[5] = new PickupHoop(new Vector3(1.93f, 1.50f, 1.63f), new Vector3(-0.00f, -0.00f, MathHelper.ToRadians(90.0f)), false);

                    Pickups[6] = new PickupHoopOrder(new Vector3(-1.91f, 0.85f, 0.81f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[7] = new PickupHoopOrder(new Vector3(-1.91f, 0.85f, 0.21f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[8] = new PickupHoopOrder(new Vector3(-1.91f, 0.85f, -0.39f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);

                    // The upper target's position (-0.28, 1.89, -2.22) is reused exactly by the
                    // default case's Pickups[3].
                    Pickups[9] = new PickupTarget(new Vector3(-0.28f, 1.52f, -2.22f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[10] = new PickupTarget(new Vector3(-0.28f, 1.89f, -2.22f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);

                    // The six stars zigzag between x 0.67 and 1.07 while stepping 0.45 in z.
                    Pickups[11] = new PickupStar(new Vector3(0.67f, 0.38f, -1.06f));
                    Pickups[12] = new PickupStar(new Vector3(1.07f, 0.38f, -1.06f));
                    Pickups[13] = new PickupStar(new Vector3(1.07f, 0.38f, -0.61f));
                    Pickups[14] = new PickupStar(new Vector3(0.67f, 0.38f, -0.61f));
                    Pickups[15] = new PickupStar(new Vector3(0.67f, 0.38f, -0.16f));
                    Pickups[16] = new PickupStar(new Vector3(1.07f, 0.38f, -0.16f));

                    Pickups[17] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[18] = new PickupBonus(new Vector3(-2.10f, 1.84f, -2.09f), PickupBonus.Letters.U);
                    break;

                case 4:
                    // 25 slots, the largest set: stars, three order hoops, three targets, a ring
                    // of five hoops interleaved with five stars, the pad and the bonus.
                    Pickups = new Pickup[25];

                    // The stars run along z at height 0.45, then climb to 1.45 near z -1.41.
                    Pickups[0] = new PickupStar(new Vector3(0.66f, 0.45f, -0.00f));
                    Pickups[1] = new PickupStar(new Vector3(0.66f, 0.45f, -0.40f));
                    Pickups[2] = new PickupStar(new Vector3(0.66f, 0.45f, -0.80f));
                    Pickups[3] = new PickupStar(new Vector3(0.66f, 0.45f, -1.20f));
                    Pickups[4] = new PickupStar(new Vector3(0.66f, 0.65f, -1.40f));
                    Pickups[5] = new PickupStar(new Vector3(0.66f, 1.05f, -1.41f));
                    Pickups[6] = new PickupStar(new Vector3(0.66f, 1.45f, -1.41f));

                    // The array order of these order hoops is not their z order: -0.70, then
                    // -1.20, then -0.20.
                    Pickups[7] = new PickupHoopOrder(new Vector3(1.30f, 1.50f, -0.70f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[8] = new PickupHoopOrder(new Vector3(1.30f, 1.50f, -1.20f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[9] = new PickupHoopOrder(new Vector3(1.30f, 1.50f, -0.20f), new Vector3(-0.00f, -0.00f, 0.00f), false);

                    Pickups[10] = new PickupTarget(new Vector3(2.09f, 1.45f, +1.67f), new Vector3(-MathHelper.ToRadians(45.0f), -0.00f, 0.00f), false);

                    // Indices 11 to 20 alternate hoop and star at height 1.20, going round a loop
                    // that spans x -0.03 to -1.11 and z -1.10 to 1.12. Each hoop's first rotation
                    // component is set for its place on the loop: ±45, -90 or 0 degrees.
                    Pickups[11] = new PickupHoop(new Vector3(-0.14f, 1.20f, 0.91f), new Vector3(MathHelper.ToRadians(45.0f), -0.00f, 0.00f), false);
                    Pickups[12] = new PickupStar(new Vector3(-0.57f, 1.20f, 1.12f));
                    Pickups[13] = new PickupHoop(new Vector3(-1.01f, 1.20f, 0.91f), new Vector3(-MathHelper.ToRadians(45.0f), -0.00f, 0.00f), false);
                    Pickups[14] = new PickupStar(new Vector3(-1.11f, 1.20f, 0.31f));
                    Pickups[15] = new PickupHoop(new Vector3(-1.11f, 1.20f, -0.29f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[16] = new PickupStar(new Vector3(-1.01f, 1.20f, -0.89f));
                    Pickups[17] = new PickupHoop(new Vector3(-0.57f, 1.20f, -1.10f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[18] = new PickupStar(new Vector3(-0.14f, 1.20f, -0.89f));
                    Pickups[19] = new PickupHoop(new Vector3(-0.03f, 1.20f, -0.29f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[20] = new PickupStar(new Vector3(-0.03f, 1.20f, 0.31f));

                    Pickups[21] = new PickupTarget(new Vector3(-2.10f, 1.45f, 1.67f), new Vector3(+MathHelper.ToRadians(45.0f), -0.00f, 0.00f), false);
                    Pickups[22] = new PickupTarget(new Vector3(-2.10f, 1.45f, -2.10f), new Vector3(-MathHelper.ToRadians(45.0f), -0.00f, 0.00f), false);

                    Pickups[23] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[24] = new PickupBonus(new Vector3(2.07f, 1.09f, -0.10f), PickupBonus.Letters.S);
                    break;

                default:
                    // 21 slots with no PickupBonus, which matches the default task and tip masks
                    // leaving out any bonus flag.
                    Pickups = new Pickup[21];

                    Pickups[0] = new PickupStar(new Vector3(-0.92f, 1.05f, -2.05f));
                    Pickups[1] = new PickupStar(new Vector3(-0.19f, 1.05f, -2.05f));
                    Pickups[2] = new PickupStar(new Vector3(-0.28f, 1.52f, -2.05f));
                    Pickups[3] = new PickupTarget(new Vector3(-0.28f, 1.89f, -2.22f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), false);
                    Pickups[4] = new PickupStar(new Vector3(1.45f, 1.05f, -2.05f));
                    Pickups[5] = new PickupStar(new Vector3(2.05f, 1.05f, -1.62f));

                    Pickups[6] = new PickupTarget(new Vector3(2.15f, 1.12f, -0.79f), new Vector3(-0.00f, -0.00f, 0.00f), false);

                    // Three targets with zero rotation at x 0.00, the middle one higher (0.74)
                    // than the outer pair (0.46).
                    Pickups[7] = new PickupTarget(new Vector3(0.00f, 0.46f, -0.41f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[8] = new PickupTarget(new Vector3(0.00f, 0.74f, 0.02f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[9] = new PickupTarget(new Vector3(0.00f, 0.46f, 0.51f), new Vector3(-0.00f, -0.00f, 0.00f), false);

                    // Centre, radius and axis shared by the seven star positions below, so
                    // changing these three values moves the whole group.
                    Vector3 spiralPos = new Vector3(-0.57f, 1.06f, 0.07f);
                    float spiralRadius = 0.50f;
                    Helper.Axes spiralAxis = Helper.Axes.X;

                    // The seven angles run from -π/2 to +π/2 in steps of π/6 (30 degrees), with 0
                    // in the middle, and each is passed to GetPickupCircle with the shared centre,
                    // radius and axis.
                    Pickups[10] = new PickupStar(GetPickupCircle(spiralAxis, spiralPos, spiralRadius, -1.5707964f));
                    Pickups[11] = new PickupStar(GetPickupCircle(spiralAxis, spiralPos, spiralRadius, -1.0471976f));
                    Pickups[12] = new PickupStar(GetPickupCircle(spiralAxis, spiralPos, spiralRadius, -0.5235988f));
                    Pickups[13] = new PickupStar(GetPickupCircle(spiralAxis, spiralPos, spiralRadius, 0.000000f));
                    Pickups[14] = new PickupStar(GetPickupCircle(spiralAxis, spiralPos, spiralRadius, +0.5235988f));
                    Pickups[15] = new PickupStar(GetPickupCircle(spiralAxis, spiralPos, spiralRadius, +1.0471976f));
                    Pickups[16] = new PickupStar(GetPickupCircle(spiralAxis, spiralPos, spiralRadius, +1.5707964f));

                    // Three order hoops at the same x/z, with heights falling 0.50 each from 1.70
                    // to 0.70.
                    Pickups[17] = new PickupHoopOrder(new Vector3(-1.86f, 1.70f, 1.36f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[18] = new PickupHoopOrder(new Vector3(-1.86f, 1.20f, 1.36f), new Vector3(-0.00f, -0.00f, 0.00f), false);
                    Pickups[19] = new PickupHoopOrder(new Vector3(-1.86f, 0.70f, 1.36f), new Vector3(-0.00f, -0.00f, 0.00f), false);

                    Pickups[20] = new PickupLandingPad(GetLandingPadPos(challengeIndex));

                    break;
            }
        }

        /// <summary>
        /// Static, so it can be called without a level instance. Every case includes Stars and
        /// Targets, and all but case 0 include Hoops. Only cases 0 to 4 add a bonus flag, and each
        /// case's flag matches the letter of the PickupBonus that CreatePickups places for it. Any
        /// other index gets the default mask with no bonus flag.
        /// </summary>
        public static Challenge.TaskMasks ChallengeTasks(int challengeIndex)
        {
            switch (challengeIndex)
            {
                case 0:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Targets | Challenge.TaskMasks.BonusB;

                case 1:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.BonusO;

                case 2:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.BonusN;

                case 3:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.BonusU;

                case 4:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.BonusS;

                default:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets;
            }
        }

        /// <summary>
        /// Static per-challenge hint flags. LandingPads appears in every case, although
        /// ChallengeTasks never includes a landing pad flag. Bonus appears only for cases 0 to 4.
        /// OrderHoops appears for case 2 onward and the default, which are the cases that create
        /// PickupHoopOrder pickups.
        /// </summary>
        public static Challenge.TipMasks ChallengeTips(int challengeIndex)
        {
            switch (challengeIndex)
            {
                case 0:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Targets | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus;

                case 1:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus;

                case 2:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.OrderHoops;

                case 3:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.OrderHoops;

                case 4:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.OrderHoops;

                default:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.LandingPads | Challenge.TipMasks.OrderHoops;
            }
        }

        /// <summary>
        /// Writes indices 00 to 28 directly, so RoomObjects must already hold at least
        /// NumBaseRoomObjects slots; CreateRoomObjects allocates it first. This method does not
        /// touch the landing pad slot.
        /// </summary>
        public void CreateBaseRoomObjects()
        {
            // The only object given the Sky flag; the others use the default flags, except the
            // clock.
            RoomObjects[00] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Sky, FlagMasks.Sky);

            RoomObjects[01] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2FloorTiles);
            RoomObjects[02] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Room);

            // The skirt pieces, like the other floor-standing objects below, are raised 0.005 in
            // y.
            RoomObjects[03] = new RoomObject(new Vector3(0.0f, 0.005f, 0.0f), Vector3.Zero, ResourceMeshes.Assets.Room2Skirt);
            RoomObjects[04] = new RoomObject(new Vector3(0.0f, 0.005f, 0.0f), Vector3.Zero, ResourceMeshes.Assets.Room2SkirtFront);

            // The clock is created with the Colours flag, and SetColours on the next line sets
            // only its first colour, leaving the other three at zero. Because SetColours is called
            // on RoomObjects[05], the object must be created on this line first.
            RoomObjects[05] = new RoomObject(new Vector3(-2.50f, 1.65f, -1.00f), new Vector3(MathHelper.ToRadians(90.0f), -0.00f, 0.00f), ResourceMeshes.Assets.RoomClock, FlagMasks.Colours);
            RoomObjects[05].SetColours(new Vector3(0.47058824f, 0.89411765f, 0.47058824f), Vector3.Zero, Vector3.Zero, Vector3.Zero);

            // Two identical shades mirrored at z ±0.75 on the centre line.
            RoomObjects[06] = new RoomObject(new Vector3(0.00f, 0.00f, -0.75f), Vector3.Zero, ResourceMeshes.Assets.Room2LightShade);
            RoomObjects[07] = new RoomObject(new Vector3(0.00f, 0.00f, +0.75f), Vector3.Zero, ResourceMeshes.Assets.Room2LightShade);

            RoomObjects[08] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cooker);
            RoomObjects[09] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Extractor);
            RoomObjects[10] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Microwave);
            RoomObjects[11] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Fridge);
            // The island sits at x -0.625, and the two chairs below are mirrored at z ±0.325
            // beyond it at x -1.20, all turned -90 degrees in the first rotation component.
            RoomObjects[12] = new RoomObject(new Vector3(-0.625f, 0.005f, 0.0f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), ResourceMeshes.Assets.Room2Island);

            RoomObjects[13] = new RoomObject(new Vector3(-1.20f, 0.005f, -0.325f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), ResourceMeshes.Assets.Room2Chair);
            RoomObjects[14] = new RoomObject(new Vector3(-1.20f, 0.005f, +0.325f), new Vector3(-MathHelper.ToRadians(90.0f), -0.00f, 0.00f), ResourceMeshes.Assets.Room2Chair);

            // The door and its surround share the same position and rotation, so moving one
            // without the other would separate them.
            RoomObjects[15] = new RoomObject(new Vector3(-2.50f, 0.005f, 0.70f), new Vector3(MathHelper.ToRadians(90.0f), -0.00f, 0.00f), ResourceMeshes.Assets.RoomDoor1);
            RoomObjects[16] = new RoomObject(new Vector3(-2.50f, 0.005f, 0.70f), new Vector3(MathHelper.ToRadians(90.0f), -0.00f, 0.00f), ResourceMeshes.Assets.RoomDoor1Surround);

            RoomObjects[17] = new RoomObject(new Vector3(0.00f, 1.50f, 2.05f), new Vector3(MathHelper.ToRadians(180.0f), -0.00f, 0.00f), ResourceMeshes.Assets.Room2WindowBlind);

            // Cabinets 1 to 11, like the floor tiles, room shell and appliances above, are placed
            // at the origin with zero rotation.
            RoomObjects[18] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet1);
            RoomObjects[19] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet2);
            RoomObjects[20] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet3);
            RoomObjects[21] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet4);
            RoomObjects[22] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet5);
            RoomObjects[23] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet6);
            RoomObjects[24] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet7);
            RoomObjects[25] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet8);
            RoomObjects[26] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet9);
            RoomObjects[27] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet10);
            RoomObjects[28] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room2Cabinet11);
        }
    }
}
