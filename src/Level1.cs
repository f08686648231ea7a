/*
 * Defines one room level with six challenge setups, 0 to 5, where any index past 4 falls back to
 * the last layout. Each challenge index picks a player start, a landing pad position, a set of
 * pickups, and the task and tip flags for that challenge. CreateRoomObjects builds the fixed
 * furniture through CreateBaseRoomObjects and, in Normal games, adds a landing pad mesh at the
 * spot the landing pad pickup uses, so both methods read GetLandingPadPos. The challenge index is
 * read from the game's current details, so it must be set before room objects and pickups are
 * created.
 */
using Microsoft.Xna.Framework;

namespace SelteRa
{
    //
    // Level1 (Challenge1) Class
    //
    // Level 1 data
    //
    public class Level1 : Level
    {
        /// <summary>
        /// Target times in seconds, one constant for each of challenges 0 to 4, followed by a
        /// separate bonus time.
        /// </summary>
        public const float ChallengeTime1 = 22.0f;                      //Good Seconds
        public const float ChallengeTime2 = 37.0f;
        public const float ChallengeTime3 = 31.0f;
        public const float ChallengeTime4 = 33.0f;
        public const float ChallengeTime5 = 45.0f;

        public const float ChallengeTimeBonus = 65.0f;

        /// <summary>
        /// Count of the fixed furniture slots that CreateBaseRoomObjects fills, indices 0 to 22.
        /// The slot after them is kept for the landing pad mesh.
        /// </summary>
        private const int NumBaseRoomObjects = 23;

        //
        // Place and Angle and Land pad altitude values
        //
        public override Vector3 GetShadowPos()
        {
            // Fixed for every challenge; the challenge index plays no part.
            return new Vector3(-0.5f, 3.0f, 0.4f);
        }

        /// <summary>
        /// Challenges 0 to 4 each get a fixed spot, and any other index, including 5, starts on the
        /// TV table. Angles are in radians, mostly plus or minus PiOver2, with 0 and 2.13 as the
        /// exceptions.
        /// </summary>
        public override void GetPlayerStart(int challengeIndex, out Vector3 pos, out float angle, out bool inAir)
        {
            switch (challengeIndex)
            {
                case 0:
                    pos = new Vector3(0.91f, 0, -1.65f);                //Spawn 1.65 in front but upright
                    angle = -MathHelper.PiOver2;
                    inAir = false;
                    break;
                case 1:
                    pos = new Vector3(0.63f, 0.332f, 0.95f);            //Sit in Park
                    angle = MathHelper.PiOver2;
                    inAir = false;
                    break;
                case 2:
                    pos = new Vector3(-0.16f, 0.472f, -0.43f);          //Sat ontable full height in dining area
                    angle = -MathHelper.PiOver2;
                    inAir = false;
                    break;
                case 3:
                    pos = new Vector3(-1.24f, 0, 0.93f);                //Spawn next to vent just in the dark (220h)
                    angle = 0;
                    inAir = false;                                      //Vent beating could cause an inair event
                    break;
                case 4:
                    pos = new Vector3(-0.49f, 0.5f, 1.42f);
                    angle = 2.13f;

                    // This is the only start with inAir set, which matches its raised spawn height
                    // of 0.5.
                    inAir = true;
                    break;
                default:
                    pos = new Vector3(-0.25f, 0.472f, -0.07f);          //On TV table
                    angle = 0;
                    inAir = false;
                    break;
            }
        }

        //
        // Get base landing pad pos
        //
        private Vector3 GetLandingPadPos(int challengeIndex)
        {
            // One pad per challenge; index 5 and above use the default. The pads for 0, 2, 3 and
            // the default share X 0.91 and differ only along Z.
            switch (challengeIndex)
            {
                // The pad for challenge 0 lies straight ahead of its start. Both share X 0.91,
                // with the start at Z -1.65, the pad at Z 0.0 and the three stars in between.
                case 0: return new Vector3(0.91f, 0.025f, -0.0f); //TV Parking
                case 1: return new Vector3(-0.50f, 0.0f + 0.00f, 1.37f); //Next to vent
                case 2: return new Vector3(0.91f, 0.025f, -0.26f); //Bookcase
                case 3: return new Vector3(0.91f, 0.0f, -1.59f); //Last landing pad of toss 1
                case 4: return new Vector3(0.618f + 0.0f, 0.335f + 0.000f, 0.94f); //Table next to air source
                default: return new Vector3(0.91f, 0.02f, -1.40f); //Last landing pad of toss 2
            }
        }

