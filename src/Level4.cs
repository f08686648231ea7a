/*
 * Supplies the fixed data for one room and its challenges: where the furniture goes, where the
 * player starts and faces, where the landing pad and touch pads sit, and which pickups appear for
 * each challenge index. CreateRoomObjects and CreatePickups read the current challenge index from
 * Program.Game.GameDetails. Both get landing pad and touch pad positions from the same private
 * lookup methods, so each mesh and its pickup share a position. CreateRoomObjects sizes the
 * RoomObjects array before CreateBaseRoomObjects writes the 25 furniture slots into it, and
 * per-challenge extras fill the slots after those. The static ChallengeTasks and ChallengeTips
 * return flag sets for each index whose bits line up with the pickup kinds built for that index.
 * In most switches, indices 0 to 4 have their own case and 5 or any other value falls to default;
 * GetPlayerStart and GetTouchPadPos name index 5 explicitly.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace SelteRa
{
    /// <summary>
    /// Level subclass whose methods either return constant geometry or fill the inherited
    /// RoomObjects and Pickups arrays for the current challenge.
    /// </summary>
    public class Level4 : Level
    {
        #region Constructor

        public Level4()
        {
        }

        #endregion

        #region Data

        /// <summary>
        /// One public constant per numbered challenge, Time1 to Time5, plus one for the bonus; this
        /// class does not read them itself.
        /// </summary>
        public const float ChallengeTime1 = 80;
        public const float ChallengeTime2 = 85;
        public const float ChallengeTime3 = 95;
        public const float ChallengeTime4 = 125;
        public const float ChallengeTime5 = 125;
        public const float ChallengeTimeBonus = 170;

        /// <summary>
        /// Number of furniture slots CreateBaseRoomObjects writes (indices 0 to 24). It also marks
        /// where the per-challenge extras start: slot 25 holds the landing pad mesh and touch pad
        /// meshes follow from 26. It must stay equal to the number of slots that method fills.
        /// </summary>
        private const int NumBaseRoomObjects = 25;

        #endregion

        #region Methods

        public override Vector3 GetShadowPos()
        {
            // Same point for every challenge; its X and Z match the light shade placed at (-0.8,
            // 2.24, 1.8) in CreateBaseRoomObjects, with Y set higher at 4.0.
            return new Vector3(-0.8f, 4.0f, 1.8f);
        }

        public override void GetPlayerStart(int challengeIndex, out Vector3 pos, out float angle, out bool inAir)
        {
            // Every branch sets all three out values, as C# requires. Angles are radians built
            // from MathHelper, and -0 is simply zero. Case 5 and default are identical, so any
            // index above 5 starts like challenge 5.
            switch (challengeIndex)
            {
                // The only start with inAir true, and at Y 1.00 it sits well above the 0 to 0.502
                // heights the other starts use.
                case 0: pos = new Vector3(-0.82f, 1.00f, 2.47f); angle = -MathHelper.Pi; inAir = true; break;
                case 1: pos = new Vector3(-1.05f, 0.0197f, 1.78f); angle = -MathHelper.PiOver2; inAir = false; break;
                case 2: pos = new Vector3(-0.38f, 0f, 2.79f); angle = -0; inAir = false; break;
                // Same X and Z as challenge 2's landing pad (-1.05, 0.022, 2.01) in
                // GetLandingPadPos; Y differs by only 0.0023.
                case 3: pos = new Vector3(-1.05f, 0.0197f, 2.01f); angle = -0; inAir = false; break;
                // Challenges 4 and 5 start at the same point, which is challenge 1's landing pad
                // position (0.08, 0.5025, 1.26) lowered by 0.0005. They differ only in facing: -90
                // degrees here against -135 degrees for case 5.
                case 4: pos = new Vector3(0.08f, 0.502f, 1.26f); angle = -MathHelper.PiOver2; inAir = false; break;
                case 5: pos = new Vector3(0.08f, 0.502f, 1.26f); angle = -(MathHelper.PiOver2+MathHelper.PiOver4); inAir = false; break;
                default: pos = new Vector3(0.08f, 0.502f, 1.26f); angle = -(MathHelper.PiOver2 + MathHelper.PiOver4); inAir = false; break;
            }
        }

        /// <summary>
        /// Single source of each challenge's landing pad position. CreateRoomObjects puts the pad
        /// mesh 0.005 higher than this value and CreatePickups puts the PickupLandingPad exactly
        /// here, so changing a value moves both.
        /// </summary>
        private Vector3 GetLandingPadPos(int challengeIndex)
        {
            switch (challengeIndex)
            {
                case 0: return new Vector3(-1.69f, 0, 3.2f);
                case 1: return new Vector3(0.08f, 0.5025f, 1.26f);
                case 2: return new Vector3(-1.05f, 0.022f, 2.01f);
                case 3: return new Vector3(-2.04f, 0f, 1.9f);
                case 4: return new Vector3(-1f, 0f, 0.65f);
                // Covers index 5 and any other value not listed.
                default: return new Vector3(-0.7f, 0, 3.09f);
            }
        }

        /// <summary>
        /// Returns the touch pad positions for a challenge, or null when it has none (indices 0, 1,
        /// 2 and any value other than 3, 4 or 5). The array length is the touch pad count: 1, 2 and
        /// 3 for indices 3, 4 and 5. Each call builds a new array, and both CreateRoomObjects and
        /// CreatePickups call it.
        /// </summary>
        private Vector3[] GetTouchPadPos(int challengeIndex)
        {
            Vector3[] arr = null;
            switch (challengeIndex)
            {
                case 3:
                    arr = new Vector3[1];
                    arr[0] = new Vector3(0f, 0.0f, 0.56f);
                    break;
                case 4:
                    arr = new Vector3[2];
                    arr[0] = new Vector3(-2.13f, 0.37f, 3.3f);
                    arr[1] = new Vector3(0.07f, 0.37f, 0.55f);
                    break;
                case 5:
                    arr = new Vector3[3];
                    arr[0] = new Vector3(0.29f, 0f, 3.32f);
                    arr[1] = new Vector3(-1.72f, 0f, 2.70f);
                    arr[2] = new Vector3(-1.27f, 0f, 0.04f);
                    break;
            }
            return arr;
        }

        public override void CreateRoomObjects()
        {
            // Read once, so every lookup below uses the same index.
            int challengeIndex = Program.Game.GameDetails.ChallengeIndex;

            // Slot count is the 25 base slots, plus one for the landing pad, plus one per touch
            // pad. Example: challenge 4 has two touch pads, so n = 25 + 1 + 2 = 28; challenges 0
            // to 2 get 26.
            int n = NumBaseRoomObjects + 1;
            Vector3[] touchPadPos = GetTouchPadPos(challengeIndex);
            if (touchPadPos != null)
                n += touchPadPos.Length;
            RoomObjects = new RoomObject[n];
            // Every slot starts null. When the game type is not Normal, the slots from 25 on are
            // still null when this method returns, so code that walks RoomObjects meets null
            // entries.
            for (int i = 0; i < n; ++i) RoomObjects[i] = null;

            // Must run after the array exists, because it writes slots 0 to 24 directly by index.
            CreateBaseRoomObjects();

            // The landing pad and touch pad meshes are added only for the Normal game type; other
            // types get the bare room.
            if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Normal)
            {
                // Slot 25, just past the furniture. The mesh is raised 0.005 above the position
                // CreatePickups uses for the landing pad pickup.
                RoomObjects[NumBaseRoomObjects] = new RoomObject(GetLandingPadPos(challengeIndex) + new Vector3(0, 0.005f, 0),
                    Vector3.Zero, ResourceMeshes.Assets.LandingPad);

                // Touch pad i goes to slot 26 + i, in the order GetTouchPadPos returns them, and
                // each is created with the Hide flag. For challenge 4 this gives slots 26 and 27.
                if (touchPadPos != null)
                    for (int i=0; i<touchPadPos.Length; ++i)
                        RoomObjects[NumBaseRoomObjects+1 + i] = new RoomObject(touchPadPos[i],
                            Vector3.Zero, ResourceMeshes.Assets.TouchPad, Level.FlagMasks.Hide);
            }
        }

        public override void CreatePickups()
        {
            // Builds a new Pickups array for the current challenge. Each case fills every slot
            // from 0 to its length minus one, so adding a pickup means raising the array size in
            // the same case.
            int challengeIndex = Program.Game.GameDetails.ChallengeIndex;

            Vector3[] touchPadPos = GetTouchPadPos(challengeIndex);
            // Advanced each time a PickupTouchPad is created, so the nth touch pad pickup takes
            // the nth position from GetTouchPadPos. Cases 0 to 2 never index touchPadPos, which is
            // null for them.
            int touchPadIndex = 0;

            switch (challengeIndex)
            {
                case 0:
                    // Challenge 0 uses only targets, stars, the landing pad and one bonus,
                    // matching its Stars, Targets and BonusB task flags.
                    Pickups = new Pickup[23];
                    Pickups[0] = new PickupTarget(new Vector3(-2.28f, 1.18f, 2.26f), new Vector3(0, 0, 0), true);
                    Pickups[1] = new PickupTarget(new Vector3(-2.28f, 1.18f, 2.67f), new Vector3(0, 0, 0), false);
                    Pickups[2] = new PickupTarget(new Vector3(-2.28f, 1.54f, 2.67f), new Vector3(0, 0, 0), true);
                    Pickups[3] = new PickupTarget(new Vector3(-2.28f, 1.54f, 2.26f), new Vector3(0, 0, 0), false);
                    Pickups[4] = new PickupStar(new Vector3(0.74f, 0.67f, 2.54f));
                    Pickups[5] = new PickupStar(new Vector3(0.74f, 0.67f, 3.04f));
                    Pickups[6] = new PickupTarget(new Vector3(0.74f, 1.07f, 3.04f), new Vector3(0, 0, 0), true);
                    Pickups[7] = new PickupTarget(new Vector3(0.74f, 1.4f, 2.54f), new Vector3(0, 0, 0), true);
                    Pickups[8] = new PickupStar(new Vector3(0.08f, 0.65f, 1.28f));
                    Pickups[9] = new PickupStar(new Vector3(0.08f, 0.9f, 1.28f));
                    Pickups[10] = new PickupStar(new Vector3(0.08f, 1.15f, 1.28f));
                    Pickups[11] = new PickupStar(new Vector3(0.08f, 1.40f, 1.28f));
                    Pickups[12] = new PickupStar(new Vector3(0.08f, 1.65f, 1.28f));
                    Pickups[13] = new PickupStar(new Vector3(0.35f, 1.56f, 0.08f));
                    Pickups[14] = new PickupStar(new Vector3(-0.26f, 1.56f, 0.08f));
                    Pickups[15] = new PickupTarget(new Vector3(-0.91f, 1.44f, -0.09f), new Vector3(-MathHelper.PiOver2, 0, 0), true);
                    Pickups[16] = new PickupStar(new Vector3(-2.12f, 1.71f, 0.23f));
                    Pickups[17] = new PickupStar(new Vector3(-2.12f, 1.71f, 0.53f));
                    Pickups[18] = new PickupStar(new Vector3(-2.12f, 1.71f, 0.83f));
                    Pickups[19] = new PickupTarget(new Vector3(-1.95f, 0.16f, 0.23f), new Vector3(0, 0, 0), true);
                    Pickups[20] = new PickupTarget(new Vector3(-1.95f, 0.16f, 0.64f), new Vector3(0, 0, 0), true);
                    // The landing pad pickup comes just before the bonus in cases 0 to 4, and last
                    // in the default case, which has no bonus.
                    Pickups[21] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    // Across cases 0 to 4 the bonus letters run B, O, N, U, S in index order, each
                    // matching the Bonus flag in ChallengeTasks.
                    Pickups[22] = new PickupBonus(new Vector3(0.7f, 0.5f, 0.08f), PickupBonus.Letters.B);
                    break;
                case 1:
                    Pickups = new Pickup[28];
                    // Hoops 0 to 7 ring the point (-1.15, 0.4, 2.96). The axis hoops sit 0.3 out
                    // along X or Z, take 0 or -90 degrees and pass false as the last argument. The
                    // diagonal hoops sit about 0.22 out on both axes, take plus or minus 45
                    // degrees and pass true.
                    Pickups[0] = new PickupHoop(new Vector3(-1.37f, 0.4f, 2.75f), new Vector3(MathHelper.PiOver4, 0, 0), true);
                    Pickups[1] = new PickupHoop(new Vector3(-1.45f, 0.4f, 2.96f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[2] = new PickupHoop(new Vector3(-1.37f, 0.4f, 3.18f), new Vector3(-MathHelper.PiOver4, 0, 0), true);
                    Pickups[3] = new PickupHoop(new Vector3(-1.15f, 0.4f, 3.26f), new Vector3(-0, 0, 0), false);
                    Pickups[4] = new PickupHoop(new Vector3(-0.93f, 0.4f, 3.18f), new Vector3(MathHelper.PiOver4, 0, 0), true);
                    Pickups[5] = new PickupHoop(new Vector3(-0.85f, 0.4f, 2.96f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[6] = new PickupHoop(new Vector3(-0.93f, 0.4f, 2.75f), new Vector3(-MathHelper.PiOver4, 0, 0), true);
                    Pickups[7] = new PickupHoop(new Vector3(-1.15f, 0.4f, 2.66f), new Vector3(-0, 0, 0), false);
                    Pickups[8] = new PickupStar(new Vector3(-2.22f, 1.17f, 2.74f));
                    Pickups[9] = new PickupStar(new Vector3(-2.22f, 1.54f, 3.15f));
                    Pickups[10] = new PickupStar(new Vector3(-2.22f, 1.54f, 2.19f));
                    Pickups[11] = new PickupStar(new Vector3(-2.22f, 1.17f, 1.78f));
                    Pickups[12] = new PickupStar(new Vector3(-1.54f, 1.13f, 1.16f));
                    Pickups[13] = new PickupStar(new Vector3(-1.46f, 0.75f, 1.16f));
                    Pickups[14] = new PickupStar(new Vector3(-1.36f, 0.37f, 1.16f));
                    // Three hoops 0.4 apart in Z at one height, all turned -90 degrees.
                    Pickups[15] = new PickupHoop(new Vector3(-2.12f, 1.68f, 1.00f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[16] = new PickupHoop(new Vector3(-2.12f, 1.68f, 0.60f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[17] = new PickupHoop(new Vector3(-2.12f, 1.68f, 0.20f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[18] = new PickupTarget(new Vector3(-0.25f, 1.16f, 0), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[19] = new PickupTarget(new Vector3(-0.0f, 1.41f, 0), new Vector3(-MathHelper.PiOver2, 0, 0), true);
                    Pickups[20] = new PickupTarget(new Vector3(0.25f, 1.16f, 0), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    // A vertical column of three hoops 0.25 apart in Y, turned 90 degrees through
                    // the third rotation component instead of the first.
                    Pickups[21] = new PickupHoop(new Vector3(0.72f, 0.72f, 0.07f), new Vector3(-0, 0, MathHelper.PiOver2), false);
                    Pickups[22] = new PickupHoop(new Vector3(0.72f, 0.47f, 0.07f), new Vector3(-0, 0, MathHelper.PiOver2), false);
                    Pickups[23] = new PickupHoop(new Vector3(0.72f, 0.22f, 0.07f), new Vector3(-0, 0, MathHelper.PiOver2), false);
                    Pickups[24] = new PickupTarget(new Vector3(0.07f, 0.21f, 1.1f), new Vector3(0, 0, 0), true);
                    Pickups[25] = new PickupTarget(new Vector3(0.07f, 0.21f, 1.42f), new Vector3(0, 0, 0), true);
                    Pickups[26] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[27] = new PickupBonus(new Vector3(0.74f, 1.07f, 3.04f), PickupBonus.Letters.O);
                    break;
                case 2:
                    // Challenge 2 is the first with hover pads (slots 3, 4, 7 and 14). None of its
                    // hoops or targets pass true as the last argument. Among cases with hoops or
                    // targets, it is also the only one whose ChallengeTips value leaves out both
                    // SmallHoops and SmallTargets.
                    Pickups = new Pickup[24];
                    Pickups[0] = new PickupStar(new Vector3(0.74f, 1.07f, 3.04f));
                    Pickups[1] = new PickupStar(new Vector3(0.74f, 1.68f, 3.04f));
                    Pickups[2] = new PickupStar(new Vector3(0.74f, 1.40f, 2.54f));
                    Pickups[3] = new PickupHoverPad(new Vector3(0.08f, 0.76f, 1.26f));
                    Pickups[4] = new PickupHoverPad(new Vector3(-0.01f, 1.27f, 0.03f));
                    Pickups[5] = new PickupStar(new Vector3(-0.9f, 1f, 0));
                    Pickups[6] = new PickupStar(new Vector3(-1.32f, 1f, 0));
                    Pickups[7] = new PickupHoverPad(new Vector3(-2.13f, 1.60f, 0.58f));
                    {
                        // Six stars spaced TwoPi / 6 (60 degrees) apart round a circle of radius
                        // 0.5 about the Y axis. The centre shares X and Z with the light shade
                        // mesh and sits 0.54 below it. Slots take step multiples 3, 2, 1, 0, 5, 4,
                        // so array order steps backwards round the circle from 180 degrees.
                        Vector3 circlePos = new Vector3(-0.8f, 1.7f, 1.8f);
                        float circleRad = 0.5f;
                        Helper.Axes circleA = Helper.Axes.Y;
                        Pickups[8] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.TwoPi / 6 * 3));
                        Pickups[9] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.TwoPi / 6 * 2));
                        Pickups[10] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.TwoPi / 6 * 1));
                        Pickups[11] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.TwoPi / 6 * 0));
                        Pickups[12] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.TwoPi / 6 * 5));
                        Pickups[13] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.TwoPi / 6 * 4));
                    }
                    Pickups[14] = new PickupHoverPad(new Vector3(-2.14f, 0.49f, 1.92f));
                    // Hoops and targets alternate every 0.2 in X from -1.65 to -0.45 at one
                    // height, with the targets 0.01 further out in Z.
                    Pickups[15] = new PickupHoop(new Vector3(-1.65f, 0.775f, 3.15f), new Vector3(0, 0, 0), false);
                    Pickups[16] = new PickupTarget(new Vector3(-1.45f, 0.775f, 3.16f), new Vector3(0, 0, 0), false);
                    Pickups[17] = new PickupHoop(new Vector3(-1.25f, 0.775f, 3.15f), new Vector3(0, 0, 0), false);
                    Pickups[18] = new PickupTarget(new Vector3(-1.05f, 0.775f, 3.16f), new Vector3(0, 0, 0), false);
                    Pickups[19] = new PickupHoop(new Vector3(-0.85f, 0.775f, 3.15f), new Vector3(0, 0, 0), false);
                    Pickups[20] = new PickupTarget(new Vector3(-0.65f, 0.775f, 3.16f), new Vector3(0, 0, 0), false);
                    Pickups[21] = new PickupHoop(new Vector3(-0.45f, 0.775f, 3.15f), new Vector3(0, 0, 0), false);
                    Pickups[22] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[23] = new PickupBonus(new Vector3(0, 0.21f, 1.26f), PickupBonus.Letters.N);
                    break;
                case 3:
                    // Challenge 3 has hoop-order pickups, touch pads, hover pads and hoops but no
                    // targets, matching its task flags.
                    Pickups = new Pickup[36];
                    // Six PickupHoopOrder hoops sit 0.3 out from (0.06, 1, 1.26) along each axis.
                    // In array order they face -X, +Z, +Y, +X, -Y, -Z, and each rotation lines the
                    // hoop up with its own axis.
                    Pickups[0] = new PickupHoopOrder(new Vector3(-0.24f, 1f, 1.26f), new Vector3(0, 0, 0), false);
                    Pickups[1] = new PickupHoopOrder(new Vector3(0.06f, 1f, 1.56f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[2] = new PickupHoopOrder(new Vector3(0.06f, 1.3f, 1.26f), new Vector3(0, 0, MathHelper.PiOver2), false);
                    Pickups[3] = new PickupHoopOrder(new Vector3(0.36f, 1f, 1.26f), new Vector3(0, 0, 0), false);
                    Pickups[4] = new PickupHoopOrder(new Vector3(0.06f, 0.7f, 1.26f), new Vector3(0, 0, MathHelper.PiOver2), false);
                    Pickups[5] = new PickupHoopOrder(new Vector3(0.06f, 1f, 0.96f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    // Takes challenge 3's single touch pad position. This case and the default
                    // pass -1 here; only challenge 4 passes other values.
                    Pickups[6] = new PickupTouchPad(touchPadPos[touchPadIndex++], -1);

                    Pickups[7] = new PickupStar(new Vector3(-0.67f, 0.4f, -0.05f));
                    Pickups[8] = new PickupStar(new Vector3(-0.67f, 0.7f, -0.05f));

                    // Three hover pads, two stacked at the same X and Z and one further along Z,
                    // which make up this challenge's HoverPads task.
                    Pickups[9] = new PickupHoverPad(new Vector3(-2.13f, 0.75f, 0.58f));
                    Pickups[10] = new PickupHoverPad(new Vector3(-2.13f, 1.60f, 0.58f));
                    Pickups[11] = new PickupHoverPad(new Vector3(-2.13f, 0.73f, 2.69f));

                    Pickups[12] = new PickupHoop(new Vector3(-1.13f, 1.00f, 3.29f), new Vector3(0, 0, 0), true);
                    Pickups[13] = new PickupHoop(new Vector3(-1.45f, 1.00f, 3.29f), new Vector3(0, 0, 0), false);
                    // Rotation grows by PiOver2 / 3 at each step: 30, 60, then 90 degrees for
                    // hoops 14, 15 and 16, as the line of hoops bends down from Y 1.0 to 0.5.
                    Pickups[14] = new PickupHoop(new Vector3(-1.74f, 1.00f, 3.29f), new Vector3(0, 0, MathHelper.PiOver2 / 3), false);
                    Pickups[15] = new PickupHoop(new Vector3(-1.97f, 0.80f, 3.29f), new Vector3(0, 0, MathHelper.PiOver2 / 3 * 2), false);
                    Pickups[16] = new PickupHoop(new Vector3(-2.09f, 0.50f, 3.29f), new Vector3(0, 0, MathHelper.PiOver2), false);
                    Pickups[17] = new PickupHoop(new Vector3(-2.09f, 0.20f, 3.29f), new Vector3(0, 0, MathHelper.PiOver2), true);

                    Pickups[18] = new PickupStar(new Vector3(0.74f, 1.07f, 3.04f));
                    Pickups[19] = new PickupStar(new Vector3(0.74f, 1.40f, 2.54f));

                    {
                        // Eight stars 45 degrees apart on a circle of radius 0.4 about the Y axis.
                        Vector3 circlePos = new Vector3(-0.66f, 1f, 2.42f);
                        float circleRad = 0.4f;
                        Helper.Axes circleA = Helper.Axes.Y;
                        Pickups[20] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 0));
                        Pickups[21] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 1));
                        Pickups[22] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 2));
                        Pickups[23] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 3));
                        Pickups[24] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 4));
                        Pickups[25] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 5));
                        Pickups[26] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 6));
                        Pickups[27] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 7));
                    }
                    {
                        // A second ring with the same centre and radius about the Z axis. It uses
                        // multiples 1, 2, 3, 5, 6 and 7 of 45 degrees and leaves out 0 and 4,
                        // giving six stars in slots 28 to 33.
                        Vector3 circlePos = new Vector3(-0.66f, 1f, 2.42f);
                        float circleRad = 0.4f;
                        Helper.Axes circleA = Helper.Axes.Z;
                        Pickups[28] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 1));
                        Pickups[29] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 2));
                        Pickups[30] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 3));
                        Pickups[31] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 5));
                        Pickups[32] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 6));
                        Pickups[33] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 7));
                    }
                    // The landing pad and bonus U close the array at slots 34 and 35, which fixes
                    // the array size at 36.
                    Pickups[34] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[35] = new PickupBonus(new Vector3(-2.01f, 0.14f, 0.43f), PickupBonus.Letters.U);
                    break;
                case 4:
                    Pickups = new Pickup[32];
                    // Three moving targets stacked 0.4 apart in Y at one Z. Their start X values
                    // alternate -0.52, 0.08, -0.52, and their last vectors alternate +0.6 and -0.6
                    // in X to match.
                    Pickups[0] = new PickupTargetMoving(new Vector3(-0.52f, 0.46f, 3.34f), new Vector3(-MathHelper.PiOver2, 0, 0), false, new Vector3(0.6f, 0, 0));
                    Pickups[1] = new PickupTargetMoving(new Vector3(0.08f, 0.86f, 3.34f), new Vector3(-MathHelper.PiOver2, 0, 0), false, new Vector3(-0.6f, 0, 0));
                    Pickups[2] = new PickupTargetMoving(new Vector3(-0.52f, 1.26f, 3.34f), new Vector3(-MathHelper.PiOver2, 0, 0), false, new Vector3(0.6f, 0, 0));
                    Pickups[3] = new PickupStar(new Vector3(0.74f, 0.67f, 2.54f));
                    Pickups[4] = new PickupStar(new Vector3(0.74f, 0.67f, 3.04f));
                    Pickups[5] = new PickupStar(new Vector3(0.74f, 1.07f, 3.04f));
                    Pickups[6] = new PickupStar(new Vector3(0.74f, 1.40f, 2.54f));
                    Pickups[7] = new PickupStar(new Vector3(0.74f, 1.68f, 3.04f));
                    Pickups[8] = new PickupHoop(new Vector3(-0.9f, 0.8f, 2.25f), new Vector3(0, 0, 0), false);
                    Pickups[9] = new PickupHoop(new Vector3(-1.5f, 0.8f, 2.25f), new Vector3(0, 0, 0), false);
                    Pickups[10] = new PickupHoop(new Vector3(-1.2f, 0.8f, 1.95f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[11] = new PickupHoop(new Vector3(-1.2f, 0.8f, 2.55f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[12] = new PickupHoop(new Vector3(-1.2f, 1.1f, 2.25f), new Vector3(0, 0, MathHelper.PiOver2), true);
                    Pickups[13] = new PickupHoop(new Vector3(-1.2f, 0.5f, 2.25f), new Vector3(0, 0, MathHelper.PiOver2), true);
                    // First of challenge 4's two touch pads. The value 26 equals the RoomObjects
                    // slot CreateRoomObjects gives this touch pad's mesh (25 + 1 + 0).
                    Pickups[14] = new PickupTouchPad(touchPadPos[touchPadIndex++], 26);

                    Pickups[15] = new PickupTarget(new Vector3(-2.3f, 1.54f, 3.08f), new Vector3(0, 0, 0), false);
                    Pickups[16] = new PickupTarget(new Vector3(-2.3f, 1.18f, 1.85f), new Vector3(0, 0, 0), true);

                    Pickups[17] = new PickupTarget(new Vector3(-2.12f, 1.65f, 0.59f), new Vector3(0, 0, 0), false);
                    // Moving targets 18 and 19 start 0.23 either side of fixed target 17 (Z 0.82
                    // and 0.36 around 0.59), with vectors of opposite sign along Z.
                    Pickups[18] = new PickupTargetMoving(new Vector3(-2.12f, 1.65f, 0.82f), new Vector3(0, 0, 0), true, new Vector3(0, 0, 0.3f));
                    Pickups[19] = new PickupTargetMoving(new Vector3(-2.12f, 1.65f, 0.36f), new Vector3(0, 0, 0), true, new Vector3(0, 0, -0.3f));

                    Pickups[20] = new PickupStar(new Vector3(-2.11f, 0.76f, 0.11f));
                    Pickups[21] = new PickupStar(new Vector3(-2.11f, 0.76f, 0.59f));
                    Pickups[22] = new PickupStar(new Vector3(-2.05f, 0.15f, 0.43f));
                    Pickups[23] = new PickupStar(new Vector3(-1.11f, 1.08f, -0.02f));
                    Pickups[24] = new PickupStar(new Vector3(-0.9f, 1.46f, -0.02f));
                    Pickups[25] = new PickupStar(new Vector3(-0.25f, 1.17f, 0.05f));
                    Pickups[26] = new PickupStar(new Vector3(0, 1.17f, 0.05f));
                    Pickups[27] = new PickupStar(new Vector3(0.25f, 1.17f, 0.05f));
                    // Second touch pad; 27 is the slot of its mesh, 25 + 1 + 1.
                    Pickups[28] = new PickupTouchPad(touchPadPos[touchPadIndex++], 27);

                    Pickups[29] = new PickupStar(new Vector3(0, 0.21f, 1.26f));
                    Pickups[30] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[31] = new PickupBonus(new Vector3(-0.67f, 0.4f, -0.05f), PickupBonus.Letters.S);
                    break;
                default:
                    // Default case, reached for index 5 and any other value not listed. It reads
                    // three entries from touchPadPos, which GetTouchPadPos supplies for index 5,
                    // and it has no bonus letter.
                    Pickups = new Pickup[34];
                    // Five hoop-order hoops in a line along Z. Their array order does not follow Z
                    // (1.59, 2.39, 1.79, 1.99, 2.19). Sorted by Z, their rotations alternate
                    // between -90 and 0 degrees.
                    Pickups[0] = new PickupHoopOrder(new Vector3(-0.87f, 0.77f, 1.59f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[1] = new PickupHoopOrder(new Vector3(-0.87f, 0.77f, 2.39f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[2] = new PickupHoopOrder(new Vector3(-0.87f, 0.77f, 1.79f), new Vector3(0, 0, 0), true);
                    Pickups[3] = new PickupHoopOrder(new Vector3(-0.87f, 0.77f, 1.99f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[4] = new PickupHoopOrder(new Vector3(-0.87f, 0.77f, 2.19f), new Vector3(0, 0, 0), true);

                    Pickups[5] = new PickupStar(new Vector3(0.74f, 1.68f, 3.04f));
                    Pickups[6] = new PickupStar(new Vector3(0.74f, 1.07f, 3.04f));

                    // These two touch pads consume touchPadPos[0] and touchPadPos[1] in turn.
                    Pickups[7] = new PickupTouchPad(touchPadPos[touchPadIndex++], -1);
                    Pickups[8] = new PickupTouchPad(touchPadPos[touchPadIndex++], -1);

                    {
                        Vector3 circlePos = new Vector3(-2.16f, 0.3f, 2.7f);
                        float circleRad = 0.5f;
                        Helper.Axes circleA = Helper.Axes.X;
                        // Five stars 45 degrees apart on a circle of radius 0.5 about the X axis.
                        // Multiples 6 to 10 of PiOver4 run from 270 through 360 (the same as 0) to
                        // 450 (the same as 90) degrees, which makes a half circle.
                        Pickups[9] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 6));
                        Pickups[10] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 7));
                        Pickups[11] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 8));
                        Pickups[12] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 9));
                        Pickups[13] = new PickupStar(GetPickupCircle(circleA, circlePos, circleRad, MathHelper.PiOver4 * 10));
                    }

                    // Four moving targets at the corners of a rectangle (Y 1.08 or 1.58, Z about
                    // 3.17 or 1.76). Each has a 0.5 vector along one edge: -Z, -Y, +Z, +Y in turn.
                    Pickups[14] = new PickupTargetMoving(new Vector3(-2.32f, 1.08f, 3.17f), new Vector3(0, 0, 0), true, new Vector3(0, 0, -0.5f));
                    Pickups[15] = new PickupTargetMoving(new Vector3(-2.32f, 1.58f, 3.17f), new Vector3(0, 0, 0), true, new Vector3(0, -0.5f, 0));
                    Pickups[16] = new PickupTargetMoving(new Vector3(-2.32f, 1.58f, 1.76f), new Vector3(0, 0, 0), true, new Vector3(0, 0, 0.5f));
                    Pickups[17] = new PickupTargetMoving(new Vector3(-2.32f, 1.08f, 1.77f), new Vector3(0, 0, 0), true, new Vector3(0, 0.5f, 0));

                    Pickups[18] = new PickupStar(new Vector3(-2.05f, 1.58f, 1.11f));
                    Pickups[19] = new PickupStar(new Vector3(-2.05f, 1.58f, 0.63f));
                    Pickups[20] = new PickupStar(new Vector3(-2.05f, 1.58f, 0.15f));
                    Pickups[21] = new PickupHoop(new Vector3(-2.05f, 0.82f, 0.15f), new Vector3(0, 0, 0), false);
                    Pickups[22] = new PickupHoop(new Vector3(-2.05f, 0.82f, 0.63f), new Vector3(0, 0, 0), false);
                    Pickups[23] = new PickupStar(new Vector3(-2.05f, 0.15f, 0.15f));
                    Pickups[24] = new PickupStar(new Vector3(-2.05f, 0.15f, 0.63f));
                    // Third and last touch pad here, consuming touchPadPos[2].
                    Pickups[25] = new PickupTouchPad(touchPadPos[touchPadIndex++], -1);

                    Pickups[26] = new PickupTarget(new Vector3(-1.58f, 0.1f, 1.15f), new Vector3(0, 0, 0), true);
                    Pickups[27] = new PickupTarget(new Vector3(-1.68f, 0.57f, 1.15f), new Vector3(0, 0, 0), true);
                    Pickups[28] = new PickupTarget(new Vector3(-1.78f, 1.03f, 1.15f), new Vector3(0, 0, 0), true);

                    Pickups[29] = new PickupHoop(new Vector3(-0.91f, 1.52f, 0.06f), new Vector3(-MathHelper.PiOver2, 0, 0), false);

                    // Three hover pads, two stacked at one X and Z, form this challenge's
                    // HoverPads task.
                    Pickups[30] = new PickupHoverPad(new Vector3(0.72f, 0.68f, 0.08f));
                    Pickups[31] = new PickupHoverPad(new Vector3(0.72f, 0.37f, 0.08f));
                    Pickups[32] = new PickupHoverPad(new Vector3(0.08f, 0.16f, 1.26f));
                    // The landing pad fills the final slot, 33 of 34.
                    Pickups[33] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    break;
            }
        }

        /// <summary>
        /// Returns a suitable Tasks value.
        /// </summary>
        public static Challenge.TaskMasks ChallengeTasks(int challengeIndex)
        {
            // The flags mirror the pickup kinds CreatePickups builds for the same index. For
            // example, only 3, 4 and default, the cases with touch pads, include TouchPads, and
            // only 2, 3 and default, the cases with hover pads, include HoverPads.
            switch (challengeIndex)
            {
                case 0: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Targets | Challenge.TaskMasks.BonusB;
                case 1: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.BonusO;
                case 2: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.HoverPads | Challenge.TaskMasks.BonusN;
                case 3: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.TouchPads | Challenge.TaskMasks.HoverPads | Challenge.TaskMasks.BonusU;
                case 4: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.TouchPads | Challenge.TaskMasks.BonusS;
                // No bonus flag, because the default pickup set has no PickupBonus.
                default: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.TouchPads | Challenge.TaskMasks.HoverPads;
            }
        }

        /// <summary>
        /// Returns a suitable Tips value.
        /// </summary>
        public static Challenge.TipMasks ChallengeTips(int challengeIndex)
        {
            // Every index includes Stars and LandingPads, and the other bits follow the pickups
            // present. OrderHoops appears for 3 and default, which build PickupHoopOrder.
            // MovingTargets appears for 4 and default, which build PickupTargetMoving. Bonus
            // appears for 0 to 4 only.
            switch (challengeIndex)
            {
                case 0: return Challenge.TipMasks.Stars | Challenge.TipMasks.Targets | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.SmallTargets;
                case 1: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.SmallHoops | Challenge.TipMasks.SmallTargets;
                case 2: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.HoverPads | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus;
                case 3: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.TouchPads | Challenge.TipMasks.HoverPads | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.OrderHoops | Challenge.TipMasks.SmallHoops;
                case 4: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.TouchPads | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.SmallHoops | Challenge.TipMasks.SmallTargets | Challenge.TipMasks.MovingTargets;
                default: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.TouchPads | Challenge.TipMasks.HoverPads | Challenge.TipMasks.LandingPads | Challenge.TipMasks.OrderHoops | Challenge.TipMasks.SmallHoops | Challenge.TipMasks.SmallTargets | Challenge.TipMasks.MovingTargets;
            }
        }

        /// <summary>
        /// Writes the fixed furniture into RoomObjects slots 0 to 24, the count held in
        /// NumBaseRoomObjects, so the array must already hold at least 25 slots. Slot 0 is the sky
        /// and carries the Sky flag. Slots 1 to 4 sit at the origin with no rotation, unlike the
        /// placed items after them.
        /// </summary>
        public void CreateBaseRoomObjects()
        {
            RoomObjects[0] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room4Sky, FlagMasks.Sky);
            RoomObjects[1] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room4Floor);
            RoomObjects[2] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room4Room);
            RoomObjects[3] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room4Skirt);
            RoomObjects[4] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room4SkirtFront);

            // The two pictures share one mesh, 0.6 apart in X. Both are turned 0.069813 radians,
            // about 4 degrees, through the second rotation component.
            RoomObjects[5] = new RoomObject(new Vector3(0.35f, 1.57f, -0.25158f), new Vector3(-0, 0.069813f, 0), ResourceMeshes.Assets.Room4Picture2);
            RoomObjects[6] = new RoomObject(new Vector3(-0.25f, 1.57f, -0.25158f), new Vector3(-0, 0.069813f, 0), ResourceMeshes.Assets.Room4Picture2);

            RoomObjects[7] = new RoomObject(new Vector3(-1.1f, 1.3f, -0.13f), Vector3.Zero, ResourceMeshes.Assets.Room4BookShelf1);
            // The bin's X and Z, rounded to (-0.67, -0.05), come back as star and bonus positions
            // above it in CreatePickups.
            RoomObjects[8] = new RoomObject(new Vector3(-0.671494f, 0.005f, -0.05f), Vector3.Zero, ResourceMeshes.Assets.Room4Bin);
            RoomObjects[9] = new RoomObject(new Vector3(-1.3f, 1.305f, -0.02f), Vector3.Zero, ResourceMeshes.Assets.Room4Book1);

            RoomObjects[10] = new RoomObject(new Vector3(0.07f, 0, 1.78f), Vector3.Zero, ResourceMeshes.Assets.Room4ChildChair);
            // This second chair is rotated 1.937315 radians, about 111 degrees, while the first
            // has no rotation.
            RoomObjects[11] = new RoomObject(new Vector3(0.6f, 0f, 1.16f), new Vector3(1.937315f, 0, 0), ResourceMeshes.Assets.Room4ChildChair);
            RoomObjects[12] = new RoomObject(new Vector3(0.08f, 0, 1.2f), Vector3.Zero, ResourceMeshes.Assets.Room4ChildTable);

            RoomObjects[13] = new RoomObject(new Vector3(1.02f, 1.6f, 0.25f), new Vector3(-MathHelper.PiOver2, 0, 0), ResourceMeshes.Assets.RoomClock);

            RoomObjects[14] = new RoomObject(new Vector3(-1.05f, 0, 2), new Vector3(-MathHelper.PiOver2, 0, 0), ResourceMeshes.Assets.Room4Rug);

            RoomObjects[15] = new RoomObject(new Vector3(0, 0, 0), new Vector3(0, 0, 0), ResourceMeshes.Assets.Room4Drawers1);
            RoomObjects[16] = new RoomObject(new Vector3(-2.12f, 0, 0.6f), new Vector3(MathHelper.PiOver2, 0, 0), ResourceMeshes.Assets.Room4BunkBed);

            RoomObjects[17] = new RoomObject(new Vector3(-2.33f, 1, 2.45f), new Vector3(MathHelper.PiOver2, 0, 0), ResourceMeshes.Assets.Room4BookShelf2);

            RoomObjects[18] = new RoomObject(new Vector3(-0.8f, 2.24f, 1.8f), Vector3.Zero, ResourceMeshes.Assets.Room4LightShade);

            RoomObjects[19] = new RoomObject(new Vector3(-1.35f, 1.26f, 3.64f), new Vector3(-MathHelper.Pi, 0, 0), ResourceMeshes.Assets.Room4NoticeBoard);

            RoomObjects[20] = new RoomObject(new Vector3(1.025f, 1.5f, 1.4f), new Vector3(-MathHelper.PiOver2, 0, 0), ResourceMeshes.Assets.Room4WindowBlind);

            RoomObjects[21] = new RoomObject(new Vector3(-2.27f, 0, 2.7f), new Vector3(MathHelper.PiOver2, 0, 0), ResourceMeshes.Assets.Room4Cabinet1);
            RoomObjects[22] = new RoomObject(new Vector3(0.83f, 0, 2.909999f), new Vector3(-MathHelper.PiOver2, 0, 0), ResourceMeshes.Assets.Room4Cabinet2);

            // The door and its surround share position and rotation, so the two meshes line up.
            RoomObjects[23] = new RoomObject(new Vector3(0.1f, 0, 3.645f), new Vector3(-MathHelper.Pi, 0, 0), ResourceMeshes.Assets.RoomDoor1);
            RoomObjects[24] = new RoomObject(new Vector3(0.1f, 0, 3.645f), new Vector3(-MathHelper.Pi, 0, 0), ResourceMeshes.Assets.RoomDoor1Surround);
        }

        #endregion
    }
}
