/*
 * Sets up one room-based level with six challenges: cases 0 to 4, plus a default case that
 * GetTouchPadPos names as 5. For each challenge it gives the player's start point, fills the room
 * with furniture meshes, and places stars, hoops, targets, hover pads, touch pads, a landing pad
 * and usually a bonus letter. CreateRoomObjects and CreatePickups both read the current challenge
 * from Program.Game.GameDetails. Both also ask GetTouchPadPos and GetLandingPadPos for positions,
 * so a pad's mesh and its pickup line up. RoomObjects holds the NumBaseRoomObjects fixed meshes
 * from CreateBaseRoomObjects, then one landing pad slot, then the touch pads. The static
 * ChallengeTasks and ChallengeTips return flag sets that mirror, case by case, the pickup kinds
 * CreatePickups places.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Mat3 = Microsoft.Xna.Framework.Matrix;

namespace SelteRa
{
    /// <summary>
    /// Overrides Level's hooks for shadow position, start point, room meshes and pickups. The
    /// challenge index comes in as a parameter for GetPlayerStart, ChallengeTasks and
    /// ChallengeTips. CreateRoomObjects and CreatePickups read it from Program.Game.GameDetails
    /// instead.
    /// </summary>
    public class Level5 : Level
    {
        /// <summary>
        /// There are five numbered values plus ChallengeTimeBonus. Being const, they are implicitly
        /// static and are copied into any caller at compile time, so callers read them as
        /// Level5.ChallengeTime1 without an instance.
        /// </summary>
        public const float ChallengeTime1 = 135.0f;
     
        public const float ChallengeTime2 = 90.0f;

        public const float ChallengeTime3 = 145.0f;

        public const float ChallengeTime4 = 150.0f;

        public const float ChallengeTime5 = 202.0f;

        public const float ChallengeTimeBonus = 200.0f;

        /// <summary>
        /// CreateBaseRoomObjects writes exactly this many meshes, at indices 0 to 47.
        /// CreateRoomObjects sizes RoomObjects from this value and puts the landing pad at this
        /// index. Adding a base mesh means raising it, which also shifts every touch pad slot up by
        /// one.
        /// </summary>
        const int NumBaseRoomObjects = 48;

        /// <summary>
        /// Returns the same point for every challenge: 8 units straight above the room origin.
        /// </summary>
        public override Vector3 GetShadowPos()
        {
            return new Vector3(0.0f, 8.0f, 0.0f);
        }

        /// <summary>
        /// Every branch assigns all three out values, as C# requires before the method returns.
        /// Challenges 0 and 1 start on the ground with inAir false. Challenges 2 to 4 and the
        /// default start above the floor with inAir true.
        /// </summary>
        public override void GetPlayerStart(int challengeIndex, out Vector3 pos, out float angle, out bool inAir)
        {
            switch (challengeIndex)
            {
                case 0:
                    pos = new Vector3(0.0f, 0.0f, -0.95f);
                    angle = MathHelper.PiOver2;
                    inAir = false;
                    break;

                // Same position as challenge 0, but the angle is negated: −PiOver2 instead of
                // PiOver2.
                case 1:
                    pos = new Vector3(0.0f, 0.0f, -0.95f);
                    angle = -MathHelper.PiOver2;
                    inAir = false;
                    break;

                case 2:
                    pos = new Vector3(0.425f, 0.6f, 0.25f);
                    angle = -MathHelper.PiOver4;
                    inAir = true;
                    break;

                case 3:
                    pos = new Vector3(-0.15f, 0.5f, -0.65f);
                    angle = 0.0f;
                    inAir = true;
                    break;

                case 4:
                    pos = new Vector3(-0.575f, 0.5f, 0.0f);
                    angle = -MathHelper.PiOver2;
                    inAir = true;
                    break;

                // Catches index 5 and every other value not listed, including negatives, so no
                // index leaves the out values unset.
                default:
                    pos = new Vector3(-1.4f, 0.6f, 0.925f);
                    angle = 1.047197f;
                    inAir = true;
                    break;
            }
        }        

        /// <summary>
        /// Gives one landing pad position per challenge, used by two callers. CreatePickups puts
        /// the PickupLandingPad exactly here, and CreateRoomObjects puts the pad mesh 0.005 higher.
        /// Every index other than 0 to 4 gets the default position.
        /// </summary>
        Vector3 GetLandingPadPos(int challengeIndex)
        {
            switch (challengeIndex)
            {
                case 0:
                    return new Vector3(0.0f, 0.0f, -3.05f);

                case 1:
                    return new Vector3(1.625f, 0.785f, -2.825f);

                case 2:
                    return new Vector3(-1.725f, 0.495f, -0.799999f);

                case 3:
                    return new Vector3(0.0f, 0.0f, -2.374999f);

                case 4:
                    return new Vector3(-1.375f, 0.036f, 0.950001f);

                default:
                    return new Vector3(-1.6f, 0.0f, -2.574999f);
            }
        }

        /// <summary>
        /// Builds a new array on every call, always in the same order. So CreateRoomObjects and
        /// CreatePickups, which each call it, see pad i at identical coordinates. Only indices 0,
        /// 2, 3, 4 and 5 have pads (4, 3, 2, 3 and 3 of them). Index 1 and any other value return
        /// null, and callers must check for that before reading Length or indexing.
        /// </summary>
        Vector3[] GetTouchPadPos(int challengeIndex)
        {
            // Stays null when no case matches, which is how "no touch pads" is reported to both
            // callers.
            Vector3[] padPositions = null;

            switch (challengeIndex)
            {
                case 0:
                    padPositions = new Vector3[4];

                    padPositions[0] = new Vector3(1.325f, 0.4075f, -1.325f);
                    padPositions[1] = new Vector3(-1.6f, 0.5375f, 0.0f);
                    padPositions[2] = new Vector3(-1.725f, 0.4975f, -0.825f);
                    padPositions[3] = new Vector3(1.575f, 0.7875f, -2.825f);
                    break;

                case 2:
                    padPositions = new Vector3[3];

                    padPositions[0] = new Vector3(-1.405f, 0.3255f, 1.775f);
                    padPositions[1] = new Vector3(1.425f, 0.0020f, -2.9f);
                    padPositions[2] = new Vector3(-1.65f, 0.0020f, -2.575f); 
                    break;

                case 3:
                    padPositions = new Vector3[2];

                    padPositions[0] = new Vector3(0.95f, 1.175f, -2.5f);
                    padPositions[1] = new Vector3(-0.95f, 1.175f, -2.5f);
                    break;

                case 4:
                    padPositions = new Vector3[3];

                    padPositions[0] = new Vector3(1.675f, 0.6625f, 0.2f);
                    padPositions[1] = new Vector3(-1.725f, 0.675f, -0.625f);
                    padPositions[2] = new Vector3(-1.725f, 0.675f, -1.025f);
                    break;

                // Unlike the other switches in this class, this one has no default branch and
                // names 5 explicitly. An index above 5 therefore gets null here, while
                // GetLandingPadPos, GetPlayerStart and CreatePickups send it to their default
                // branch.
                case 5:
                    padPositions = new Vector3[3];

                    padPositions[0] = new Vector3(0.4f, 0.575f, 1.300001f);
                    padPositions[1] = new Vector3(1.425f, 0.8f, -1.475f);
                    padPositions[2] = new Vector3(1.0f, 0.875f, -3.424999f);
                    break;
            }

            return padPositions;
        }

        /// <summary>
        /// Sizes RoomObjects as the 48 base meshes, one landing pad slot and one slot per touch
        /// pad. It fills the base meshes always, and the pad meshes only for Normal games.
        /// </summary>
        public override void CreateRoomObjects()
        {
            // Read from shared game state rather than passed in, so the current challenge must
            // already be set before this runs.
            int challengeIndex = Program.Game.GameDetails.ChallengeIndex;

            // Set up level room meshes
            Vector3[] padPositions = GetTouchPadPos(challengeIndex);

            // The +1 reserves the landing pad slot. Example: challenge 0 has 4 touch pads, giving
            // 48 + 1 + 4 = 53 slots; challenge 1 has none and gets 49.
            int numRoomObjects = NumBaseRoomObjects + 1;

            // A null list, as for challenge 1, adds no touch pad slots.
            if (padPositions != null)
                numRoomObjects += padPositions.Length;

            RoomObjects = new RoomObject[numRoomObjects];
            
            // Every slot starts null. Slots from 48 on stay null unless the Normal branch below
            // fills them, so code walking RoomObjects has to allow null entries.
            for (int i = 0; i < numRoomObjects; i++)
                RoomObjects[i] = null;

            // Must come after the allocation above, because it writes indices 0 to 47 directly
            // into RoomObjects.
            CreateBaseRoomObjects();

            // For any other game type no landing pad or touch pad meshes are made, although
            // CreatePickups still creates their pickups.
            if(Program.Game.GameDetails.GameType == GameDetails.GameTypes.Normal)
            {
                // Slot NumBaseRoomObjects (48) holds the landing pad. It is lifted 0.005 in Y
                // above the pickup position, the same height as most floor furniture in
                // CreateBaseRoomObjects.
                RoomObjects[NumBaseRoomObjects] = new RoomObject(GetLandingPadPos(challengeIndex) + new Vector3(0.0f, 0.005f, 0.0f),
                    Vector3.Zero, ResourceMeshes.Assets.LandingPad);

                if (padPositions != null)
                {
                    // Touch pads fill the last slots in list order, and each is created with
                    // FlagMasks.Hide. With 4 pads and 53 slots, pad i goes to 53 − 4 + i, giving
                    // indices 49 to 52.
                    for (int i = 0; i < padPositions.Length; i++)
                        RoomObjects[numRoomObjects - padPositions.Length + i] = new RoomObject(padPositions[i], Vector3.Zero, ResourceMeshes.Assets.TouchPad, FlagMasks.Hide);
                }
            }
        }

        /// <summary>
        /// Allocates Pickups with exactly as many slots as the chosen case fills, from 0 up to
        /// length − 1, and places each pickup at an explicit position. Touch pad pickups take
        /// positions from GetTouchPadPos in order through touchPadIndex, so each case uses exactly
        /// as many pads as that list holds. Cases 0 to 4 end with the landing pad pickup followed
        /// by a bonus letter; the default ends with the landing pad alone.
        /// </summary>
        public override void CreatePickups()
        {
            int challengeIndex = Program.Game.GameDetails.ChallengeIndex;
            // Fetched again here rather than passed from CreateRoomObjects. The positions still
            // agree because GetTouchPadPos rebuilds the same list on each call.
            Vector3[] padPositions = GetTouchPadPos(challengeIndex);
            // Advanced after each PickupTouchPad so the next one takes the next position. By the
            // end of a case it equals padPositions.Length, for example 4 in challenge 0.
            int touchPadIndex = 0;

            switch (challengeIndex)
            {
                case 0:
                    // 31 slots for indices 0 to 30, all filled below; a slot left unfilled would
                    // stay null.
                    Pickups = new Pickup[31];

                    // The five ordered targets in a row at z −1.925 are listed in array order x =
                    // 0.4, 0, 0.8, −0.4, −0.8 rather than left to right. A second ordered group of
                    // four follows at z 0.
                    Pickups[0] = new PickupTargetOrder(new Vector3(0.4f, 1.2f, -1.925f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[1] = new PickupTargetOrder(new Vector3(0.0f, 1.2f, -1.925f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[2] = new PickupTargetOrder(new Vector3(0.8f, 1.2f, -1.925f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[3] = new PickupTargetOrder(new Vector3(-0.4f, 1.2f, -1.925f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[4] = new PickupTargetOrder(new Vector3(-0.8f, 1.2f, -1.925f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);

                    Pickups[5] = new PickupStar(new Vector3(-0.4f, 1.5f, -2.15f));
                    Pickups[6] = new PickupStar(new Vector3(0.4f, 1.5f, -2.15f));

                    Pickups[7] = new PickupTargetOrder(new Vector3(-0.4f, 1.2f, -0.0f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[8] = new PickupTargetOrder(new Vector3(0.4f, 1.2f, -0.0f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[9] = new PickupTargetOrder(new Vector3(0.0f, 1.2f, -0.0f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[10] = new PickupTargetOrder(new Vector3(0.0f, 1.55f, -0.0f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    
                    // Touch pads are consumed in GetTouchPadPos order. This is pad 0, and it
                    // passes −1 as its second argument.
                    Pickups[11] = new PickupTouchPad(padPositions[touchPadIndex++], -1);
                    
                    Pickups[12] = new PickupTarget(new Vector3(1.675f, 0.875f, 0.225f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false);
                    Pickups[13] = new PickupTarget(new Vector3(1.675f, 0.95f, 1.625f),
                        new Vector3(-MathHelper.PiOver4, -0.0f, 0.0f), false);
                    Pickups[14] = new PickupTarget(new Vector3(1.05f, 0.625f, 1.9f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);

                    Pickups[15] = new PickupStar(new Vector3(0.4f, 0.2f, 1.625f));
                    Pickups[16] = new PickupStar(new Vector3(-0.8f, 0.975f, 1.85f));
                    Pickups[17] = new PickupStar(new Vector3(-0.325f, 1.4f, 1.85f));

                    // Each non-negative second argument matches the RoomObjects slot where
                    // CreateRoomObjects puts the same pad's mesh. Here pad 1 lands in slot 53 − 4
                    // + 1 = 50. These are literals, so changing NumBaseRoomObjects or the pad
                    // order moves the mesh slots but not these numbers.
                    Pickups[18] = new PickupTouchPad(padPositions[touchPadIndex++], 50);

                    Pickups[19] = new PickupTouchPad(padPositions[touchPadIndex++], -1);

                    // Three stars in a vertical column 0.3 apart at x −1.15, z −2.5, listed from
                    // the top down.
                    Pickups[20] = new PickupStar(new Vector3(-1.15f, 0.925f, -2.5f));
                    Pickups[21] = new PickupStar(new Vector3(-1.15f, 0.625f, -2.5f));
                    Pickups[22] = new PickupStar(new Vector3(-1.15f, 0.325f, -2.5f));

                    Pickups[23] = new PickupTarget(new Vector3(-1.6f, 0.9f, -1.725f),
                        new Vector3(-MathHelper.PiOver4, -0.0f, 0.0f), false);
                    Pickups[24] = new PickupTarget(new Vector3(1.55f, 0.35f, -2.875f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false);

                    Pickups[25] = new PickupTouchPad(padPositions[touchPadIndex++], -1);

                    // Uses the last of the four pad positions, so touchPadIndex ends at 4.
                    Pickups[26] = new PickupStar(new Vector3(0.35f, 0.675f, -3.525f));
                    Pickups[27] = new PickupStar(new Vector3(0.0f, 0.675f, -3.525f));
                    Pickups[28] = new PickupStar(new Vector3(-0.35f, 0.675f, -3.525f));

                    // Sits at the unraised GetLandingPadPos position; in Normal games its mesh is
                    // in RoomObjects[48], 0.005 higher.
                    Pickups[29] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    // Challenges 0 to 4 each end with one bonus letter: B, O, N, U and S in turn.
                    // This matches the BonusB to BonusS flags in ChallengeTasks.
                    Pickups[30] = new PickupBonus(new Vector3(-1.85f, 0.375f, 1.7f), PickupBonus.Letters.B);
                    break;

                // This challenge has no touch pads, so padPositions is null and this case never
                // indexes it.
                case 1:
                    Pickups = new Pickup[25];

                    // The first pair mirrors each other: a start at x = −0.25 with fourth vector
                    // +0.5 in x, and a start at x = 0.25 with −0.5.
                    Pickups[0] = new PickupTargetMoving(new Vector3(-0.25f, 0.4f, 0.025f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false, new Vector3(0.5f, 0.0f, 0.0f));
                    Pickups[1] = new PickupTargetMoving(new Vector3(0.25f, 0.9f, 0.025f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false, new Vector3(-0.5f, 0.0f, 0.0f));
                    Pickups[2] = new PickupTargetMoving(new Vector3(-1.075f, 0.9f, -0.2f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false, new Vector3(0.0f, -0.5f, 0.0f));
                    Pickups[3] = new PickupTargetMoving(new Vector3(-1.075f, 0.4f, -0.8f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false, new Vector3(0.0f, 0.5f, 0.0f));
                    Pickups[4] = new PickupTargetMoving(new Vector3(0.95f, 0.4f, 0.05f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false, new Vector3(0.0f, 0.35f, -0.35f));
                    Pickups[5] = new PickupTargetMoving(new Vector3(0.95f, 0.4f, -0.95f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false, new Vector3(0.0f, 0.35f, 0.35f));

                    Pickups[6] = new PickupStar(new Vector3(1.35f, 0.525f, -1.35f));
                    Pickups[7] = new PickupStar(new Vector3(1.575f, 0.9f, -1.65f));

                    Pickups[8] = new PickupStar(new Vector3(-0.575f, 1.425f, 0.25f));
                    Pickups[9] = new PickupStar(new Vector3(0.575f, 1.425f, 0.25f));

                    // Stars and hoops alternate across x from 0.6 to −0.6 at height 0.725. The
                    // four stars sit at z 0.85, with the three hoops between them at z 0.65 or
                    // 1.075.
                    Pickups[10] = new PickupStar(new Vector3(0.6f, 0.725f, 0.85f));
                    Pickups[11] = new PickupHoop(new Vector3(0.4f, 0.725f, 0.65f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false);
                    Pickups[12] = new PickupStar(new Vector3(0.2f, 0.725f, 0.85f));
                    Pickups[13] = new PickupHoop(new Vector3(0.0f, 0.725f, 1.075f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false);
                    Pickups[14] = new PickupStar(new Vector3(-0.2f, 0.725f, 0.85f));
                    Pickups[15] = new PickupHoop(new Vector3(-0.4f, 0.725f, 0.65f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false);
                    Pickups[16] = new PickupStar(new Vector3(-0.6f, 0.725f, 0.85f));

                    Pickups[17] = new PickupStar(new Vector3(-1.375f, 0.35f, 0.975f));
                    Pickups[18] = new PickupStar(new Vector3(-1.725f, 0.625f, -0.825f));
                    Pickups[19] = new PickupStar(new Vector3(-1.575f, 0.85f, -1.7f));

                    // Three ordered hoops share height and depth. Array order is the centre, then
                    // x = −0.6, then x = 0.6.
                    Pickups[20] = new PickupHoopOrder(new Vector3(0.0f, 1.475f, -2.15f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[21] = new PickupHoopOrder(new Vector3(-0.6f, 1.475f, -2.15f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[22] = new PickupHoopOrder(new Vector3(0.6f, 1.475f, -2.15f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);

                    Pickups[23] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[24] = new PickupBonus(new Vector3(-1.35f, 0.775f, -3.425f), PickupBonus.Letters.O);
                    break;

                case 2:
                    // 36 slots for indices 0 to 35. The three touch pads sit at Pickups 3, 21 and
                    // 33, and all pass −1.
                    Pickups = new Pickup[36];

                    Pickups[0] = new PickupStar(new Vector3(1.7f, 0.925f, 1.649999f));

                    Pickups[1] = new PickupTarget(new Vector3(1.050001f, 1.2f, 1.9f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[2] = new PickupTarget(new Vector3(-0.775f, 1.0f, 1.9f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);

                    Pickups[3] = new PickupTouchPad(padPositions[touchPadIndex++], -1);
                    
                    // Four targets form a diamond on the x = −1.85 side around y 0.6, z 0.925. The
                    // left and right ones pass true as the third argument; the top and bottom ones
                    // pass false.
                    Pickups[4] = new PickupTarget(new Vector3(-1.85f, 0.3f, 0.925f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false);
                    Pickups[5] = new PickupTarget(new Vector3(-1.85f, 0.6f, 1.225f),
                        new Vector3(-0.0f, -0.0f, 0.0f), true);
                    Pickups[6] = new PickupTarget(new Vector3(-1.85f, 0.6f, 0.625f),
                        new Vector3(-0.0f, -0.0f, 0.0f), true);
                    Pickups[7] = new PickupTarget(new Vector3(-1.85f, 0.9f, 0.925f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false);
                    
                    Pickups[8] = new PickupStar(new Vector3(-1.6f, 0.45f, -0.0f));

                    // These three locals are declared in this case, but a switch shares one scope,
                    // so cases 4 and default assign and reuse them. Removing the declarations here
                    // would leave those cases without them.
                    Vector3 circleCentre = new Vector3(0.0f, 0.6f, -1.0f);
                    float circleRadius = 0.5f;
                    Helper.Axes circleAxis = Helper.Axes.Y;

                    // Eight hoops get positions from GetPickupCircle with axis Y, centre (0, 0.6,
                    // −1) and radius 0.5, at angles k × PiOver4 for k = 0 to 7. The first rotation
                    // component is PiOver2 minus the angle. Example: 1.5 × PiOver2 = 2.356 gives
                    // 1.571 − 2.356 = −0.785.
                    Pickups[9] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 0.0f * MathHelper.PiOver2), new Vector3(1.5707964f, -0.0f, 0.0f), false);
                    Pickups[10] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 0.5f * MathHelper.PiOver2), new Vector3(0.7853982f, -0.0f, 0.0f), false);
                    Pickups[11] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 1.0f * MathHelper.PiOver2), new Vector3(-0.0f, -0.0f, 0.0f), false);
                    Pickups[12] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 1.5f * MathHelper.PiOver2), new Vector3(-0.7853982f, -0.0f, 0.0f), false);
                    Pickups[13] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 2.0f * MathHelper.PiOver2), new Vector3(-1.5707964f, -0.0f, 0.0f), false);
                    Pickups[14] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 2.5f * MathHelper.PiOver2), new Vector3(-2.3561945f, -0.0f, 0.0f), false);
                    Pickups[15] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 3.0f * MathHelper.PiOver2), new Vector3(-3.1415927f, -0.0f, 0.0f), false);
                    Pickups[16] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 3.5f * MathHelper.PiOver2), new Vector3(-3.9269907f, -0.0f, 0.0f), false);

                    Pickups[17] = new PickupTargetMoving(new Vector3(-0.4f, 0.825f, -2.3f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false, new Vector3(-0.6f, 0.6f, 0.0f));
                    Pickups[18] = new PickupTargetMoving(new Vector3(0.0f, 1.425f, -2.3f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false, new Vector3(0.0f, -0.6f, 0.0f));
                    Pickups[19] = new PickupTargetMoving(new Vector3(0.4f, 0.825f, -2.3f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false, new Vector3(0.6f, 0.6f, 0.0f));

                    Pickups[20] = new PickupStar(new Vector3(1.575f, 0.925f, -2.85f));

                    Pickups[21] = new PickupTouchPad(padPositions[touchPadIndex++], -1);

                    // Hoops and stars alternate round a loop in the x = 0 plane, between z −2.55
                    // and −3.475 and y 0.375 and 0.775. The end hoops are turned by PiOver2 in the
                    // third component, the top and bottom ones in the first, and all four pass
                    // true.
                    Pickups[22] = new PickupHoop(new Vector3(0.0f, 0.575f, -2.55f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), true);
                    Pickups[23] = new PickupStar(new Vector3(0.0f, 0.375f, -2.775f));
                    Pickups[24] = new PickupHoop(new Vector3(0.0f, 0.375f, -3.025f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true);
                    Pickups[25] = new PickupStar(new Vector3(0.0f, 0.375f, -3.250001f));
                    Pickups[26] = new PickupHoop(new Vector3(0.0f, 0.575f, -3.475001f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), true);
                    Pickups[27] = new PickupStar(new Vector3(0.0f, 0.775f, -3.250001f));
                    Pickups[28] = new PickupHoop(new Vector3(0.0f, 0.775f, -3.025f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true);
                    Pickups[29] = new PickupStar(new Vector3(0.0f, 0.775f, -2.65f));

                    // Three stars stacked at x −1.35, z −3.425, listed with the middle one last.
                    Pickups[30] = new PickupStar(new Vector3(-1.35f, 0.375f, -3.425f));
                    Pickups[31] = new PickupStar(new Vector3(-1.35f, 0.975f, -3.425f));
                    Pickups[32] = new PickupStar(new Vector3(-1.35f, 0.675f, -3.425f));

                    Pickups[33] = new PickupTouchPad(padPositions[touchPadIndex++], -1);

                    Pickups[34] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[35] = new PickupBonus(new Vector3(1.674999f, 0.9f, 0.15f), PickupBonus.Letters.N);
                    break;

                case 3:
                    Pickups = new Pickup[42];

                    // A fixed target at z −0.65 sits between two moving ones. Each moving target's
                    // fourth vector points along z toward it: −1.225 + 0.402 and −0.075 − 0.4.
                    Pickups[0] = new PickupTarget(new Vector3(1.75f, 0.825f, -0.65f),
                        new Vector3(-0.0f, -0.0f, 0.0f), true);
                    Pickups[1] = new PickupTargetMoving(new Vector3(1.75f, 0.825f, -1.225f),
                        new Vector3(-0.0f, -0.0f, 0.0f), true, new Vector3(0, 0, 0.402f));
                    Pickups[2] = new PickupTargetMoving(new Vector3(1.75f, 0.825f, -0.075f),
                        new Vector3(-0.0f, -0.0f, 0.0f), true, new Vector3(0, 0, -0.4f));

                    Pickups[3] = new PickupStar(new Vector3(1.675f, 0.9f, 0.15f));

                    // Four targets, all passing true, arch across x from 0.875 to −0.875, with the
                    // middle pair 0.15 higher than the outer pair.
                    Pickups[4] = new PickupTarget(new Vector3(0.875f, 1.4f, 0.25f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true);
                    Pickups[5] = new PickupTarget(new Vector3(0.425f, 1.55f, 0.25f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true);
                    Pickups[6] = new PickupTarget(new Vector3(-0.425f, 1.55f, 0.25f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true);
                    Pickups[7] = new PickupTarget(new Vector3(-0.875f, 1.4f, 0.25f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true);

                    Pickups[8] = new PickupHoverPad(new Vector3(-0.95f, 1.175f, 0.625f));
                    Pickups[9] = new PickupHoverPad(new Vector3(0.95f, 1.175f, 0.625f));

                    Pickups[10] = new PickupStar(new Vector3(1.05f, 0.25f, 1.825f));
                    Pickups[11] = new PickupStar(new Vector3(0.4f, 0.525f, 1.225f));
                    Pickups[12] = new PickupStar(new Vector3(0.4f, 0.75f, 1.425f));
                    Pickups[13] = new PickupStar(new Vector3(0.4f, 0.975f, 1.625f));

                    // Five ordered hoops step down toward −x and −z. Their first rotation
                    // component turns from −0.349 to −1.222 as the path bends.
                    Pickups[14] = new PickupHoopOrder(new Vector3(-0.775f, 1.125f, 1.45f),
                        new Vector3(-0.349066f, -0.0f, 0.0f), false);
                    Pickups[15] = new PickupHoopOrder(new Vector3(-1.025f, 1.075f, 1.25f),
                        new Vector3(-0.7853982f, -0.0f, 0.0f), false);
                    Pickups[16] = new PickupHoopOrder(new Vector3(-1.225f, 0.825f, 1.05f),
                        new Vector3(-0.7853982f, -0.0f, 0.0f), false);
                    Pickups[17] = new PickupHoopOrder(new Vector3(-1.425f, 0.675f, 0.85f),
                        new Vector3(-0.7853982f, -0.0f, 0.0f), false);
                    Pickups[18] = new PickupHoopOrder(new Vector3(-1.625f, 0.625f, 0.575f),
                        new Vector3(-1.22173f, -0.0f, 0.0f), false);

                    // Two hoops stacked 0.225 apart over the x and z where CreateBaseRoomObjects
                    // puts RoomObjects[9].
                    Pickups[19] = new PickupHoop(new Vector3(-1.725f, 0.9f, -0.825f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);
                    Pickups[20] = new PickupHoop(new Vector3(-1.725f, 0.675f, -0.825f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);
                    Pickups[21] = new PickupHoverPad(new Vector3(-1.6f, 0.825f, -1.725f));

                    Pickups[22] = new PickupStar(new Vector3(-0.8f, 1.425f, -2.15f));
                    Pickups[23] = new PickupStar(new Vector3(-0.4f, 1.425f, -2.15f));
                    Pickups[24] = new PickupStar(new Vector3(0.0f, 1.425f, -2.15f));
                    Pickups[25] = new PickupStar(new Vector3(0.4f, 1.425f, -2.15f));
                    Pickups[26] = new PickupStar(new Vector3(0.8f, 1.425f, -2.15f));
                    // This case has 48 + 1 + 2 = 51 room slots, so its two pads sit in slots 49
                    // and 50. These match the second arguments passed here.
                    Pickups[27] = new PickupTouchPad(padPositions[touchPadIndex++], 49);
                    Pickups[28] = new PickupTouchPad(padPositions[touchPadIndex++], 50);

                    Pickups[29] = new PickupHoverPad(new Vector3(1.6f, 0.95f, -2.85f));
                    Pickups[30] = new PickupStar(new Vector3(1.55f, 0.325f, -2.875f));

                    Pickups[31] = new PickupStar(new Vector3(0.4f, 0.45f, -3.5f));
                    Pickups[32] = new PickupStar(new Vector3(0.2f, 0.65f, -3.5f));
                    Pickups[33] = new PickupStar(new Vector3(0.0f, 0.85f, -3.5f));
                    // Nine stars form an X in the z = −3.5 plane centred on (0, 0.85), with the
                    // centre star appearing once. Indices 31 to 35 run one diagonal and 36 to 39
                    // fill the other.
                    Pickups[34] = new PickupStar(new Vector3(-0.2f, 1.05f, -3.5f));
                    Pickups[35] = new PickupStar(new Vector3(-0.4f, 1.25f, -3.5f));
                    Pickups[36] = new PickupStar(new Vector3(0.4f, 1.25f, -3.5f));
                    Pickups[37] = new PickupStar(new Vector3(0.2f, 1.05f, -3.5f));
                    Pickups[38] = new PickupStar(new Vector3(-0.2f, 0.65f, -3.5f));
                    Pickups[39] = new PickupStar(new Vector3(-0.4f, 0.45f, -3.5f));

                    Pickups[40] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[41] = new PickupBonus(new Vector3(1.65f, 0.825f, 1.15f), PickupBonus.Letters.U);
                    break;

                case 4:
                    Pickups = new Pickup[58];

                    // Four moving targets start on the corners of a diamond around (−0.575,
                    // 0.575), and each fourth vector reaches another target's start. Target 0 at
                    // (−0.575, 0.275) plus (−0.3, 0.3) gives (−0.875, 0.575), which is target 1's
                    // start.
                    Pickups[0] = new PickupTargetMoving(new Vector3(-0.575f, 0.275f, 1.65f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(-0.3f, 0.3f, 0.0f));
                    Pickups[1] = new PickupTargetMoving(new Vector3(-0.875f, 0.575f, 1.65f), new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(0.3f, 0.3f, 0.0f));
                    Pickups[2] = new PickupTargetMoving(new Vector3(-0.275f, 0.575f, 1.65f), new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(-0.3f, -0.3f, 0.0f));
                    Pickups[3] = new PickupTargetMoving(new Vector3(-0.575f, 0.875f, 1.65f), new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(0.3f, -0.3f, 0.0f));

                    Pickups[4] = new PickupHoop(new Vector3(0.4f, 0.25f, 1.7f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);

                    Pickups[5] = new PickupStar(new Vector3(1.05f, 0.25f, 1.825f));
                    Pickups[6] = new PickupStar(new Vector3(1.05f, 0.9f, 1.825f));

                    Pickups[7] = new PickupTouchPad(padPositions[touchPadIndex++], -1);

                    // These stars take the exact positions of challenge 3's four arched targets.
                    Pickups[8] = new PickupStar(new Vector3(0.875f, 1.4f, 0.25f));
                    Pickups[9] = new PickupStar(new Vector3(0.425f, 1.55f, 0.25f));
                    Pickups[10] = new PickupStar(new Vector3(-0.425f, 1.55f, 0.25f));
                    Pickups[11] = new PickupStar(new Vector3(-0.875f, 1.4f, 0.25f));

                    Pickups[12] = new PickupStar(new Vector3(-1.6f, 0.9f, -0.0f));
                    Pickups[13] = new PickupStar(new Vector3(-1.6f, 0.7f, -0.0f));
                    Pickups[14] = new PickupStar(new Vector3(-1.6f, 0.5f, -0.0f));

                    // Pad 0 above passes −1, while pads 1 and 2 pass 50 and 51. Those are their
                    // slots in this case's 52-slot RoomObjects (48 + 1 + 3).
                    Pickups[15] = new PickupTouchPad(padPositions[touchPadIndex++], 50);
                    Pickups[16] = new PickupTouchPad(padPositions[touchPadIndex++], 51);

                    // Six ordered hoops sit on a two-row grid at z −0.75, listed out of grid
                    // order: top −0.5, bottom −0.5, top 0, top 0.5, bottom 0, bottom 0.5.
                    Pickups[17] = new PickupHoopOrder(new Vector3(-0.5f, 0.525f, -0.75f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);
                    Pickups[18] = new PickupHoopOrder(new Vector3(-0.5f, 0.275f, -0.75f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);
                    Pickups[19] = new PickupHoopOrder(new Vector3(0.0f, 0.525f, -0.75f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);
                    Pickups[20] = new PickupHoopOrder(new Vector3(0.5f, 0.525f, -0.75f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);
                    Pickups[21] = new PickupHoopOrder(new Vector3(0.0f, 0.275f, -0.75f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);
                    Pickups[22] = new PickupHoopOrder(new Vector3(0.5f, 0.275f, -0.75f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);

                    // New values for the shared locals: axis Z, centre (0, 1.2, −2.15), radius
                    // 0.4. The angles run from 1 to 11 × Pi/6 but skip 0 and 6 × Pi/6, giving ten
                    // stars instead of twelve.
                    circleCentre = new Vector3(0.0f, 1.2f, -2.15f);
                    circleRadius = 0.4f;
                    circleAxis = Helper.Axes.Z;

                    Pickups[23] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 1.0f * MathHelper.Pi / 6));
                    Pickups[24] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 2.0f * MathHelper.Pi / 6));
                    Pickups[25] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 3.0f * MathHelper.Pi / 6));
                    Pickups[26] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 4.0f * MathHelper.Pi / 6));
                    Pickups[27] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 5.0f * MathHelper.Pi / 6));
                    Pickups[28] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 7.0f * MathHelper.Pi / 6));
                    Pickups[29] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 8.0f * MathHelper.Pi / 6));
                    Pickups[30] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 9.0f * MathHelper.Pi / 6));
                    Pickups[31] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 10.0f * MathHelper.Pi / 6));
                    Pickups[32] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 11.0f * MathHelper.Pi / 6));

                    Pickups[33] = new PickupHoverPad(new Vector3(1.6f, 0.3f, -2.85f));

                    circleCentre = new Vector3(0.4f, 0.6f, -2.85f);
                    circleRadius = 0.5f;
                    circleAxis = Helper.Axes.Y;

                    // Sixteen hoops sit at half-steps of PiOver4 with axis Y, centre (0.4, 0.6,
                    // −2.85) and radius 0.5. The first rotation component is again PiOver2 minus
                    // the angle: 7.5 × PiOver4 = 5.890 gives −4.320. From index 34 the third
                    // argument alternates false, true.
                    Pickups[34] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 0.0f * MathHelper.PiOver4),
                        new Vector3(1.5707964f, -0.0f, 0.0f), false);
                    Pickups[35] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 0.5f * MathHelper.PiOver4),
                        new Vector3(1.1780972f, -0.0f, 0.0f), true);
                    Pickups[36] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 1.0f * MathHelper.PiOver4),
                        new Vector3(0.7853982f, -0.0f, 0.0f), false);
                    Pickups[37] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 1.5f * MathHelper.PiOver4),
                        new Vector3(0.3926991f, -0.0f, 0.0f), true);
                    Pickups[38] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 2.0f * MathHelper.PiOver4),
                        new Vector3(-0.0f, -0.0f, 0.0f), false);
                    Pickups[39] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 2.5f * MathHelper.PiOver4),
                        new Vector3(-0.3926991f, -0.0f, 0.0f), true);
                    Pickups[40] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 3.0f * MathHelper.PiOver4),
                        new Vector3(-0.7853982f, -0.0f, 0.0f), false);
                    Pickups[41] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 3.5f * MathHelper.PiOver4),
                        new Vector3(-1.1780972f, -0.0f, 0.0f), true);
                    Pickups[42] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 4.0f * MathHelper.PiOver4),
                        new Vector3(-1.5707964f, -0.0f, 0.0f), false);
                    Pickups[43] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 4.5f * MathHelper.PiOver4),
                        new Vector3(-1.9634954f, -0.0f, 0.0f), true);
                    Pickups[44] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 5.0f * MathHelper.PiOver4),
                        new Vector3(-2.3561945f, -0.0f, 0.0f), false);
                    Pickups[45] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 5.5f * MathHelper.PiOver4),
                        new Vector3(-2.7488935f, -0.0f, 0.0f), true);
                    
                    Pickups[46] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 6.0f * MathHelper.PiOver4),
                        new Vector3(-3.1415927f, -0.0f, 0.0f), false);
                    Pickups[47] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 6.5f * MathHelper.PiOver4),
                        new Vector3(-3.5342917f, -0.0f, 0.0f), true);
                    Pickups[48] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 7.0f * MathHelper.PiOver4),
                        new Vector3(-3.9269907f, -0.0f, 0.0f), false);
                    Pickups[49] = new PickupHoop(GetPickupCircle(circleAxis, circleCentre, circleRadius, 7.5f * MathHelper.PiOver4),
                        new Vector3(-4.3196898f, -0.0f, 0.0f), true);

                    // Three hoops stacked at heights 0.375, 0.675 and 0.975. The three hover pads
                    // below sit at the same heights, 0.875 nearer in z.
                    Pickups[50] = new PickupHoop(new Vector3(-1.35f, 0.375f, -3.425f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);
                    Pickups[51] = new PickupHoop(new Vector3(-1.35f, 0.675f, -3.425f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);
                    Pickups[52] = new PickupHoop(new Vector3(-1.35f, 0.975f, -3.425f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);

                    Pickups[53] = new PickupHoverPad(new Vector3(-1.35f, 0.975f, -2.549999f));
                    Pickups[54] = new PickupHoverPad(new Vector3(-1.35f, 0.675f, -2.549999f));
                    Pickups[55] = new PickupHoverPad(new Vector3(-1.35f, 0.375f, -2.549999f));
                    
                    Pickups[56] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[57] = new PickupBonus(new Vector3(0.0f, 1.95f, -0.925f), PickupBonus.Letters.S);
                    break;

                // Reached for challenge 5 and any other unlisted index. It indexes padPositions,
                // which GetTouchPadPos fills only for 0 and 2 to 5, so this case needs index 5 to
                // find its three pad positions.
                default:
                    Pickups = new Pickup[63];

                    // Two mirrored arcs of alternating ordered hoops and targets run at height
                    // 0.4: indices 0 to 7 at negative x and 8 to 15 at positive x. They meet at
                    // the hoop at (0, 0.4, −1.2). Along each arc the first rotation component
                    // changes by about 0.26 per entry.
                    Pickups[0] = new PickupHoopOrder(new Vector3(-0.625f, 0.4f, -0.175f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[1] = new PickupTarget(new Vector3(-0.625f, 0.4f, -0.375f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[2] = new PickupHoopOrder(new Vector3(-0.625f, 0.4f, -0.55f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[3] = new PickupTarget(new Vector3(-0.61f, 0.4f, -0.725f),
                        new Vector3(-1.832596f, -0.0f, 0.0f), false);
                    Pickups[4] = new PickupHoopOrder(new Vector3(-0.55f, 0.4f, -0.875f),
                        new Vector3(-2.094395f, -0.0f, 0.0f), true);
                    Pickups[5] = new PickupTarget(new Vector3(-0.435f, 0.4f, -1.0f),
                        new Vector3(-2.356194f, -0.0f, 0.0f), false);
                    Pickups[6] = new PickupHoopOrder(new Vector3(-0.3f, 0.4f, -1.1f),
                        new Vector3(-2.617994f, -0.0f, 0.0f), false);
                    Pickups[7] = new PickupTarget(new Vector3(-0.135f, 0.4f, -1.175f),
                        new Vector3(-2.879793f, -0.0f, 0.0f), false);
                    Pickups[8] = new PickupHoopOrder(new Vector3(0.625f, 0.4f, -0.175f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[9] = new PickupTarget(new Vector3(0.625f, 0.4f, -0.375f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[10] = new PickupHoopOrder(new Vector3(0.625f, 0.4f, -0.55f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[11] = new PickupTarget(new Vector3(0.61f, 0.4f, -0.725f),
                        new Vector3(-1.308997f, -0.0f, 0.0f), false);
                    Pickups[12] = new PickupHoopOrder(new Vector3(0.55f, 0.4f, -0.875f),
                        new Vector3(-1.047197f, -0.0f, 0.0f), true);
                    Pickups[13] = new PickupTarget(new Vector3(0.435f, 0.4f, -1.0f),
                        new Vector3(-0.7853982f, -0.0f, 0.0f), false);
                    Pickups[14] = new PickupHoopOrder(new Vector3(0.3f, 0.4f, -1.1f),
                        new Vector3(-0.523599f, -0.0f, 0.0f), false);
                    Pickups[15] = new PickupTarget(new Vector3(0.135f, 0.4f, -1.175f),
                        new Vector3(-0.261799f, -0.0f, 0.0f), false);
                    Pickups[16] = new PickupHoopOrder(new Vector3(0.0f, 0.4f, -1.2f),
                        new Vector3(-0.0f, -0.0f, 0.0f), false);
                    Pickups[17] = new PickupHoverPad(new Vector3(-1.2f, 0.4f, -0.95f));
                    Pickups[18] = new PickupTarget(new Vector3(-0.525f, 1.025f, 1.675f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    // Moving targets 19 to 22 start on the corners of a 0.6 square, and each
                    // fourth vector reaches another's start. 19 plus (0, 0.6) reaches 20, 20 plus
                    // (0.6, 0) reaches 22, 22 reaches 21, and 21 returns to 19. Target 18 sits at
                    // the square's centre.
                    Pickups[19] = new PickupTargetMoving(new Vector3(-0.825f, 0.725f, 1.675f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(0.0f, 0.6f, 0.0f));
                    Pickups[20] = new PickupTargetMoving(new Vector3(-0.825f, 1.325f, 1.675f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(0.6f, 0.0f, 0.0f));
                    Pickups[21] = new PickupTargetMoving(new Vector3(-0.225f, 0.725f, 1.675f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(-0.6f, 0.0f, 0.0f));
                    Pickups[22] = new PickupTargetMoving(new Vector3(-0.225f, 1.325f, 1.675f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(0.0f, -0.6f, 0.0f));

                    // Pads here pass 49, 50 and 51 in turn, matching slots 49 to 51 of the 52-slot
                    // RoomObjects.
                    Pickups[23] = new PickupTouchPad(padPositions[touchPadIndex++], 49);

                    Pickups[24] = new PickupStar(new Vector3(1.05f, 0.25f, 1.825f));
                    Pickups[25] = new PickupStar(new Vector3(1.05f, 0.6f, 1.825f));
                    Pickups[26] = new PickupStar(new Vector3(1.05f, 0.9f, 1.825f));
                    Pickups[27] = new PickupStar(new Vector3(1.05f, 1.175f, 1.825f));
                    Pickups[28] = new PickupStar(new Vector3(0.875f, 1.4f, 0.25f));
                    Pickups[29] = new PickupStar(new Vector3(0.425f, 1.4f, 0.25f));
                    Pickups[30] = new PickupStar(new Vector3(0.425f, 1.65f, 0.25f));
                    Pickups[31] = new PickupStar(new Vector3(-0.425f, 1.65f, 0.25f));
                    Pickups[32] = new PickupStar(new Vector3(-0.425f, 1.4f, 0.25f));
                    Pickups[33] = new PickupStar(new Vector3(-0.875f, 1.4f, 0.25f));

                    Pickups[34] = new PickupHoverPad(new Vector3(1.375f, 0.525f, -0.225f));

                    Pickups[35] = new PickupTouchPad(padPositions[touchPadIndex++], 50);

                    // Two star rings share radius and axis, with centres mirrored at x ±0.65.
                    // Angles are listed downward from PiOver2 in half-PiOver2 steps, wrapping from
                    // 0 to 3.5 × PiOver2, so each ring has eight stars.
                    circleCentre = new Vector3(0.65f, 1.2f, -2.15f);
                    circleRadius = 0.45f;
                    circleAxis = Helper.Axes.X;

                    Pickups[36] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 1.0f * MathHelper.PiOver2));
                    Pickups[37] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 0.5f * MathHelper.PiOver2));
                    Pickups[38] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 0.0f * MathHelper.PiOver2));
                    Pickups[39] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 3.5f * MathHelper.PiOver2));
                    Pickups[40] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 3.0f * MathHelper.PiOver2));
                    Pickups[41] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 2.5f * MathHelper.PiOver2));
                    Pickups[42] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 2.0f * MathHelper.PiOver2));
                    Pickups[43] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 1.5f * MathHelper.PiOver2));

                    // Only the centre changes here; radius 0.45 and axis X carry over from the
                    // first ring.
                    circleCentre = new Vector3(-0.65f, 1.2f, -2.15f);

                    Pickups[44] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 1.0f * MathHelper.PiOver2));
                    Pickups[45] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 0.5f * MathHelper.PiOver2));
                    Pickups[46] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 0.0f * MathHelper.PiOver2));
                    Pickups[47] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 3.5f * MathHelper.PiOver2));
                    Pickups[48] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 3.0f * MathHelper.PiOver2));
                    Pickups[49] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 2.5f * MathHelper.PiOver2));
                    Pickups[50] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 2.0f * MathHelper.PiOver2));
                    Pickups[51] = new PickupStar(GetPickupCircle(circleAxis, circleCentre, circleRadius, 1.5f * MathHelper.PiOver2));

                    Pickups[52] = new PickupHoverPad(new Vector3(1.05f, 0.2f, -2.45f));

                    Pickups[53] = new PickupTouchPad(padPositions[touchPadIndex++], 51);

                    // A fixed target sits at the centre with four moving ones around it, 0.2 to
                    // the sides and 0.5 above and below. The side pair's fourth vectors point
                    // outward and the upper and lower pair's point inward, each by 0.3.
                    Pickups[54] = new PickupTarget(new Vector3(0.0f, 1.35f, -3.700001f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), false);
                    Pickups[55] = new PickupTargetMoving(new Vector3(0.2f, 1.35f, -3.700001f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(0.3f, 0.0f, 0.0f));
                    Pickups[56] = new PickupTargetMoving(new Vector3(0.0f, 0.85f, -3.700001f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(0.0f, 0.3f, 0.0f));
                    Pickups[57] = new PickupTargetMoving(new Vector3(0.0f, 1.85f, -3.700001f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(0.0f, -0.3f, 0.0f));
                    Pickups[58] = new PickupTargetMoving(new Vector3(-0.2f, 1.35f, -3.700001f),
                        new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), true, new Vector3(-0.3f, 0.0f, 0.0f));

                    // The same three stacked positions as challenge 4's hoops, with the middle
                    // hoop passing true.
                    Pickups[59] = new PickupHoop(new Vector3(-1.35f, 0.375f, -3.425f),
                        new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);
                    Pickups[60] = new PickupHoop(new Vector3(-1.35f, 0.675f, -3.425f), new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), true);
                    Pickups[61] = new PickupHoop(new Vector3(-1.35f, 0.975f, -3.425f), new Vector3(-0.0f, -0.0f, MathHelper.PiOver2), false);

                    // The default case ends with the landing pad and no bonus letter.
                    // ChallengeTasks and ChallengeTips also leave out the bonus flags for it.
                    Pickups[62] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    break;
            }
        }

        /// <summary>
        /// Static, so it needs neither a level instance nor GameDetails. Each case lists the task
        /// kinds whose pickups CreatePickups places in that challenge. Challenge 0 has no hoops and
        /// no Hoops flag, 1 has no touch pads, and 2 has no hover pads. Landing pads are not a task
        /// in any case.
        /// </summary>
        public static Challenge.TaskMasks ChallengeTasks(int challengeIndex)
        {
            switch (challengeIndex)
            {
                case 0:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Targets |
                        Challenge.TaskMasks.TouchPads | Challenge.TaskMasks.BonusB;

                case 1:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops |
                        Challenge.TaskMasks.Targets | Challenge.TaskMasks.BonusO;

                case 2:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops |
                        Challenge.TaskMasks.Targets | Challenge.TaskMasks.TouchPads |
                        Challenge.TaskMasks.BonusN;

                case 3:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops |
                        Challenge.TaskMasks.Targets | Challenge.TaskMasks.TouchPads |
                        Challenge.TaskMasks.HoverPads | Challenge.TaskMasks.BonusU;

                case 4:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops |
                        Challenge.TaskMasks.Targets | Challenge.TaskMasks.TouchPads |
                        Challenge.TaskMasks.HoverPads | Challenge.TaskMasks.BonusS;

                default:
                    return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops |
                        Challenge.TaskMasks.Targets | Challenge.TaskMasks.TouchPads |
                        Challenge.TaskMasks.HoverPads;
            }
        }

        /// <summary>
        /// Unlike ChallengeTasks, every case here includes LandingPads. The finer flags follow
        /// CreatePickups case by case: OrderTargets only for 0, OrderHoops wherever PickupHoopOrder
        /// appears, and MovingTargets wherever PickupTargetMoving does. SmallHoops appears exactly
        /// where some hoop passes true as its third argument, and SmallTargets where some target
        /// does.
        /// </summary>
        public static Challenge.TipMasks ChallengeTips(int challengeIndex)
        {
            switch(challengeIndex)
            {
                case 0:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Targets | Challenge.TipMasks.TouchPads |
                        Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.OrderTargets;

                case 1:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets |
                        Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.OrderHoops |
                        Challenge.TipMasks.MovingTargets;

                case 2:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets |
                        Challenge.TipMasks.TouchPads | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus |
                        Challenge.TipMasks.SmallHoops | Challenge.TipMasks.SmallTargets |
                        Challenge.TipMasks.MovingTargets;

                case 3:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets |
                        Challenge.TipMasks.TouchPads | Challenge.TipMasks.HoverPads | Challenge.TipMasks.LandingPads |
                        Challenge.TipMasks.Bonus | Challenge.TipMasks.OrderHoops |
                        Challenge.TipMasks.SmallTargets | Challenge.TipMasks.MovingTargets;

                case 4:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets |
                        Challenge.TipMasks.TouchPads | Challenge.TipMasks.HoverPads | Challenge.TipMasks.LandingPads |
                        Challenge.TipMasks.Bonus | Challenge.TipMasks.OrderHoops |
                        Challenge.TipMasks.SmallHoops | Challenge.TipMasks.SmallTargets | Challenge.TipMasks.MovingTargets;

                default:
                    return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets |
                        Challenge.TipMasks.TouchPads | Challenge.TipMasks.HoverPads | Challenge.TipMasks.LandingPads |
                        Challenge.TipMasks.OrderHoops | Challenge.TipMasks.SmallHoops | Challenge.TipMasks.SmallTargets | Challenge.TipMasks.MovingTargets;
            }
        }

        /// <summary>
        /// Fills RoomObjects[0] to [47], exactly NumBaseRoomObjects entries, with the same layout
        /// for every challenge. RoomObjects must already hold at least that many slots, as
        /// CreateRoomObjects arranges.
        /// </summary>
        public void CreateBaseRoomObjects()
        {
            // Slot 0 is the only object here with FlagMasks.Sky. Slots 1 to 3 make up the room
            // shell, all at the origin with no rotation.
            RoomObjects[0] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Sky, FlagMasks.Sky);
            RoomObjects[1] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Room);
            RoomObjects[2] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Floor);
            RoomObjects[3] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Hatch);

            // From here, furniture has its own position, most floor pieces at y 0.005. Each turns
            // only through the first rotation component, except the plank in slot 15, which also
            // sets the second.
            RoomObjects[4] = new RoomObject(new Vector3(-1.15f, 0.005f, -2.975f),
                new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Guard);
            RoomObjects[5] = new RoomObject(new Vector3(0.775f, 0.725f, -3.8f),
                new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Frames);
            // Reuses the side table mesh from the Room3 set.
            RoomObjects[6] = new RoomObject(new Vector3(1.45f, 0.005f, -3.1f),
                new Vector3(-1.240929f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3SideTable);
            RoomObjects[7] = new RoomObject(new Vector3(1.05f, 0.005f, 1.91f),
                new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Rack1);
            RoomObjects[8] = new RoomObject(new Vector3(-1.603254f, 0.005f, -1.725f),
                new Vector3(-0.895354f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Chair1);
            RoomObjects[9] = new RoomObject(new Vector3(-1.724999f, 0.005f, -0.825f),
                new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Chest);
            RoomObjects[10] = new RoomObject(new Vector3(1.4f, 0.005f, -1.425f),
                new Vector3(0.947714f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Chair2);
            RoomObjects[11] = new RoomObject(new Vector3(1.675f, 0.005f, 0.475f),
                new Vector3(-MathHelper.PiOver2, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Drawers);
            RoomObjects[12] = new RoomObject(new Vector3(1.675f, 0.65999997f, 0.65f),
                new Vector3(-0.471239f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Lamp);
            // Two copies of the same crate mesh are stacked. The second sits 0.225 higher at
            // nearly the same x and z and is turned by −0.979.
            RoomObjects[13] = new RoomObject(new Vector3(-1.65f, 0.005f, 0.025f),
                new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Crate);
            RoomObjects[14] = new RoomObject(new Vector3(-1.6f, 0.22999999f, -0.0f),
                new Vector3(-0.97913f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Crate);
            RoomObjects[15] = new RoomObject(new Vector3(0.4f, 0.584f, 1.584f),
                new Vector3(-MathHelper.Pi, 0.872665f, 0.0f), ResourceMeshes.Assets.Room5Plank);
            RoomObjects[16] = new RoomObject(new Vector3(-0.55f, 0.825001f, 1.915f),
                new Vector3(-MathHelper.Pi, -0.0f, 0.0f), ResourceMeshes.Assets.Room5BookShelf);
            RoomObjects[17] = new RoomObject(new Vector3(-0.55f, 1.25f, 1.915f),
                new Vector3(-MathHelper.Pi, -0.0f, 0.0f), ResourceMeshes.Assets.Room5BookShelf);
            RoomObjects[18] = new RoomObject(new Vector3(1.699797f, 0.005f, 1.665141f),
                new Vector3(-0.371755f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box1);
            RoomObjects[19] = new RoomObject(new Vector3(1.7f, 0.38f, 1.54f),
                new Vector3(0.2f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box3);
            RoomObjects[20] = new RoomObject(new Vector3(1.531285f, 0.005f, -3.372659f),
                new Vector3(1.240929f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box4);
            RoomObjects[21] = new RoomObject(new Vector3(1.521965f, 0.79f, -3.598602f),
                new Vector3(1.436406f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box6);
            RoomObjects[22] = new RoomObject(new Vector3(1.741934f, 0.005f, -0.555364f),
                new Vector3(-0.663225f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box4);
            RoomObjects[23] = new RoomObject(new Vector3(1.748942f, 0.39f, -0.482688f),
                new Vector3(0.174533f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box7);
            RoomObjects[24] = new RoomObject(new Vector3(1.92481f, 0.005f, -0.175f),
                new Vector3(-1.21824f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box5);
            // Both folders are built with FlagMasks.Colours and get SetColours right after
            // construction, on the object just stored in the slot. Only the first colour is
            // non-zero. The second folder sits 0.1625 higher with lower colour values.
            RoomObjects[25] = new RoomObject(new Vector3(-1.367179f, 0.005f, 1.791972f),
                new Vector3(1.233947f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Folder, FlagMasks.Colours);
            RoomObjects[25].SetColours(new Vector3(0.9411765f, 0.9411765f, 1.0f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            RoomObjects[26] = new RoomObject(new Vector3(-1.402398f, 0.1675f, 1.775703f),
                new Vector3(0.90408f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Folder, FlagMasks.Colours);
            RoomObjects[26].SetColours(new Vector3(0.627451f, 0.627451f, 0.78431374f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            RoomObjects[27] = new RoomObject(new Vector3(-0.947813f, 0.005f, 1.825171f),
                new Vector3(0.099484f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box8);
            RoomObjects[28] = new RoomObject(new Vector3(-1.181762f, 0.005f, -1.482723f),
                new Vector3(-1.029744f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box3);
            RoomObjects[29] = new RoomObject(new Vector3(0.877025f, 0.005f, -2.02442f),
                new Vector3(-0.42586f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box2);
            // Beams and cross beams fill slots 30 to 47, all at the origin with no rotation, like
            // the room shell.
            RoomObjects[30] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Beam1);
            RoomObjects[31] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Beam2);
            RoomObjects[32] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Beam3);
            RoomObjects[33] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Beam4);
            RoomObjects[34] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Beam5);
            RoomObjects[35] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Beam6);
            RoomObjects[36] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5Beam7);
            RoomObjects[37] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam1);
            RoomObjects[38] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam2);
            RoomObjects[39] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam3);
            RoomObjects[40] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam4);
            RoomObjects[41] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam5);
            RoomObjects[42] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam6);
            RoomObjects[43] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam7);
            RoomObjects[44] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam8);
            RoomObjects[45] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam9);
            RoomObjects[46] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam10);
            RoomObjects[47] = new RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room5CrossBeam11);
        }
    }
}