        //
        // Create level room (non interactive stuff on this level)
        //
        public override void CreateRoomObjects()
        {
            // This index decides where the landing pad mesh goes and must already be set in
            // GameDetails.
            int challengeIndex = Program.Game.GameDetails.ChallengeIndex;
            // One extra slot, index 23, after the fixed furniture, used for the landing pad mesh.
            int numRoomObjects = NumBaseRoomObjects + 1;
            RoomObjects = new RoomObject[numRoomObjects];
            // Every slot is cleared first, so slot 23 stays null when the game type is not Normal.
            // Any code that walks RoomObjects must allow for that null.
            for (int i = 0; i < numRoomObjects; i++)
            {
                RoomObjects[i] = null;
            }

            //Create base stuff
            CreateBaseRoomObjects();

            //Free Flight object
            if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Normal)
            {
                // The mesh sits 0.005 above the pad pickup's position. For challenge 0 the pickup
                // is at height 0.025 and the mesh at 0.030.
                RoomObjects[NumBaseRoomObjects + 0] =
                    new RoomObject(GetLandingPadPos(challengeIndex) + new Vector3(0.0f, 0.005f, 0.0f),
                                   Vector3.Zero,
                                   ResourceMeshes.Assets.LandingPad);
            }
        }

        //
        // Create pickups
        //
        public override void CreatePickups()
        {
            // Each case allocates an array sized to its own pickups, and every layout holds one
            // PickupLandingPad at GetLandingPadPos for the same index. Challenges 0 to 4 put a
            // bonus letter last, spelling B, O, N, U, S across them.
            int challengeIndex = Program.Game.GameDetails.ChallengeIndex;

            switch (challengeIndex)
            {
                case 0:
                    // Three stars in a line at X 0.91 and height 0.5, about 0.37 apart along Z,
                    // leading toward the pad at Z 0.0.
                    Pickups = new Pickup[5];
                    Pickups[0] = new PickupStar(new Vector3(0.91f, 0.5f, -1.19f));
                    Pickups[1] = new PickupStar(new Vector3(0.91f, 0.5f, -0.81f));
                    Pickups[2] = new PickupStar(new Vector3(0.91f, 0.5f, -0.45f));
                    Pickups[3] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[4] = new PickupBonus(new Vector3(-0.14f, 0.67f, -0.07f), PickupBonus.Letters.B);
                    break;
                case 1:
                    // Two rows of four stars, one at X 0.63 and height 0.7, the other at X -0.76
                    // and height 1.05, each spaced 0.38 along Z.
                    Pickups = new Pickup[10];
                    Pickups[0] = new PickupStar(new Vector3(0.63f, 0.7f, -0.16f));
                    Pickups[1] = new PickupStar(new Vector3(0.63f, 0.7f, -0.54f));
                    Pickups[2] = new PickupStar(new Vector3(0.63f, 0.7f, -0.92f));
                    Pickups[3] = new PickupStar(new Vector3(0.63f, 0.7f, -1.30f));
                    Pickups[4] = new PickupStar(new Vector3(-0.76f, 1.05f, -0.57f));
                    Pickups[5] = new PickupStar(new Vector3(-0.76f, 1.05f, -0.19f));
                    Pickups[6] = new PickupStar(new Vector3(-0.76f, 1.05f, 0.19f));
                    Pickups[7] = new PickupStar(new Vector3(-0.76f, 1.05f, 0.57f));
                    Pickups[8] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[9] = new PickupBonus(new Vector3(1.47f, 0.33f, -1.95f), PickupBonus.Letters.O);
                    break;
                case 2:
                    // Four hoops in a row, 0.3 apart along Z at height 0.8. There are no stars
                    // here, which matches the Hoops-only task mask for index 2.
                    Pickups = new Pickup[6];
                    Pickups[0] = new PickupHoop(new Vector3(-0.16f, 0.8f, 0.37f), new Vector3(-1.577778f, 0, 0), false);
                    Pickups[1] = new PickupHoop(new Vector3(-0.16f, 0.8f, 0.67f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[2] = new PickupHoop(new Vector3(-0.16f, 0.8f, 0.97f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[3] = new PickupHoop(new Vector3(-0.16f, 0.8f, 1.27f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[4] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[5] = new PickupBonus(new Vector3(0.05f, 0.33f, 1.65f), PickupBonus.Letters.N);
                    break;
                case 3:
                    Pickups = new Pickup[8];
                    // The four hoop rotations step by a third of PiOver2 (0, 0.33333, 0.66666, 1),
                    // a quarter turn in all. Over the same hoops the positions curve from Z 0.96
                    // round onto the line X 0.90.
                    Pickups[0] = new PickupHoop(new Vector3(-0.16f, 0.74f, 0.96f), new Vector3(MathHelper.PiOver2 * -0.00f, 0, 0), false);
                    Pickups[1] = new PickupHoop(new Vector3(0.46f, 0.74f, 0.94f), new Vector3(MathHelper.PiOver2 * 0.33333f, 0, 0), false);
                    Pickups[2] = new PickupHoop(new Vector3(0.90f, 0.74f, 0.60f), new Vector3(MathHelper.PiOver2 * 0.66666f, 0,0), false);
                    Pickups[3] = new PickupHoop(new Vector3(0.90f, 0.74f, -0.02f), new Vector3(MathHelper.PiOver2, 0, 0), false);
                    Pickups[4] = new PickupStar(new Vector3(0.90f, 0.74f, -0.52f));
                    Pickups[5] = new PickupStar(new Vector3(0.90f, 0.74f, -1.00f));
                    Pickups[6] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[7] = new PickupBonus(new Vector3(1.43f, 1.39f, -0.21f), PickupBonus.Letters.U);
                    break;
                case 4:
                    // Five stars bend round a corner at height 0.91. Then four hoops run along X
                    // 0.91 at height 0.74, with the middle two raised to 0.90.
                    Pickups = new Pickup[11];
                    Pickups[0] = new PickupStar(new Vector3(-1.37f, 0.91f, 0.02f));
                    Pickups[1] = new PickupStar(new Vector3(-1.37f, 0.91f, -0.53f));
                    Pickups[2] = new PickupStar(new Vector3(-1.37f, 0.91f, -1.00f));
                    Pickups[3] = new PickupStar(new Vector3(-1.07f, 0.91f, -1.29f));
                    Pickups[4] = new PickupStar(new Vector3(-0.63f, 0.91f, -1.29f));
                    Pickups[5] = new PickupHoop(new Vector3(0.91f, 0.74f, -1.25f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[6] = new PickupHoop(new Vector3(0.92f, 0.90f, -0.79f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[7] = new PickupHoop(new Vector3(0.91f, 0.90f, -0.34f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[8] = new PickupHoop(new Vector3(0.91f, 0.74f, 0.11f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    Pickups[9] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    Pickups[10] = new PickupBonus(new Vector3(-1.65f, 1.91f, 1.40f), PickupBonus.Letters.S);
                    break;
                // Index 5 and any higher index share this layout. It is the only one without a
                // bonus letter, in line with the default branches of ChallengeTasks and
                // ChallengeTips.
                case 5:
                default:
                    Pickups = new Pickup[14];
                    Pickups[0] = new PickupStar(new Vector3(0.91f, 0.56f, -0.07f));
                    Pickups[1] = new PickupStar(new Vector3(0.91f, 0.90f, -0.07f));
                    Pickups[2] = new PickupHoop(new Vector3(1.30f, 0.8f, -0.92f), new Vector3(-MathHelper.PiOver2, 0, 0), false);
                    // Hoops 2 to 5 mirror challenge 3's turn. Their rotation goes from -PiOver2 to
                    // 0 in thirds while their positions round the corner from X 1.30 to Z -2.04.
                    Pickups[3] = new PickupHoop(new Vector3(1.21f, 0.96f, -1.46f), new Vector3(-MathHelper.PiOver2 * 0.66666f, 0, 0), false);
                    Pickups[4] = new PickupHoop(new Vector3(0.90f, 0.96f, -1.88f), new Vector3(-MathHelper.PiOver2 * 0.33333f, 0, 0), false);
                    Pickups[5] = new PickupHoop(new Vector3(0.48f, 0.8f, -2.04f), new Vector3(-MathHelper.PiOver2 * 0.00f, 0, 0), false);
                    Pickups[6] = new PickupStar(new Vector3(-0.76f, 0.29f, -0.19f));
                    Pickups[7] = new PickupStar(new Vector3(-0.76f, 0.29f, 0.28f));
                    Pickups[8] = new PickupStar(new Vector3(-0.76f, 0.29f, 0.83f));
                    Pickups[9] = new PickupHoop(new Vector3(-0.25f, 0.76f, 1.25f), new Vector3(MathHelper.PiOver2 * 0.00f, 0, 0), false);
                    Pickups[10] = new PickupHoop(new Vector3(-0.25f, 1.23f, 1.25f), new Vector3(MathHelper.PiOver2 * 0.00f, 0, 0), false);
                    Pickups[11] = new PickupStar(new Vector3(0.63f, 0.53f, 0.94f));
                    Pickups[12] = new PickupStar(new Vector3(1.15f, 0.71f, 1.24f));
                    Pickups[13] = new PickupLandingPad(GetLandingPadPos(challengeIndex));
                    break;
            }
        }

        //
        // Challenge tasks
        //
        public static Challenge.TaskMasks ChallengeTasks(int challengeIndex)
        {
            // Builds the task flags for each challenge. The star and hoop flags follow the pickups
            // each layout holds, and the bonus flag names the letter placed there.
            switch (challengeIndex)
            {
                case 0: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.BonusB;
                case 1: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.BonusO;
                case 2: return Challenge.TaskMasks.Hoops | Challenge.TaskMasks.BonusN;
                case 3: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.BonusU;
                case 4: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops | Challenge.TaskMasks.BonusS;
                default: return Challenge.TaskMasks.Stars | Challenge.TaskMasks.Hoops;
            }
        }

        //
        // Challenge tips
        //
        public static Challenge.TipMasks ChallengeTips(int challengeIndex)
        {
            // Every challenge includes the landing pad tip. The Bonus tip is left out only in the
            // default case, which has no bonus pickup.
            switch (challengeIndex)
            {
                case 0: return Challenge.TipMasks.Stars | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus;
                case 1: return Challenge.TipMasks.Stars | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus;
                case 2: return Challenge.TipMasks.Hoops | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus;
                case 3: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus;
                case 4: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.LandingPads | Challenge.TipMasks.Bonus;
                default: return Challenge.TipMasks.Stars | Challenge.TipMasks.Hoops | Challenge.TipMasks.LandingPads;
            }
        }

        //---------------------------------------------------------------------------
        // Create base room objects used for all challenges
        //
        public void CreateBaseRoomObjects()
        {
            // Needs RoomObjects allocated with at least NumBaseRoomObjects slots, which
            // CreateRoomObjects does before calling. The sky is the only object given
            // FlagMasks.Sky.
            RoomObjects[0] =
                new RoomObject(Vector3.Zero,
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Sky,
                               FlagMasks.Sky);
            RoomObjects[1] =
                new RoomObject(Vector3.Zero,
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Room);
            RoomObjects[2] =
                new RoomObject(Vector3.Zero,
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Floor);
            // From here on, furniture is set 0.005 above the zero height used by the sky, room and
            // floor meshes unless it is given its own position.
            RoomObjects[3] =
                new RoomObject(new Vector3(0.0f, 0.005f, 0.0f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Skirt);
            RoomObjects[4] =
                new RoomObject(new Vector3(0.0f, 0.005f, 0.0f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1SkirtFront);
            RoomObjects[5] =
                new RoomObject(new Vector3(0.0f, 0.005f, 0.0f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Chair1);
            // The second chair is the only base piece given both its own position and its own
            // rotation. Its Z adds 0.165 to 0.97, giving 1.135.
            RoomObjects[6] =
                new RoomObject(new Vector3(0.93f, 0.005f, 0.97f + 0.165f),
                               new Vector3(-0.558505f, 0, 0),
                               ResourceMeshes.Assets.Room1Chair2);
            RoomObjects[7] =
                new RoomObject(Vector3.Zero,
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Window);
            RoomObjects[8] =
                new RoomObject(Vector3.Zero,
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1WindowBlind);
            RoomObjects[9] =
                new RoomObject(new Vector3(0.0f, 0.005f, 0.0f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Table);
            RoomObjects[10] =
                new RoomObject(new Vector3(0.0f, 0.005f, 0.0f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1TVTable);
            RoomObjects[11] =
                new RoomObject(new Vector3(0.0f, 0.005f, 0.0f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Bookcase);
            RoomObjects[12] =
                new RoomObject(new Vector3(0.0f, 0.005f, 0.0f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Lamp);
            RoomObjects[13] =
                new RoomObject(new Vector3(0.0f, 0.005f, 0.0f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Rug);
            // Both curtains use one mesh, placed at X plus and minus 1.638724 with the same Z.
            RoomObjects[14] =
                new RoomObject(new Vector3(-1.638724f, 0.000f, 2.039242f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Curtain);
            RoomObjects[15] =
                new RoomObject(new Vector3(1.638724f, 0.000f, 2.039242f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.Room1Curtain);
            // Three copies of one picture mesh hang at the same X, height and rotation. They
            // differ only in Z and in the colour passed to SetColours, and each has
            // FlagMasks.Colours set.
            RoomObjects[16] =
                new RoomObject(new Vector3(-1.9824f, 1.55f, -1.45f),
                               new Vector3(MathHelper.PiOver2, 0.0418879f, 0.0f),
                               ResourceMeshes.Assets.RoomPicture1,
                               FlagMasks.Colours);
            // For every picture only the first of the four colour vectors is non-zero.
            RoomObjects[16].SetColours(new Vector3(0.8352941f, 0.6862745f, 0.68235296f),
                                       Vector3.Zero,
                                       Vector3.Zero,
                                       Vector3.Zero);
            RoomObjects[17] =
                new RoomObject(new Vector3(-1.9824f, 1.55f, 0.1532667f),
                               new Vector3(MathHelper.PiOver2, 0.0418879f, 0.0f),
                               ResourceMeshes.Assets.RoomPicture1,
                               FlagMasks.Colours);
            RoomObjects[17].SetColours(new Vector3(0.8666667f, 0.7176471f, 0.4627451f),
                                       Vector3.Zero,
                                       Vector3.Zero,
                                       Vector3.Zero);
            RoomObjects[18] =
                new RoomObject(new Vector3(-1.9824f, 1.55f, -0.65f),
                               new Vector3(MathHelper.PiOver2, 0.0418879f, 0.0f),
                               ResourceMeshes.Assets.RoomPicture1,
                               FlagMasks.Colours);
            RoomObjects[18].SetColours(new Vector3(0.8117647f, 0.7058824f, 0.28627452f),
                                       Vector3.Zero,
                                       Vector3.Zero,
                                       Vector3.Zero);
            // The door and its surround share one position so the two meshes line up.
            RoomObjects[19] =
                new RoomObject(new Vector3(0.7488647f, 0.005f, -2.475f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.RoomDoor1);
            RoomObjects[20] =
                new RoomObject(new Vector3(0.7488647f, 0.005f, -2.475f),
                               Vector3.Zero,
                               ResourceMeshes.Assets.RoomDoor1Surround);
            // The TV and the clock share a rotation of -PiOver2 and both sit near X 2.0.
            RoomObjects[21] =
                new RoomObject(new Vector3(1.92558f, 1.375f, -0.205f),
                               new Vector3(-MathHelper.PiOver2, 0, 0),
                               ResourceMeshes.Assets.Room1TV);
            RoomObjects[22] =
                new RoomObject(new Vector3(2.0f, 1.5f, 1.5f),
                               new Vector3(-MathHelper.PiOver2, 0, 0),
                               ResourceMeshes.Assets.Room1Clock);
        }
    }
}
