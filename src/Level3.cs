/*
 * Builds the third room for each of its challenges: the fixed scenery, the player's start pose,
 * the landing pad, any touch pads and the pickup layout, plus per-challenge task masks, tip masks
 * and time constants. The challenge index comes from Program.Game.GameDetails.ChallengeIndex.
 * Indices 0 to 4 have their own cases and any other value falls to a default layout.
 * CreateRoomObjects sizes and fills RoomObjects, with CreateBaseRoomObjects writing slots 0 to 35
 * and the landing pad and touch pads placed after them. CreatePickups reads the same touch-pad
 * table and, for some challenges, refers to those later room-object slots by number, so both
 * methods and NumBaseRoomObjects must keep one slot layout.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using SelteRa;

namespace SelteRa
{
    /// <summary>
    /// Level for the third room; all positions below share the world space of the base room meshes,
    /// whose floor-standing objects sit at y 0.005.
    /// </summary>
    public class Level3 : Level
    {
        /// <summary>
        /// Returns one fixed point for every challenge, at y 4, which is above the ceiling light
        /// placed at y 2.245 in CreateBaseRoomObjects.
        /// </summary>
        public override Vector3 GetShadowPos()
        {
            return new Vector3(0.0f,  4.0f, 0.4f);
        }

        /// <summary>
        /// Gives the start position, facing angle in radians and air state for a challenge; every
        /// path assigns all three out values before it returns.
        /// </summary>
        public override void GetPlayerStart(int challengeIndex, out Vector3 pos, out float angle, out bool inAir)
        {
            // Set before the switch so each case only has to override it; case 4 is the one that
            // sets it true, and it also starts higher than the others, at y 1.0.
            inAir = false;
            switch (challengeIndex)
            {
                // The angles are multiples of pi/2 (1.570796 is pi/2 and 3.141593 is pi), except
                // the default's -1.110.
                case 0: pos = new Vector3(-0.68f, 0.0135f, 0.79f); angle = 1.570796f; return;
                case 1: pos = new Vector3(-0.62f, 0.582f, -0.84f); angle = 0f; return;
                case 2: pos = new Vector3(1.07f, 0, -2.3f); angle = -1.570796f; return;
                case 3: pos = new Vector3(-0.75f, 0.0135f, -2.31f); angle = 0f; return;
                case 4: pos = new Vector3(0.83f, 1.0f, 2.05f); angle = 3.141593f; inAir = true; return;
                // Reached by index 5 and by any other index outside 0 to 4.
                default: pos = new Vector3(-1.33f, 0, -2.62f); angle = -1.110f; return;
            }
        }

        /// <summary>
        /// Position of the landing pad for a challenge. It is used both for the pad mesh in
        /// CreateRoomObjects and for the PickupLandingPad in CreatePickups, so the mesh and the
        /// pickup stay together.
        /// </summary>
        Vector3 GetLandingPadPos(int challengeIndex)
        {
            switch (challengeIndex)
            {
                case 0: return new Vector3(-0.53f, 0.02f, -2.27f);
                case 1: return new Vector3(1.16f, 0, -2.27f);
                // This pad is at y 0.3995, on top of the Room3Chair placed at (1.11, 1.32) rather
                // than on the floor; the case-2 hoops are stacked straight above it.
                case 2: return new Vector3(1.09f, 0.3995f, 1.31f);
                case 3: return new Vector3(-0.75f, 0.02f, 0.8f);
                case 4: return new Vector3(-0.69f, 0.59f, -0.86f);
                default: return new Vector3(1.65f, 0.79f, -0.46f);
            }
        }

        /// <summary>
        /// Returns the touch-pad positions for a challenge, or null for challenges 0 and 1 and for
        /// any index outside 2 to 5. Array order matters: CreatePickups consumes the entries in
        /// order through padIndex, and CreateRoomObjects puts entry i into slot NumBaseRoomObjects
        /// + 1 + i.
        /// </summary>
        Vector3[] GetTouchPadPos(int challengeIndex)
        {
            Vector3[] pos = null;
            switch (challengeIndex)
            {
                // Three pads in a line along z at x 0.84, spaced about 0.7 apart.
                case 2: pos = new Vector3[] { new Vector3(0.84f, 0.005f, -1.3f), new Vector3(0.84f, 0.005f, -0.61f), new Vector3(0.84f, 0.005f, 0.13f) }; break;
                case 3: pos = new Vector3[] { new Vector3(0.51f, 0.4f, -2.31f), new Vector3(1.26f, 0.4f, -2.31f) }; break;
                // These sit at x -0.4, the same x as the two Room3Rug objects (rug z 0.81 and
                // -2.31), just above floor level.
                case 4: pos = new Vector3[] { new Vector3(-0.4f, 0.02f, 0.79f), new Vector3(-0.4f, 0.02f, -2.31f) }; break;
                case 5: pos = new Vector3[] { new Vector3(0.56f, 0.4f, 1.74f), new Vector3(-1.12f, 0.4f, 2) }; break;


            }

            // Null is returned for every index without a case; callers must check for it before
            // reading a length.
            return pos;
        }


        /// <summary>
        /// Allocates and fills RoomObjects for the current challenge. Slots 0 to 35 hold the base
        /// scenery, slot 36 the landing pad and slots 37 onward one touch pad each. For challenge 2
        /// the count is 36 + 1 + 3 = 40.
        /// </summary>
        public override void CreateRoomObjects()
        {
            // Despite its name this holds the challenge index, not GameDetails.GameType, which is
            // tested separately below.
            int GameType = Program.Game.GameDetails.ChallengeIndex;
            // The +1 reserves the landing pad slot.
            int count = NumBaseRoomObjects + 1;

            Vector3[] touchPadPos = GetTouchPadPos(GameType);
            if (touchPadPos != null)
            {
                count += touchPadPos.Length;
            }

            RoomObjects = new RoomObject[count];
            // Any slot not filled later, such as the landing pad and touch pads outside a Normal
            // game, is left null.
            for (int i = 0; i < count; i++)
            {
                RoomObjects[i] = null;
            }

            // Must run after the array is allocated, since it writes slots 0 to 35 directly.
            CreateBaseRoomObjects();

            // Only a Normal game gets the landing pad and touch pad meshes; in any other game type
            // slots 36 and up stay null, even though the array was still sized for them.
            if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Normal)
            {
                // The pad mesh is lifted 0.005 above the position from GetLandingPadPos, the same
                // lift the base floor objects use.
                RoomObjects[NumBaseRoomObjects] = new RoomObject(GetLandingPadPos(GameType) + new Vector3(0, 0.005f, 0),
                                                                    Vector3.Zero,
                                                                    ResourceMeshes.Assets.LandingPad);

                // This check covers challenges 0 and 1, which have no touch pads.
                if (touchPadPos != null)
                {
                    for (int i = 0; i < touchPadPos.Length; i++)
                    {
                        // The touch pad meshes are created with FlagMasks.Hide. In challenge 3 and
                        // the default case, CreatePickups passes these slot numbers (37 and 38) to
                        // the matching PickupTouchPad objects.
                        RoomObjects[NumBaseRoomObjects + 1 + i] = new RoomObject(touchPadPos[i],
                                                                                Vector3.Zero,
                                                                                ResourceMeshes.Assets.TouchPad,
                                                                                FlagMasks.Hide);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the Pickups array for the current challenge. Each case allocates an array of
        /// exact size, fills every index, and ends with the landing pad and, for challenges 0 to 4,
        /// one bonus letter. Touch pads are taken in order from GetTouchPadPos through padIndex,
        /// and each case calls PickupTouchPad exactly as many times as that table has entries.
        /// </summary>
        public override void CreatePickups()
        {
            Vector3[] touchPadPos;

            // This again holds the challenge index, under the name GameType.
            int GameType = Program.Game.GameDetails.ChallengeIndex;
            int padIndex = 0;

            // Null for challenges 0 and 1, which never index it; the default case reads two
            // entries, which exist only for index 5.
            touchPadPos = GetTouchPadPos(GameType);

            switch (GameType)
            {
                case 0:
                    // 15 = 6 hoops + 7 stars + landing pad + bonus.
                    Pickups = new Pickup[15];
                    // Two rows of three hoops, at x -0.34 (y 0.86) and at x -1.07 (y 1.0), each
                    // row at z -0.45, -0.85 and -1.2; the two rows are listed in opposite
                    // directions.
                    Pickups[0] = new PickupHoop(new Vector3(-0.34f, 0.86f, -0.45f), new Vector3(-1.570796f, -0.001745f, 0), true);
                    Pickups[1] = new PickupHoop(new Vector3(-0.34f, 0.86f, -0.85f), new Vector3(-1.570796f, -0, 0), true);
                    Pickups[2] = new PickupHoop(new Vector3(-0.34f, 0.86f, -1.2f), new Vector3(-1.570796f, -0, 0), true);
                    Pickups[3] = new PickupHoop(new Vector3(-1.07f, 1.0f, -1.2f), new Vector3(-1.570796f, -0, 0), true);
                    Pickups[4] = new PickupHoop(new Vector3(-1.07f, 1.0f, -0.85f), new Vector3(-1.570796f, -0, 0), true);
                    Pickups[5] = new PickupHoop(new Vector3(-1.07f, 1.0f, -0.45f), new Vector3(-1.570796f, -0.001745f, 0), true);

                    // The centre has the same x and z as this challenge's landing pad (-0.53,
                    // -2.27) and is 0.5 higher.
                    Vector3 mainPickupCirclePos = new Vector3(-0.53f, 0.52f, -2.27f);
                    float mainPickupCircleRad = 0.6f;
                    Helper.Axes mainPickupCircleAxis = Helper.Axes.Z;
                    // Seven stars come from GetPickupCircle with a fixed axis, centre and radius.
                    // The angle steps down by pi/6 (about 0.5236) from pi to 0, so the seven
                    // angles span half a turn.
                    Pickups[6] = new PickupStar(GetPickupCircle(mainPickupCircleAxis, mainPickupCirclePos, mainPickupCircleRad, 3.14159271f));
                    Pickups[7] = new PickupStar(GetPickupCircle(mainPickupCircleAxis, mainPickupCirclePos, mainPickupCircleRad, 2.61799383f));
                    Pickups[8] = new PickupStar(GetPickupCircle(mainPickupCircleAxis, mainPickupCirclePos, mainPickupCircleRad, 2.09439516f));
                    Pickups[9] = new PickupStar(GetPickupCircle(mainPickupCircleAxis, mainPickupCirclePos, mainPickupCircleRad, 1.57079637f));
                    Pickups[10] = new PickupStar(GetPickupCircle(mainPickupCircleAxis, mainPickupCirclePos, mainPickupCircleRad, 1.04719758f));
                    Pickups[11] = new PickupStar(GetPickupCircle(mainPickupCircleAxis, mainPickupCirclePos, mainPickupCircleRad, 0.5235988f));
                    Pickups[12] = new PickupStar(GetPickupCircle(mainPickupCircleAxis, mainPickupCirclePos, mainPickupCircleRad, 0));

                    // The pickup uses the unlifted pad position; its mesh in CreateRoomObjects
                    // sits 0.005 higher.
                    Pickups[13] = new PickupLandingPad(GetLandingPadPos(GameType));
                    Pickups[14] = new PickupBonus(new Vector3(-1.54f, 0.77f, 0.2f), PickupBonus.Letters.B);
                    break;

                case 1:
                    // 13 = 5 stars + 6 hoops + landing pad + bonus.
                    Pickups = new Pickup[13];
                    Pickups[0] = new PickupStar(new Vector3(0.35f, 0.68f, -0.84f));
                    Pickups[1] = new PickupStar(new Vector3(1.6f, 0.98f, -0.44f));
                    Pickups[2] = new PickupStar(new Vector3(1.12f, 0.82f, 1.34f));
                    // Three hoops at z 2.03, with x stepping by about -0.45 and y peaking at 1.46
                    // in the middle. These pass false as the last argument, while the three hoops
                    // at z -2.31 pass true.
                    Pickups[3] = new PickupHoop(new Vector3(0.22f, 1.28f, 2.03f), new Vector3(-0, -0, 0), false);
                    Pickups[4] = new PickupHoop(new Vector3(-0.23f, 1.46f, 2.03f), new Vector3(-0, -0, 0), false);
                    Pickups[5] = new PickupHoop(new Vector3(-0.67f, 1.28f, 2.03f), new Vector3(-0, -0, 0), false);
                    Pickups[6] = new PickupStar(new Vector3(-1.56f, 0.74f, 0.21f));
                    Pickups[7] = new PickupStar(new Vector3(-1.56f, 0.74f, -1.9f));
                    Pickups[8] = new PickupHoop(new Vector3(-0.67f, 0.65f, -2.31f), new Vector3(-0, -0, 0), true);
                    Pickups[9] = new PickupHoop(new Vector3(-0.23f, 0.65f, -2.31f), new Vector3(-0, -0, 0), true);
                    Pickups[10] = new PickupHoop(new Vector3(0.22f, 0.65f, -2.31f), new Vector3(-0, -0, 0), true);
                    Pickups[11] = new PickupLandingPad(GetLandingPadPos(GameType));
                    Pickups[12] = new PickupBonus(new Vector3(-1.69f, 1.53f, 1.78f), PickupBonus.Letters.O);
                    break;

                case 2:
                    // 23 = 3 touch pads + 15 stars + 3 hoops + landing pad + bonus.
                    Pickups = new Pickup[23];
                    // Passes -1 where challenge 3 and the default pass the room-object slot of the
                    // pad mesh.
                    Pickups[0] = new PickupTouchPad(touchPadPos[padIndex++], -1);
                    Pickups[1] = new PickupTouchPad(touchPadPos[padIndex++], -1);
                    Pickups[2] = new PickupTouchPad(touchPadPos[padIndex++], -1);

                    // First star arc: angles run from 0 down to -pi in steps of pi/6, giving seven
                    // stars.
                    Vector3 pickupCircleRotPos = new Vector3(-0.66f, 1.2f, -0.84f);
                    float pickupCircleRotRad = 0.4f;
                    Helper.Axes pickupCircleRotAxis = Helper.Axes.Z;
                    Pickups[3] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, 0));
                    Pickups[4] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, -0.5235988f));
                    Pickups[5] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, -1.0471976f));
                    Pickups[6] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, -1.570796f));
                    Pickups[7] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, -2.0943952f));
                    Pickups[8] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, -2.6179938f));
                    Pickups[9] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, -3.1415927f));

                    // The second arc reuses the locals with a new centre. Its angles step by pi/4
                    // through pi, 3pi/4, pi/2, pi/4, 0, 7pi/4, 3pi/2 and 5pi/4, giving eight stars
                    // 45 degrees apart around a full turn.
                    pickupCircleRotPos = new Vector3(-0.33f, 1.0f, 1.22f);
                    pickupCircleRotRad = 0.4f;
                    pickupCircleRotAxis = Helper.Axes.Z;
                    Pickups[10] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, 3.1415927f));
                    Pickups[11] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, 2.3561945f));
                    Pickups[12] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, 1.570796f));
                    Pickups[13] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, 0.7853982f));
                    Pickups[14] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, 0));
                    Pickups[15] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, 5.497787f));
                    Pickups[16] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, 4.712389f));
                    Pickups[17] = new PickupStar(GetPickupCircle(pickupCircleRotAxis, pickupCircleRotPos, pickupCircleRotRad, 3.9269907f));

                    // Three hoops stacked 0.3 apart (y 1.4, 1.1, 0.8) directly above this
                    // challenge's landing pad at (1.09, 1.31); each has pi/2 in its third rotation
                    // component.
                    Pickups[18] = new PickupHoop(new Vector3(1.09f, 1.4f, 1.31f), new Vector3(-0, -0, 1.570796f), false);
                    Pickups[19] = new PickupHoop(new Vector3(1.09f, 1.1f, 1.31f), new Vector3(-0, -0, 1.570796f), false);
                    Pickups[20] = new PickupHoop(new Vector3(1.09f, 0.8f, 1.31f), new Vector3(-0, -0, 1.570796f), false);

                    Pickups[21] = new PickupLandingPad(GetLandingPadPos(GameType));
                    Pickups[22] = new PickupBonus(new Vector3(1.61f, 1.33f, -0.43f), PickupBonus.Letters.N);
                    break;

                case 3:
                    // 18 = 7 stars + 2 touch pads + 2 targets + 5 hoops + landing pad + bonus.
                    Pickups = new Pickup[18];
                    Pickups[0] = new PickupStar(new Vector3(-0.6f, 1.97f, -3.22f));
                    // The second argument is the room-object slot of the matching pad mesh from
                    // CreateRoomObjects: touch-pad entry 0 went to NumBaseRoomObjects + 1 (37) and
                    // entry 1 to 38.
                    Pickups[1] = new PickupTouchPad(touchPadPos[padIndex++], NumBaseRoomObjects + 1);
                    Pickups[2] = new PickupTouchPad(touchPadPos[padIndex++], NumBaseRoomObjects + 2);
                    // Six stars in a line at x 0.86 and y 0.52, with z running from -1.2 to 0.3 in
                    // steps of 0.3.
                    Pickups[3] = new PickupStar(new Vector3(0.86f, 0.52f, -1.2f));
                    Pickups[4] = new PickupStar(new Vector3(0.86f, 0.52f, -0.9f));
                    Pickups[5] = new PickupStar(new Vector3(0.86f, 0.52f, -0.6f));
                    Pickups[6] = new PickupStar(new Vector3(0.86f, 0.52f, -0.3f));
                    Pickups[7] = new PickupStar(new Vector3(0.86f, 0.52f, 0));
                    Pickups[8] = new PickupStar(new Vector3(0.86f, 0.52f, 0.3f));
                    Pickups[9] = new PickupTarget(new Vector3(1.7f, 1.1f, -0.79f), new Vector3(-0, -0, 0), false);
                    Pickups[10] = new PickupTarget(new Vector3(1.7f, 1.1f, -0.09f), new Vector3(-0, -0, 0), false);
                    // Hoops along a curve at y 1.28. As the hoops move from x 0.86 toward -0.55,
                    // the first rotation component drops through pi/2, pi/3, pi/6, 0 and 0.
                    Pickups[11] = new PickupHoop(new Vector3(0.86f, 1.28f, 0.82f), new Vector3(1.570796f, -0, 0), false);
                    Pickups[12] = new PickupHoop(new Vector3(0.82f, 1.28f, 1.33f), new Vector3(1.047197f, -0, 0), false);
                    Pickups[13] = new PickupHoop(new Vector3(0.43f, 1.28f, 1.67f), new Vector3(0.523599f, -0, 0), false);
                    Pickups[14] = new PickupHoop(new Vector3(-0.05f, 1.28f, 1.76f), new Vector3(-0, -0, 0), false);
                    Pickups[15] = new PickupHoop(new Vector3(-0.55f, 1.28f, 1.76f), new Vector3(-0, -0, 0), false);

                    Pickups[16] = new PickupLandingPad(GetLandingPadPos(GameType));
                    Pickups[17] = new PickupBonus(new Vector3(-1.11f, 0.3f, 2.06f), PickupBonus.Letters.U);
                    break;

                case 4:
                    // 23 = 10 hoops + 4 stars + 2 touch pads + 5 ordered targets + landing pad +
                    // bonus.
                    Pickups = new Pickup[23];

                    // The player starts in the air at (0.83, 1.0, 2.05), and this first hoop, star
                    // and hoop run is at the same z of 2.05.
                    Pickups[0] = new PickupHoop(new Vector3(0.09f, 1.28f, 2.05f), new Vector3(-0, -0, 0), true);
                    Pickups[1] = new PickupStar(new Vector3(-0.22f, 1.4f, 2.05f));
                    Pickups[2] = new PickupHoop(new Vector3(-0.55f, 1.28f, 2.05f), new Vector3(-0, -0, 0), true);
                    Pickups[3] = new PickupTouchPad(touchPadPos[padIndex++], -1);
                    // The ordered targets are interleaved with stars and touch pads in the array,
                    // at indices 4, 6, 8, 11 and 12.
                    Pickups[4] = new PickupTargetOrder(new Vector3(-1.56f, 1.0f, 0.2000011f), new Vector3(-0, -0, 0), false);
                    Pickups[5] = new PickupStar(new Vector3(-0.23f, 0.75f, -0.4099999f));
                    Pickups[6] = new PickupTargetOrder(new Vector3(0.32f, 1.0f, -0.85f), new Vector3(-0, -0, 0), false);
                    Pickups[7] = new PickupStar(new Vector3(-0.23f, 0.75f, -1.27f));
                    Pickups[8] = new PickupTargetOrder(new Vector3(-1.56f, 1.0f, -1.899999f), new Vector3(-0, -0, 0), false);
                    Pickups[9] = new PickupStar(new Vector3(-1.58f, 0.3f, -3.24f));
                    Pickups[10] = new PickupTouchPad(touchPadPos[padIndex++], -1);
                    Pickups[11] = new PickupTargetOrder(new Vector3(0.67f, 1.19f, -3.32f), new Vector3(-1.570796f, -0, 0), false);
                    Pickups[12] = new PickupTargetOrder(new Vector3(1.19f, 1.71f, -3.32f), new Vector3(-1.570796f, -0, 0), false);
                    // Eight hoops in a ring around roughly (0.98, 1.0, -1.9) with a radius of
                    // about 0.4. Each next hoop's first rotation component is pi/4 (0.785398) more
                    // negative, from 0 to -7pi/4, so the rotation turns 45 degrees per hoop as the
                    // position goes round.
                    Pickups[13] = new PickupHoop(new Vector3(0.98f, 1.0f, -2.31f), new Vector3(-0, -0, 0), true);
                    Pickups[14] = new PickupHoop(new Vector3(1.26f, 1.0f, -2.2f), new Vector3(-0.785398f, -0, 0), true);
                    Pickups[15] = new PickupHoop(new Vector3(1.41f, 1.0f, -1.9f), new Vector3(-1.570796f, -0, 0), true);
                    Pickups[16] = new PickupHoop(new Vector3(1.27f, 1.0f, -1.63f), new Vector3(-2.356194f, -0, 0), true);
                    Pickups[17] = new PickupHoop(new Vector3(0.98f, 1.0f, -1.52f), new Vector3(-3.141593f, -0, 0), true);
                    Pickups[18] = new PickupHoop(new Vector3(0.72f, 1.0f, -1.63f), new Vector3(-3.926991f, -0, 0), true);
                    Pickups[19] = new PickupHoop(new Vector3(0.58f, 1.0f, -1.9f), new Vector3(-4.712389f, -0, 0), true);
                    Pickups[20] = new PickupHoop(new Vector3(0.72f, 1.0f, -2.2f), new Vector3(-5.497787f, -0, 0), true);
                    Pickups[21] = new PickupLandingPad(GetLandingPadPos(GameType));
                    Pickups[22] = new PickupBonus(new Vector3(1.6f, 0.3f, 0.61f), PickupBonus.Letters.S);
                    break;

                default:
                    // 30 = 2 targets + 12 ordered hoops + 8 stars + 5 ordered targets + 2 touch
                    // pads + landing pad. There is no bonus letter, which matches the default of
                    // ChallengeTasks having no bonus flag.
                    Pickups = new Pickup[30];
                    Pickups[0] = new PickupTarget(new Vector3(-0.36f, 0.13f, -1.41f), new Vector3(-1.570796f, -0, 0), false);
                    // Four ordered hoops at y 0.5 on the corners of a rectangle (x -0.29 or 0.1, z
                    // about -2.52 or -1.93). The listed order goes from one corner to the opposite
                    // corner, then to the other two corners.
                    Pickups[1] = new PickupHoopOrder(new Vector3(-0.29f, 0.5f, -2.52f), new Vector3(-0, -0, 0), false);
                    Pickups[2] = new PickupHoopOrder(new Vector3(0.1f, 0.5f, -1.93f), new Vector3(-0, -0, 0), false);
                    Pickups[3] = new PickupHoopOrder(new Vector3(-0.29f, 0.5f, -1.94f), new Vector3(-0, -0, 0), false);
                    Pickups[4] = new PickupHoopOrder(new Vector3(0.1f, 0.5f, -2.52f), new Vector3(-0, -0, 0), false);
                    // Eight stars at y 1.2 trace a winding path from z -2.75 to -1.18.
                    Pickups[5] = new PickupStar(new Vector3(1.13f, 1.2f, -2.749999f));
                    Pickups[6] = new PickupStar(new Vector3(0.85f, 1.2f, -2.589999f));
                    Pickups[7] = new PickupStar(new Vector3(0.78f, 1.2f, -2.329999f));
                    Pickups[8] = new PickupStar(new Vector3(0.97f, 1.2f, -2.079999f));
                    Pickups[9] = new PickupStar(new Vector3(1.3f, 1.2f, -1.869999f));
                    Pickups[10] = new PickupStar(new Vector3(1.53f, 1.2f, -1.639999f));
                    Pickups[11] = new PickupStar(new Vector3(1.41f, 1.2f, -1.38f));
                    Pickups[12] = new PickupStar(new Vector3(1.11f, 1.2f, -1.18f));
                    // Five ordered targets on the line x 0.3, y 1.4. Their z values in array order
                    // are -1.37, -0.58, -1.11, -0.33 and -0.85, so array order does not follow
                    // position.
                    Pickups[13] = new PickupTargetOrder(new Vector3(0.3f, 1.4f, -1.37f), new Vector3(-0, -0, 0), false);
                    Pickups[14] = new PickupTargetOrder(new Vector3(0.3f, 1.4f, -0.58f), new Vector3(-0, -0, 0), false);
                    Pickups[15] = new PickupTargetOrder(new Vector3(0.3f, 1.4f, -1.11f), new Vector3(-0, -0, 0), false);
                    Pickups[16] = new PickupTargetOrder(new Vector3(0.3f, 1.4f, -0.33f), new Vector3(-0, -0, 0), false);
                    Pickups[17] = new PickupTargetOrder(new Vector3(0.3f, 1.4f, -0.85f), new Vector3(-0, -0, 0), false);
                    // These read the index-5 entries of GetTouchPadPos, and slots 37 and 38 hold
                    // their meshes, as in challenge 3.
                    Pickups[18] = new PickupTouchPad(touchPadPos[padIndex++], NumBaseRoomObjects + 1);
                    Pickups[19] = new PickupTouchPad(touchPadPos[padIndex++], NumBaseRoomObjects + 2);
                    Pickups[20] = new PickupTarget(new Vector3(-0.36f, 0.13f, -0.28f), new Vector3(-1.570796f, -0, 0), false);
                    // Two runs of four ordered hoops, both moving toward -x. At z 1.24 the height
                    // climbs from 0.6 to 1.2, and at z 0.6 it falls from 1.2 to 0.6.
                    Pickups[21] = new PickupHoopOrder(new Vector3(-0.09f, 0.6f, 1.24f), new Vector3(-0, -0, 0), true);
                    Pickups[22] = new PickupHoopOrder(new Vector3(-0.4f, 0.8f, 1.24f), new Vector3(-0, -0, 0), true);
                    Pickups[23] = new PickupHoopOrder(new Vector3(-0.66f, 1.0f, 1.24f), new Vector3(-0, -0, 0), true);
                    Pickups[24] = new PickupHoopOrder(new Vector3(-0.96f, 1.2f, 1.24f), new Vector3(-0, -0, 0), true);
                    Pickups[25] = new PickupHoopOrder(new Vector3(-0.08f, 1.2f, 0.6f), new Vector3(-0, -0, 0), true);
                    Pickups[26] = new PickupHoopOrder(new Vector3(-0.39f, 1.0f, 0.6f), new Vector3(-0, -0, 0), true);
                    Pickups[27] = new PickupHoopOrder(new Vector3(-0.66f, 0.8f, 0.6f), new Vector3(-0, -0, 0), true);
                    Pickups[28] = new PickupHoopOrder(new Vector3(-0.96f, 0.6f, 0.6f), new Vector3(-0, -0, 0), true);
                    Pickups[29] = new PickupLandingPad(GetLandingPadPos(GameType));
                    break;
            }
        }

        /// <summary>
        /// Public time constants numbered 1 to 5 plus a bonus value; numbers 3 and 4 share 65.
        /// </summary>
        public const float ChallengeTime1 = 40f;
        public const float ChallengeTime2 = 50f;
        public const float ChallengeTime3 = 65f;
        public const float ChallengeTime4 = 65f;
        public const float ChallengeTime5 = 80f;
        public const float ChallengeTimeBonus = 115f;

        /// <summary>
        /// Maps a challenge index to the tasks it asks for. Each mask lists the pickup kinds
        /// CreatePickups places for the same index: touch pads only from 2 up, targets only from 3
        /// up, and one bonus letter for each of challenges 0 to 4 (B, O, N, U, S), matching its
        /// PickupBonus letter.
        /// </summary>
        public static Challenge.TaskMasks ChallengeTasks(int challengeIndex)
        {
            switch (challengeIndex)
            {
                case 0: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.BonusB;
                case 1: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.BonusO;
                case 2: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.TouchPads | Challenge.TaskMasks.BonusN;
                case 3: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.TouchPads | Challenge.TaskMasks.BonusU;
                case 4: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.TouchPads | Challenge.TaskMasks.BonusS;
                // The default covers index 5 and any other index outside 0 to 4. It has no bonus
                // flag, matching the default pickup layout, which has no PickupBonus.
                default: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.Targets | Challenge.TaskMasks.TouchPads;
            }
        }

        /// <summary>
        /// Chooses the tips for each challenge. Every case includes LandingPads, and the Bonus tip
        /// appears exactly where ChallengeTasks has a bonus letter.
        /// </summary>
        public static Challenge.TipMasks ChallengeTips(int challengeIndex)
        {
            switch (challengeIndex)
            {
                // SmallHoops appears in cases 0, 1, 4 and the default, which are exactly the
                // layouts with hoops built with true as the last constructor argument; cases 2 and
                // 3 pass only false.
                case 0: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.SmallHoops;
                case 1: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.SmallHoops;
                case 2: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.TouchPads | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus;
                case 3: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.TouchPads | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus;
                // OrderTargets appears here and in the default, the only layouts that use
                // PickupTargetOrder. OrderHoops appears only in the default, the only layout with
                // PickupHoopOrder.
                case 4: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.TouchPads | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus | Challenge.TipMasks.SmallHoops | Challenge.TipMasks.OrderTargets;
                default: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.Targets | Challenge.TipMasks.TouchPads | Challenge.TipMasks.LandingPads | Challenge.TipMasks.OrderHoops | Challenge.TipMasks.SmallHoops | Challenge.TipMasks.OrderTargets;
            }
        }

        /// <summary>
        /// The number of slots CreateBaseRoomObjects fills (0 to 35). CreateRoomObjects places the
        /// landing pad right after them, and CreatePickups refers to touch pad meshes as
        /// NumBaseRoomObjects + 1 and + 2. Adding a base object therefore means raising this value,
        /// or the extra write would land in the landing pad slot.
        /// </summary>
        const int NumBaseRoomObjects = 36;
        
        /// <summary>
        /// Fills slots 0 to 35 of an already sized RoomObjects array with this room's fixed
        /// furniture, the same for every challenge and game type, and turns on MirrorEffect for the
        /// level.
        /// </summary>
        public void CreateBaseRoomObjects()
        {
            MirrorEffect = true;

            // The first four slots are the mask (FlagMasks.Mask), the sky (FlagMasks.Sky), the
            // room shell and the floor, all at the origin with no rotation.
            RoomObjects[0]  = new RoomObject(   Vector3.Zero,
                                                Vector3.Zero,
                                                ResourceMeshes.Assets.Room3RoomMask,
                                                FlagMasks.Mask);

            RoomObjects[1]  = new RoomObject(   Vector3.Zero,
                                                Vector3.Zero,
                                                ResourceMeshes.Assets.Room3Sky,
                                                FlagMasks.Sky);

            RoomObjects[2]  = new RoomObject(   Vector3.Zero,
                                                Vector3.Zero,
                                                ResourceMeshes.Assets.Room3Room);

            RoomObjects[3]  = new RoomObject(   Vector3.Zero,
                                                Vector3.Zero,
                                                ResourceMeshes.Assets.Room3Floor);

            // Objects standing on the floor are raised 0.005 in y, the same lift given to the
            // landing pad mesh.
            RoomObjects[4]  = new RoomObject(   new Vector3(0, 0.005f, 0),
                                                Vector3.Zero,
                                                ResourceMeshes.Assets.Room3Skirt);

            RoomObjects[5]  = new RoomObject(   new Vector3(0, 0.005f, 0),
                                                Vector3.Zero,
                                                ResourceMeshes.Assets.Room3Skirt2);

            RoomObjects[6]  = new RoomObject(   new Vector3(0, 0.005f, 0),
                                                Vector3.Zero,
                                                ResourceMeshes.Assets.Room3SkirtFront);

            // Rotation vectors here mostly set only the first component, to multiples of pi/2; the
            // bed uses -pi.
            RoomObjects[7]  = new RoomObject(   new Vector3(-0.941613f, 0.005f, -0.845f),
                                                new Vector3(-3.141593f, -0f, 0),
                                                ResourceMeshes.Assets.Room3Bed);

            // The same Room3Cabinet mesh is placed twice, at z -1.895 and z 0.205, with the same
            // rotation.
            RoomObjects[8]  = new RoomObject(   new Vector3(-1.61f, 0.005f, -1.895f),
                                                new Vector3(1.570796f, -0f, 0),
                                                ResourceMeshes.Assets.Room3Cabinet);

            RoomObjects[9]  = new RoomObject(   new Vector3(-1.62f, 0.005f, 0.205f),
                                                new Vector3(1.570796f, -0f, 0),
                                                ResourceMeshes.Assets.Room3Cabinet);

            RoomObjects[10] = new RoomObject(   new Vector3(-0.2256286f, 0.005f, 2.100085f),
                                                new Vector3(-3.141593f, -0f, 0),
                                                ResourceMeshes.Assets.Room3Drawers1);

            RoomObjects[11] = new RoomObject(   new Vector3(0, 0.005f, -0f),
                                                Vector3.Zero,
                                                ResourceMeshes.Assets.Room3Window);

            RoomObjects[12] = new RoomObject(   new Vector3(0.92f, 1.02f, -3.34f),
                                                new Vector3(-0, -0, 0),
                                                ResourceMeshes.Assets.Room3BookShelf);

            RoomObjects[13] = new RoomObject(   new Vector3(-1.74f, 0.005f, 1.779999f),
                                                new Vector3(1.570796f, -0, 0),
                                                ResourceMeshes.Assets.Room3TallCabinet);

            // The two rugs share a mesh and a rotation; the case-4 touch pads are placed on their
            // x line.
            RoomObjects[14] = new RoomObject(   new Vector3(-0.4f, 0.005f, 0.81f),
                                                new Vector3(1.570796f, -0, 0),
                                                ResourceMeshes.Assets.Room3Rug);

            RoomObjects[15] = new RoomObject(   new Vector3(-0.4f, 0.005f, -2.31f),
                                                new Vector3(1.570796f, -0, 0),
                                                ResourceMeshes.Assets.Room3Rug);

            RoomObjects[16] = new RoomObject(   new Vector3(-1.99f, 1.7f, -0.845f),
                                                new Vector3(1.570796f, -0, 0),
                                                ResourceMeshes.Assets.Room3Picture1);

            RoomObjects[17] = new RoomObject(   new Vector3(1.11f, 0.005f, 1.32f),
                                                new Vector3(-1.012291f, -0, 0),
                                                ResourceMeshes.Assets.Room3Chair);

            RoomObjects[18] = new RoomObject(   new Vector3(0.31f, 0.005f, -0.845f),
                                                new Vector3(-0, -0, 0),
                                                ResourceMeshes.Assets.Room3BedChest);

            // Curtains and window boxes line the wall at x about -1.92 to -1.995. Each window box
            // (z -2.425 and 0.775) lies between a pair of curtains (z -2.82 and -2.04, and z 0.48
            // and 1.17).
            RoomObjects[19] = new RoomObject(   new Vector3(-1.92f, 0, 0.48f),
                                                new Vector3(-1.570796f, -0, 0),
                                                ResourceMeshes.Assets.Room3Curtain1);

            RoomObjects[20] = new RoomObject(   new Vector3(-1.92f, 0, 1.17f),
                                                new Vector3(-1.570796f, -0, 0),
                                                ResourceMeshes.Assets.Room3Curtain2);

            RoomObjects[21] = new RoomObject(   new Vector3(-1.92f, 0, -2.819998f),
                                                new Vector3(-1.570796f, -0, 0),
                                                ResourceMeshes.Assets.Room3Curtain2);

            RoomObjects[22] = new RoomObject(   new Vector3(-1.92f, 0, -2.039999f),
                                                new Vector3(-1.570796f, -0, 0),
                                                ResourceMeshes.Assets.Room3Curtain2);

            RoomObjects[23] = new RoomObject(   new Vector3(-1.995f, 0, -2.424999f),
                                                new Vector3(-0, -0, 0),
                                                ResourceMeshes.Assets.Room3WindowBox);

            RoomObjects[24] = new RoomObject(   new Vector3(-1.995f, 0, 0.775f),
                                                new Vector3(-0, -0, 0),
                                                ResourceMeshes.Assets.Room3WindowBox);

            // The door surround and the door share one position and rotation, so the two meshes
            // line up.
            RoomObjects[25] = new RoomObject(   new Vector3(1.995f, 0.005f, -2.125f),
                                                new Vector3(-1.570796f, -0, 0),
                                                ResourceMeshes.Assets.RoomDoor1Surround);

            RoomObjects[26] = new RoomObject(   new Vector3(1.995f, 0.005f, -2.125f),
                                                new Vector3(-1.570796f, -0, 0),
                                                ResourceMeshes.Assets.RoomDoor1);

            RoomObjects[27] = new RoomObject(   new Vector3(1.59f, 0.005f, -0.44f),
                                                new Vector3(-1.570796f, -0, 0),
                                                ResourceMeshes.Assets.Room3SideTable);

            RoomObjects[28] = new RoomObject(   new Vector3(1.44f, 0.005f, -0.4f),
                                                new Vector3(0, -0, 0),
                                                ResourceMeshes.Assets.Room3SideChair);

            // The mirror frame and the glass share one transform; only the glass carries
            // FlagMasks.Mirror.
            RoomObjects[29] = new RoomObject(   new Vector3(1.995f, 0.005f, -0.44f),
                                                new Vector3(0, 0, 0),
                                                ResourceMeshes.Assets.Room3Mirror);

            RoomObjects[30] = new RoomObject(   new Vector3(1.995f, 0.005f, -0.44f),
                                                new Vector3(0, 0, 0),
                                                ResourceMeshes.Assets.Room3MirrorGlass,
                                                FlagMasks.Mirror);

            RoomObjects[31] = new RoomObject(   new Vector3(-0.6f, 0.005f, -3.424014f),
                                                new Vector3(-0, -0, 0),
                                                ResourceMeshes.Assets.Room3Drawers2);

            // The ceiling light hangs at y 2.245.
            RoomObjects[32] = new RoomObject(   new Vector3(0, 2.245f, -0),
                                                new Vector3(-0, -0, 0),
                                                ResourceMeshes.Assets.Room3Light);

            // Three copies of RoomPicture1 carry FlagMasks.Colours, and each gets its own colour
            // through SetColours right after construction.
            RoomObjects[33] = new RoomObject(   new Vector3(-0.7f, 1.55f, 2.32f),
                                                new Vector3(-3.141593f, 0.041888f, 0),
                                                ResourceMeshes.Assets.RoomPicture1,
                                                FlagMasks.Colours);
            // The first colour is built from channel values in 0 to 255 divided by 255, for
            // example 213f / 255 ≈ 0.835; the f suffix keeps this a float division. The other
            // three colour arguments are zero.
            RoomObjects[33].SetColours(         new Vector3(213f / 255, 175f / 255, 174f / 255),
                                                Vector3.Zero,
                                                Vector3.Zero,
                                                Vector3.Zero);

            // Same height and rotation as slot 33, placed at x 0.7 instead of -0.7.
            RoomObjects[34] = new RoomObject(   new Vector3(0.7f, 1.55f, 2.32f),
                                                new Vector3(-3.141593f, 0.041888f, 0),
                                                ResourceMeshes.Assets.RoomPicture1,
                                                FlagMasks.Colours);

            RoomObjects[34].SetColours(         new Vector3(221f / 255, 183f / 255, 118f / 255),
                                                Vector3.Zero,
                                                Vector3.Zero,
                                                Vector3.Zero);

            // This copy is on the x 1.97 wall and uses -pi/2 in the first rotation component
            // instead of -pi.
            RoomObjects[35] = new RoomObject(   new Vector3(1.97f, 1.55f, 1.05f),
                                                new Vector3(-1.570796f, 0.069813f, 0),
                                                ResourceMeshes.Assets.RoomPicture1,
                                                FlagMasks.Colours);
            RoomObjects[35].SetColours(         new Vector3(207f / 255, 180f / 255, 73f / 255),
                                                Vector3.Zero,
                                                Vector3.Zero,
                                                Vector3.Zero);

        }


        
    }
}
