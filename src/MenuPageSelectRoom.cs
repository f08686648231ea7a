/*
 * Runs the room-selection menu page. It shows a 3D view of five furnished rooms set on three
 * levels (y 0, 2.6 and 5.2), and the camera glides to a viewpoint for the highlighted room. Beside
 * the view it draws a details panel for that room, or a locked notice with unlock text. The
 * constructor builds all scene data once: five meshless marker objects, whose matrices give each
 * room's camera points, and five room object sets placed by fixed offsets. Reset refreshes the
 * lock greying and can snap the camera. Update moves the camera each frame, DrawView picks which
 * rooms to draw and in what order from the camera position, and Draw renders the HUD for the
 * active option.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    /// <summary>
    /// Menu page whose five options are never drawn as text. The page shows the choice through the
    /// camera view, the room name image and side arrows, and ActiveOption indexes every per-room
    /// array in the class.
    /// </summary>
    public class MenuPageSelectRoom : MenuPage
    {
        /// <summary>
        /// The values index Options in the constructor. Through ActiveOption they also line up with
        /// Program.Game.Rooms, the marker objects and the three camera point arrays, so the order
        /// here must match all of them.
        /// </summary>
        public enum Items
        {
            Room1,
            Room2,
            Room3,
            Room4,
            Room5
        }

        /// <summary>
        /// HUD anchor points built in the constructor and refreshed at the start of each Update, so
        /// Draw places text and sprites against up-to-date screen positions.
        /// </summary>
        private HUDReference referenceName;
        private HUDReference referenceDetails;
        private HUDReference referenceArrowLeft;
        private HUDReference referenceArrowRight;
        private HUDReference referenceLocked;
        private HUDReference referenceUnlock;

        /// <summary>
        /// Holds five meshless marker objects, one per room and in option order. Only their
        /// matrices are read, to derive the camera points in the constructor.
        /// </summary>
        private LevelStatic levelStatic;
        /// <summary>
        /// Furnished scenes for each room, filled once in the constructor. DrawView renders them,
        /// and the read-only properties below expose them.
        /// </summary>
        private LevelStatic levelStaticRoom1;
        private LevelStatic levelStaticRoom2;
        private LevelStatic levelStaticRoom3;
        private LevelStatic levelStaticRoom4;
        private LevelStatic levelStaticRoom5;

        public LevelStatic LevelStaticRoom1
        {
            get { return levelStaticRoom1; }
        }
        public LevelStatic LevelStaticRoom2
        {
            get { return levelStaticRoom2; }
        }
        public LevelStatic LevelStaticRoom3
        {
            get { return levelStaticRoom3; }
        }
        public LevelStatic LevelStaticRoom4
        {
            get { return levelStaticRoom4; }
        }
        public LevelStatic LevelStaticRoom5
        {
            get { return levelStaticRoom5; }
        }

        /// <summary>
        /// Per-room camera targets, indexed by option and computed once from the marker matrices: a
        /// look-at point, a normal viewing position and a closer zoom position.
        /// </summary>
        private Vector3[] lookAtPoints;
        private Vector3[] posPoints;
        private Vector3[] posZoomPoints;
        /// <summary>
        /// The current values are the eased camera state actually sent to the camera. The new
        /// values are the targets for the active option, and SetCamera moves the current values
        /// toward them.
        /// </summary>
        private Vector3 lookAtPoint;
        private Vector3 newLookAtPoint;
        private Vector3 posPoint;
        private Vector3 newPosPoint;

        /// <summary>
        /// Fills exactly 19 slots, so the caller must pass an array of at least that length. Each
        /// object's world position is the room offset plus a local position. The second vector
        /// holds angles such as 1.570796, a quarter turn in radians.
        /// </summary>
        private void CreateRoom1Objects(LevelStatic.RoomObject[] roomObjects, Vector3 offset)
        {
            // Pieces at a zero local position sit exactly at the room offset. Furniture is raised
            // 0.005 so that it sits just above the floor meshes at y 0.
            roomObjects[0] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1FloorBlack);
            roomObjects[1] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1Room);
            roomObjects[2] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1Floor);
            roomObjects[3] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1Skirt);
            // The door surround and the door share one position and angle, so the door sits inside
            // its frame.
            roomObjects[4] = new LevelStatic.RoomObject(offset + new Vector3(0.748865f, 0.005f, -2.475000f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.RoomDoor1Surround);
            roomObjects[5] = new LevelStatic.RoomObject(offset + new Vector3(0.748865f, 0.005f, -2.475000f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.RoomDoor1);
            roomObjects[6] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1Table);
            roomObjects[7] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1Chair1);
            roomObjects[8] = new LevelStatic.RoomObject(offset + new Vector3(0.93f, 0.005f, 1.134999f), new Vector3(-0.558505f, -0.0f, 0.0f), ResourceMeshes.Assets.Room1Chair2);
            roomObjects[9] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1Table);
            roomObjects[10] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1TVTable);
            roomObjects[11] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1Bookcase);
            roomObjects[12] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1Lamp);
            roomObjects[13] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room1Rug);
            roomObjects[14] = new LevelStatic.RoomObject(offset + new Vector3(1.925580f, 1.375f, -0.205000f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room1TV);
            roomObjects[15] = new LevelStatic.RoomObject(offset + new Vector3(2.0f, 1.5f, 1.5f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room1Clock, Level.FlagMasks.NoShadow);
            // The three pictures share the RoomPicture1 mesh and the same angles. They differ only
            // in z position and in the tint that SetColours applies, which the Colours flag
            // enables.
            roomObjects[16] = new LevelStatic.RoomObject(offset + new Vector3(-1.9824f, 1.55f, -1.450000f), new Vector3(1.570796f, 0.041888f, 0.0f), ResourceMeshes.Assets.RoomPicture1, Level.FlagMasks.Colours);
            roomObjects[16].SetColours(new Vector3(0.8352941f, 0.6862745f, 0.68235296f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            roomObjects[17] = new LevelStatic.RoomObject(offset + new Vector3(-1.9824f, 1.55f, 0.153267f), new Vector3(1.570796f, 0.041888f, 0.0f), ResourceMeshes.Assets.RoomPicture1, Level.FlagMasks.Colours);
            roomObjects[17].SetColours(new Vector3(0.8666667f, 0.7176471f, 0.4627451f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            roomObjects[18] = new LevelStatic.RoomObject(offset + new Vector3(-1.9824f, 1.55f, -0.65f), new Vector3(1.570796f, 0.041888f, 0.0f), ResourceMeshes.Assets.RoomPicture1, Level.FlagMasks.Colours);
            roomObjects[18].SetColours(new Vector3(0.8117647f, 0.7058824f, 0.28627452f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
        }

        /// <summary>
        /// Fills exactly 26 slots. This room has no separate black floor piece, and most of the
        /// kitchen units sit at a zero local position.
        /// </summary>
        private void CreateRoom2Objects(LevelStatic.RoomObject[] roomObjects, Vector3 offset)
        {
            roomObjects[0] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Room);
            roomObjects[1] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2FloorTiles);
            roomObjects[2] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Skirt);
            // Reuses the shared RoomClock mesh, given a green tint through the Colours flag and
            // SetColours.
            roomObjects[3] = new LevelStatic.RoomObject(offset + new Vector3(-2.5f, 1.65f, -1.0f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.RoomClock, Level.FlagMasks.Colours);
            roomObjects[3].SetColours(new Vector3(0.47058824f, 0.89411765f, 0.47058824f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            // Two light shades sit 1.5 apart along z, at -0.75 and 0.75.
            roomObjects[4] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, -0.75f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2LightShade);
            roomObjects[5] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.75f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2LightShade);
            roomObjects[6] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cooker);
            roomObjects[7] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Extractor);
            roomObjects[8] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Microwave);
            roomObjects[9] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Fridge);
            roomObjects[10] = new LevelStatic.RoomObject(offset + new Vector3(-0.625f, 0.005f, 0.0f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room2Island);
            roomObjects[11] = new LevelStatic.RoomObject(offset + new Vector3(-1.2f, 0.005f, -0.325f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room2Chair);
            roomObjects[12] = new LevelStatic.RoomObject(offset + new Vector3(-1.2f, 0.005f, 0.325f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room2Chair);
            // The door and its surround are turned 1.570796 the other way from the room 1 door,
            // with matching positions.
            roomObjects[13] = new LevelStatic.RoomObject(offset + new Vector3(-2.5f, 0.005f, 0.7f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.RoomDoor1);
            roomObjects[14] = new LevelStatic.RoomObject(offset + new Vector3(-2.5f, 0.005f, 0.7f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.RoomDoor1Surround);
            roomObjects[15] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet1);
            roomObjects[16] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet2);
            roomObjects[17] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet3);
            roomObjects[18] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet4);
            roomObjects[19] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet5);
            roomObjects[20] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet6);
            roomObjects[21] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet7);
            roomObjects[22] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet8);
            roomObjects[23] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet9);
            roomObjects[24] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet10);
            roomObjects[25] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room2Cabinet11);
        }

        /// <summary>
        /// Fills exactly 27 slots, from the base floor, shell and skirt through the furniture to
        /// the ceiling light at y 2.245.
        /// </summary>
        private void CreateRoom3Objects(LevelStatic.RoomObject[] roomObjects, Vector3 offset)
        {
            roomObjects[0] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room3FloorBlack);
            roomObjects[1] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room3Room);
            roomObjects[2] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room3Floor);
            roomObjects[3] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room3Skirt);
            // The bed is turned a half turn (3.141593).
            roomObjects[4] = new LevelStatic.RoomObject(offset + new Vector3(-0.941613f, 0.005f, -0.896062f), new Vector3(-3.141593f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Bed);
            roomObjects[5] = new LevelStatic.RoomObject(offset + new Vector3(-1.61f, 0.005f, -1.962252f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Cabinet);
            roomObjects[6] = new LevelStatic.RoomObject(offset + new Vector3(-1.62f, 0.005f, 0.13f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Cabinet);
            roomObjects[7] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.005f, -0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room3Window);
            roomObjects[8] = new LevelStatic.RoomObject(offset + new Vector3(0.92f, 1.02f, -3.339999f), new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3BookShelf);
            roomObjects[9] = new LevelStatic.RoomObject(offset + new Vector3(-1.74f, 0.005f, 1.779999f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3TallCabinet);
            roomObjects[10] = new LevelStatic.RoomObject(offset + new Vector3(-0.4f, 0.005f, 0.76f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Rug);
            roomObjects[11] = new LevelStatic.RoomObject(offset + new Vector3(-1.99f, 1.7f, -0.92f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Picture1);
            roomObjects[12] = new LevelStatic.RoomObject(offset + new Vector3(1.11f, 0.005f, 1.32f), new Vector3(-1.012291f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Chair);
            roomObjects[13] = new LevelStatic.RoomObject(offset + new Vector3(0.31f, 0.005f, -0.89f), new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3BedChest);
            // Three of the four curtains reuse the Room3Curtain2 mesh and differ only in z
            // position along the same wall at x -1.92.
            roomObjects[14] = new LevelStatic.RoomObject(offset + new Vector3(-1.92f, 0.0f, 0.48f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Curtain1);
            roomObjects[15] = new LevelStatic.RoomObject(offset + new Vector3(-1.92f, 0.0f, 1.17f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Curtain2);
            roomObjects[16] = new LevelStatic.RoomObject(offset + new Vector3(-1.92f, 0.0f, -2.819998f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Curtain2);
            roomObjects[17] = new LevelStatic.RoomObject(offset + new Vector3(-1.92f, 0.0f, -2.039999f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Curtain2);
            roomObjects[18] = new LevelStatic.RoomObject(offset + new Vector3(-1.995f, 0.0f, -2.424999f), new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3WindowBox);
            roomObjects[19] = new LevelStatic.RoomObject(offset + new Vector3(-1.995f, 0.0f, 0.775f), new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3WindowBox);
            // The door and surround carry the NoShadow flag here, unlike the room 1 and 2 doors.
            roomObjects[20] = new LevelStatic.RoomObject(offset + new Vector3(1.995f, 0.005f, -2.125f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.RoomDoor1Surround, Level.FlagMasks.NoShadow);
            roomObjects[21] = new LevelStatic.RoomObject(offset + new Vector3(1.995f, 0.005f, -2.125f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.RoomDoor1, Level.FlagMasks.NoShadow);
            roomObjects[22] = new LevelStatic.RoomObject(offset + new Vector3(1.59f, 0.005f, -0.44f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3SideTable);
            roomObjects[23] = new LevelStatic.RoomObject(offset + new Vector3(1.44f, 0.005f, -0.4f), new Vector3(0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3SideChair);
            roomObjects[24] = new LevelStatic.RoomObject(offset + new Vector3(1.995f, 0.005f, -0.44f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room3Mirror);
            roomObjects[25] = new LevelStatic.RoomObject(offset + new Vector3(-0.6f, 0.005f, -3.424014f), new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Drawers2);
            roomObjects[26] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 2.245f, -0.0f), new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3Light);
        }

        /// <summary>
        /// Fills exactly 21 slots. Unlike rooms 1 and 3, the floor comes before the room shell in
        /// this list.
        /// </summary>
        private void CreateRoom4Objects(LevelStatic.RoomObject[] roomObjects, Vector3 offset)
        {
            roomObjects[0] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4FloorBlack);
            roomObjects[1] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4Floor);
            roomObjects[2] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4Room);
            roomObjects[3] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4Skirt);
            // Two copies of the Room4Picture2 mesh, 0.6 apart in x, with the same angles.
            roomObjects[4] = new LevelStatic.RoomObject(offset + new Vector3(0.35f, 1.57f, -0.251580f), new Vector3(-0.0f, 0.069813f, 0.0f), ResourceMeshes.Assets.Room4Picture2);
            roomObjects[5] = new LevelStatic.RoomObject(offset + new Vector3(-0.25f, 1.57f, -0.251580f), new Vector3(-0.0f, 0.069813f, 0.0f), ResourceMeshes.Assets.Room4Picture2);
            roomObjects[6] = new LevelStatic.RoomObject(offset + new Vector3(-1.1f, 1.3f, -0.13f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4BookShelf1);
            roomObjects[7] = new LevelStatic.RoomObject(offset + new Vector3(-0.671494f, 0.005f, -0.05f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4Bin);
            roomObjects[8] = new LevelStatic.RoomObject(offset + new Vector3(-1.3f, 1.305f, -0.02f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4Book1);
            // Two child chairs use one mesh; the second is turned by 1.937315 to face the table at
            // (0.08, 0, 1.2).
            roomObjects[9] = new LevelStatic.RoomObject(offset + new Vector3(0.07f, 0.0f, 1.78f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4ChildChair);
            roomObjects[10] = new LevelStatic.RoomObject(offset + new Vector3(0.6f, 0.0f, 1.16f), new Vector3(1.937315f, -0.0f, 0.0f), ResourceMeshes.Assets.Room4ChildChair);
            roomObjects[11] = new LevelStatic.RoomObject(offset + new Vector3(0.08f, 0.0f, 1.2f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4ChildTable);
            roomObjects[12] = new LevelStatic.RoomObject(offset + new Vector3(1.02f, 1.6f, 0.25f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.RoomClock);
            roomObjects[13] = new LevelStatic.RoomObject(offset + new Vector3(-1.05f, 0.0f, 2.0f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room4Rug);
            roomObjects[14] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4Drawers1);
            roomObjects[15] = new LevelStatic.RoomObject(offset + new Vector3(-2.12f, 0.0f, 0.6f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room4BunkBed);
            roomObjects[16] = new LevelStatic.RoomObject(offset + new Vector3(-2.33f, 1.0f, 2.45f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room4BookShelf2);
            roomObjects[17] = new LevelStatic.RoomObject(offset + new Vector3(-0.8f, 2.24f, 1.799999f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room4LightShade);
            roomObjects[18] = new LevelStatic.RoomObject(offset + new Vector3(1.025f, 1.5f, 1.4f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room4WindowBlind);
            roomObjects[19] = new LevelStatic.RoomObject(offset + new Vector3(-2.269999f, 0.0f, 2.7f), new Vector3(1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room4Cabinet1);
            roomObjects[20] = new LevelStatic.RoomObject(offset + new Vector3(0.83f, 0.0f, 2.909999f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room4Cabinet2);
        }

        /// <summary>
        /// Fills exactly 43 slots, the largest set. Seven beams and eleven cross beams all sit at
        /// the room offset.
        /// </summary>
        private void CreateRoom5Objects(LevelStatic.RoomObject[] roomObjects, Vector3 offset)
        {
            roomObjects[0] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5Room);
            roomObjects[1] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5Floor);
            roomObjects[2] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5Hatch);
            roomObjects[3] = new LevelStatic.RoomObject(offset + new Vector3(-1.15f, 0.005f, -2.975f), new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Guard);
            roomObjects[4] = new LevelStatic.RoomObject(offset + new Vector3(0.775f, 0.725f, -3.8f), new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Frames);
            // Reuses the Room3SideTable mesh in this room at a different angle.
            roomObjects[5] = new LevelStatic.RoomObject(offset + new Vector3(1.45f, 0.005f, -3.1f), new Vector3(-1.240929f, -0.0f, 0.0f), ResourceMeshes.Assets.Room3SideTable);
            roomObjects[6] = new LevelStatic.RoomObject(offset + new Vector3(-1.603254f, 0.005f, -1.725f), new Vector3(-0.895354f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Chair1);
            roomObjects[7] = new LevelStatic.RoomObject(offset + new Vector3(-1.724999f, 0.005f, -0.825f), new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Chest);
            roomObjects[8] = new LevelStatic.RoomObject(offset + new Vector3(1.4f, 0.005f, -1.425f), new Vector3(0.947714f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Chair2);
            roomObjects[9] = new LevelStatic.RoomObject(offset + new Vector3(1.675f, 0.005f, 0.475f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Drawers);
            roomObjects[10] = new LevelStatic.RoomObject(offset + new Vector3(1.675f, 0.65999997f, 0.65f), new Vector3(-0.471239f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Lamp);
            roomObjects[11] = new LevelStatic.RoomObject(offset + new Vector3(-1.65f, 0.005f, 0.025f), new Vector3(-0.0f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Crate);
            // The second crate sits 0.23 up, stacked on the first crate at nearly the same x and
            // z.
            roomObjects[12] = new LevelStatic.RoomObject(offset + new Vector3(-1.6f, 0.22999999f, 0.0f), new Vector3(-0.979130f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Crate);
            roomObjects[13] = new LevelStatic.RoomObject(offset + new Vector3(1.699797f, 0.005f, 1.665141f), new Vector3(-0.371755f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box1);
            roomObjects[14] = new LevelStatic.RoomObject(offset + new Vector3(1.7f, 0.38f, 1.54f), new Vector3(0.2f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box3);
            roomObjects[15] = new LevelStatic.RoomObject(offset + new Vector3(1.531285f, 0.005f, -3.372659f), new Vector3(1.240929f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box4);
            roomObjects[16] = new LevelStatic.RoomObject(offset + new Vector3(1.521965f, 0.79f, -3.598602f), new Vector3(1.436406f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box6);
            roomObjects[17] = new LevelStatic.RoomObject(offset + new Vector3(1.741934f, 0.005f, -0.555364f), new Vector3(-0.663225f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box4);
            roomObjects[18] = new LevelStatic.RoomObject(offset + new Vector3(1.748942f, 0.39f, -0.482688f), new Vector3(0.174533f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box7);
            roomObjects[19] = new LevelStatic.RoomObject(offset + new Vector3(1.92481f, 0.005f, -0.175f), new Vector3(-1.21824f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box5);
            // Two folders share a mesh and differ in position, angle and tint. The second one is
            // raised 0.1675, on top of the first.
            roomObjects[20] = new LevelStatic.RoomObject(offset + new Vector3(-1.367179f, 0.005f, 1.791972f), new Vector3(1.233947f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Folder, Level.FlagMasks.Colours);
            roomObjects[20].SetColours(new Vector3(0.9411765f, 0.9411765f, 1.0f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            roomObjects[21] = new LevelStatic.RoomObject(offset + new Vector3(-1.402398f, 0.1675f, 1.775703f), new Vector3(0.90408f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Folder, Level.FlagMasks.Colours);
            roomObjects[21].SetColours(new Vector3(0.627451f, 0.627451f, 0.78431374f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            roomObjects[22] = new LevelStatic.RoomObject(offset + new Vector3(-0.947813f, 0.005f, 1.825171f), new Vector3(0.099484f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box8);
            roomObjects[23] = new LevelStatic.RoomObject(offset + new Vector3(-1.181762f, 0.005f, -1.482723f), new Vector3(-1.029744f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box3);
            roomObjects[24] = new LevelStatic.RoomObject(offset + new Vector3(0.877025f, 0.005f, -2.02442f), new Vector3(-0.42586f, -0.0f, 0.0f), ResourceMeshes.Assets.Room5Box2);
            roomObjects[25] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5Beam1);
            roomObjects[26] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5Beam2);
            roomObjects[27] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5Beam3);
            roomObjects[28] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5Beam4);
            roomObjects[29] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5Beam5);
            roomObjects[30] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5Beam6);
            roomObjects[31] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5Beam7);
            roomObjects[32] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam1);
            roomObjects[33] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam2);
            roomObjects[34] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam3);
            roomObjects[35] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam4);
            roomObjects[36] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam5);
            roomObjects[37] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam6);
            roomObjects[38] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam7);
            roomObjects[39] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam8);
            roomObjects[40] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam9);
            roomObjects[41] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam10);
            roomObjects[42] = new LevelStatic.RoomObject(offset + new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), ResourceMeshes.Assets.Room5CrossBeam11);
        }

        /// <summary>
        /// The order of steps matters: the marker objects must exist before the loop at the end
        /// reads their matrices. Each room array must be allocated at the size that its Create
        /// method fills.
        /// </summary>
        public MenuPageSelectRoom()
        {
            Name = "Select Room";

            // The length 5 must match Program.Game.Rooms, which Reset indexes once per option, and
            // also the marker and camera arrays, which have five entries each.
            Options = new Option[5];
            Options[(int)Items.Room1] = new Option("Room 1");
            Options[(int)Items.Room2] = new Option("Room 2");
            Options[(int)Items.Room3] = new Option("Room 3");
            Options[(int)Items.Room4] = new Option("Room 4");
            Options[(int)Items.Room5] = new Option("Room 5");

            // Marks each option Invisible, so the list shows no text labels. Draw shows the room's
            // name image instead.
            for (int i = 0; i < Options.Length; i++)
                Options[i].FlagMask |= Option.FlagMasks.Invisible;

            IconMask = MenuStatusbar.IconMasks.BackHelicopter | MenuStatusbar.IconMasks.BuyGame | MenuStatusbar.IconMasks.Select;

            // Selection moves left and right. With Wrap cleared, it stops at the first and last
            // room instead of wrapping, which is why an arrow can disappear at either end.
            FlagMask |= OptionList.FlagMasks.Horizontal;
            FlagMask &= ~OptionList.FlagMasks.Wrap;

            // Each anchor is an x, y offset from the screen edges named in its mask. For example,
            // the left arrow sits 20 px outside the left edge point and 75 px below the vertical
            // centre.
            referenceName = new HUDReference(0, 60, HUDReference.PointMasks.HUDRight | HUDReference.PointMasks.HUDTop);
            referenceDetails = new HUDReference(200, 130, HUDReference.PointMasks.HUDLeft | HUDReference.PointMasks.HUDTop);
            referenceArrowLeft = new HUDReference(-20, 75, HUDReference.PointMasks.HUDLeft | HUDReference.PointMasks.HUDCentreY);
            referenceArrowRight = new HUDReference(20, 75, HUDReference.PointMasks.HUDRight | HUDReference.PointMasks.HUDCentreY);
            referenceLocked = new HUDReference(0, -180, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDBottom);
            referenceUnlock = new HUDReference(0, -100, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDBottom);

            // Meshless markers (Assets.None) that serve only as camera frames. Their y values of
            // 0, 2.4 and 4.8 follow the three room levels, and their angles aim each view at its
            // room.
            levelStatic = new LevelStatic();
            levelStatic.RoomObjects = new LevelStatic.RoomObject[5];
            levelStatic.RoomObjects[0] = new LevelStatic.RoomObject(new Vector3(1.211231f, 0.0f, -0.0f), new Vector3(-1.274091f, -0.0f, 0.0f), ResourceMeshes.Assets.None);
            levelStatic.RoomObjects[1] = new LevelStatic.RoomObject(new Vector3(6.202561f, 0.0f, -0.0f), new Vector3(-1.864012f, -0.0f, 0.0f), ResourceMeshes.Assets.None);
            levelStatic.RoomObjects[2] = new LevelStatic.RoomObject(new Vector3(1.1539469f, 2.4f, -0.0f), new Vector3(-1.246167f, -0.0f, 0.0f), ResourceMeshes.Assets.None);
            levelStatic.RoomObjects[3] = new LevelStatic.RoomObject(new Vector3(5.807270f, 2.4f, -0.0f), new Vector3(-1.7708114f, -0.0f, 0.0f), ResourceMeshes.Assets.None);
            levelStatic.RoomObjects[4] = new LevelStatic.RoomObject(new Vector3(4.098079f, 4.8f, -0.0f), new Vector3(-1.535892f, -0.0f, 0.0f), ResourceMeshes.Assets.None);

            levelStaticRoom1 = new LevelStatic();
            levelStaticRoom1.RoomObjects = new LevelStatic.RoomObject[19];
            // Room offsets: room 1 at the origin, room 2 at x 4.84, rooms 3 and 4 on the 2.6
            // level, and room 5 alone on the 5.2 level at x 2.74.
            CreateRoom1Objects(levelStaticRoom1.RoomObjects, new Vector3(0.0f, 0.0f, 0.0f));

            levelStaticRoom2 = new LevelStatic();
            levelStaticRoom2.RoomObjects = new LevelStatic.RoomObject[26];
            CreateRoom2Objects(levelStaticRoom2.RoomObjects, new Vector3(4.84f, 0.0f, 0.0f));

            levelStaticRoom3 = new LevelStatic();
            levelStaticRoom3.RoomObjects = new LevelStatic.RoomObject[27];
            CreateRoom3Objects(levelStaticRoom3.RoomObjects, new Vector3(0.0f, 2.6f, 0.0f));

            levelStaticRoom4 = new LevelStatic();
            levelStaticRoom4.RoomObjects = new LevelStatic.RoomObject[21];
            CreateRoom4Objects(levelStaticRoom4.RoomObjects, new Vector3(4.81f, 2.6f, -1.6f));

            levelStaticRoom5 = new LevelStatic();
            levelStaticRoom5.RoomObjects = new LevelStatic.RoomObject[43];
            CreateRoom5Objects(levelStaticRoom5.RoomObjects, new Vector3(2.74f, 5.2f, 0.0f));

            lookAtPoints = new Vector3[5];
            posPoints = new Vector3[5];
            posZoomPoints = new Vector3[5];
            // Uses the marker matrix's translation (M41..M43) and rotates local offsets with
            // TransformNormal, which ignores translation. With no rotation, marker 0 at (1.211231,
            // 0, 0) would give a look-at point of (1.211231, 1, 2), a view position of (7.211231,
            // 2, 2) and a zoom position of (4.211231, 2, 2). The zoom position is half as far out
            // along local x.
            for (int i = 0; i < 5; i++)
            {
                Matrix matrix = levelStatic.RoomObjects[i].Matrix;
                lookAtPoints[i] = new Vector3(matrix.M41, matrix.M42, matrix.M43) + Vector3.TransformNormal(new Vector3(0.0f, 1.0f, 2.0f), matrix);
                posPoints[i] = lookAtPoints[i] + Vector3.TransformNormal(new Vector3(6.0f, 1.0f, 0.0f), matrix);
                posZoomPoints[i] = lookAtPoints[i] + Vector3.TransformNormal(new Vector3(3.0f, 1.0f, 0.0f), matrix);
            }
        }

        /// <summary>
        /// Call when the page is entered. The greying is recomputed for each room, so a room
        /// unlocked since the last visit loses GreyHighlight. Draw reads that flag to choose
        /// between the details panel and the locked notice.
        /// </summary>
        public void Reset(bool resetCamera)
        {
            Room room;
            for (int i = 0; i < Options.Length; i++)
            {
                room = Program.Game.Rooms[i];
                // Clears the flag first and then sets it only for locked rooms, so the result
                // depends only on the current lock state and not on earlier calls.
                Options[i].FlagMask &= ~Option.FlagMasks.GreyHighlight;
                if (room.IsLocked()) Options[i].FlagMask |= Option.FlagMasks.GreyHighlight;
            }

            // Setting the current and target points together makes the camera jump straight to the
            // active room. With resetCamera false, it keeps its previous spot and glides from
            // there.
            if (resetCamera == true)
            {
                lookAtPoint = newLookAtPoint = lookAtPoints[ActiveOption];
                posPoint = newPosPoint = posPoints[ActiveOption];
            }
            // Applies one easing step and pushes the result to the frontend camera, so the view is
            // valid before the first Update.
            SetCamera(false);
            Program.Game.GarbageCollect();
        }

        /// <summary>
        /// Retargets the active option on every call and then blends the current points toward the
        /// targets with factor 0.1. If the blend is linear, a look-at x of 1.0 moving toward 6.0
        /// becomes 1.5 after one call. Update always passes false, so a zoom target set here lasts
        /// only until the next Update.
        /// </summary>
        public void SetCamera(bool zoom)
        {
            Camera camera = Program.Game.CameraFrontend;
            newLookAtPoint = lookAtPoints[ActiveOption];
            newPosPoint = zoom == false ? posPoints[ActiveOption] : posZoomPoints[ActiveOption];
            lookAtPoint = Helper.Interp(lookAtPoint, newLookAtPoint, 0.1f);
            posPoint = Helper.Interp(posPoint, newPosPoint, 0.1f);
            camera.Position = new Vector3(posPoint.X, posPoint.Y, posPoint.Z);
            camera.LookAt = new Vector3(lookAtPoint.X, lookAtPoint.Y, lookAtPoint.Z);
            camera.Update(false);
        }

        /// <summary>
        /// Refreshes the HUD anchors and moves the camera before the base list handles input. If
        /// base.Update changes ActiveOption, the camera starts heading to the new room on the next
        /// call.
        /// </summary>
        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            referenceName.Update();
            referenceDetails.Update();
            referenceArrowLeft.Update();
            referenceArrowRight.Update();
            referenceLocked.Update();
            referenceUnlock.Update();
            SetCamera(false);

            return base.Update(playerIndexSet);
        }

        /// <summary>
        /// Clears only depth and stencil, keeping colour, so each room is depth-tested against
        /// itself alone. A room drawn later paints over any room drawn earlier, which makes the
        /// call order in DrawView decide which room ends up in front. Shadows are marked in the
        /// stencil between Begin and End and are then applied by DrawPoly.
        /// </summary>
        private void DrawViewShadowClear(LevelStatic levelStatic)
        {
            Program.Game.GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Stencil, Color.Black, 1.0f, 0);
            levelStatic.Draw();
            Program.Game.StencilShadowBegin();
            levelStatic.DrawShadow();
            Program.Game.StencilShadowEnd();
            Program.Game.StencilShadowDrawPoly();
        }

        /// <summary>
        /// Chooses which rooms to draw, and in what order, from the camera position alone. The
        /// first test splits the left column (room offsets near x 0) from the right column (near x
        /// 4.8). The other two bound a height band between 4.42 and 5.2. When the camera is above
        /// 4.42, room 2 is skipped and room 5 is drawn. At 4.42 or below, room 5 is skipped.
        /// </summary>
        public void DrawView(Vector3 cameraPos)
        {
            bool bool0 = (cameraPos.X < 2.2f);
            bool bool1 = (cameraPos.Y < 5.2f);
            bool bool2 = (cameraPos.Y > 4.42f);

            // With the camera between 4.42 and 5.2, room 5 is drawn first so that the lower rooms
            // paint over it. For example, at (1, 4.8, z) the order is 5, 1, 4, 3.
            if (bool1 == true)
            {
                if (bool2 == true) DrawViewShadowClear(levelStaticRoom5);
            }

            // Left of x 2.2, the order is 2, 1, 4, 3, so rooms 1 and 3 on the left end up in
            // front. For example, at (1, 3, z) the order is 2, 1, 4, 3.
            if (bool0 == true)
            {
                if (bool2 == false) DrawViewShadowClear(levelStaticRoom2);
                DrawViewShadowClear(levelStaticRoom1);
                DrawViewShadowClear(levelStaticRoom4);
                DrawViewShadowClear(levelStaticRoom3);
            }
            else
            {
                // At x 2.2 or more, the order is 1, 2, 3, 4, so the right-hand rooms 2 and 4 are
                // drawn after their left neighbours and appear in front.
                DrawViewShadowClear(levelStaticRoom1);
                if (bool2 == false) DrawViewShadowClear(levelStaticRoom2);
                DrawViewShadowClear(levelStaticRoom3);
                DrawViewShadowClear(levelStaticRoom4);
            }

            // At y 5.2 or higher, room 5 is drawn last and covers the rest. For example, at (6, 6,
            // z) the order is 1, 3, 4, 5.
            if (bool1 == false)
            {
                if (bool2 == true) DrawViewShadowClear(levelStaticRoom5);
            }
        }

        /// <summary>
        /// Draws the outline mesh at the world origin with depth and stencil testing off, so it
        /// lies over everything drawn before it. The state is then set to the game's stencil
        /// default rather than to whatever state was active before the call.
        /// </summary>
        public void DrawViewSurround()
        {
            Program.Game.GraphicsDevice.DepthStencilState = DepthStencilState.None;
            Program.Game.DrawMeshCelShade(ResourceMeshes.Assets.RoomOutline, Matrix.Identity);
            Program.Game.GraphicsDevice.DepthStencilState = Program.Game.DepthStencilStateStencilDefault;
        }

        /// <summary>
        /// Draws the HUD for the active option. The details panel appears only in the Normal game
        /// type and only for an option that is not greyed. The arrows depend only on whether a
        /// neighbouring option exists, and the locked notice appears whenever the option is greyed.
        /// </summary>
        public override void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            Room room = Program.Game.Rooms[ActiveOption];
            Font fontMain = Program.Game.Fonts.FontMain;
            Font fontMainOutline = Program.Game.Fonts.FontMainOutline;
            Font fontMainSmall = Program.Game.Fonts.FontMainSmall;
            Font fontMainSmallOutline = Program.Game.Fonts.FontMainSmallOutline;

            // True when the option has neither Grey nor GreyHighlight. Reset sets GreyHighlight
            // for locked rooms, so this test works as an "unlocked" check.
            bool bool0 = (Options[ActiveOption].FlagMask & (Option.FlagMasks.Grey | Option.FlagMasks.GreyHighlight)) == 0;

            int ypos = 0;
            int yAdd = 30;

            DrawVerticalOptions(referenceMenu, referenceMenuSettings);
            Texture2D textureName = Program.Game.ResourceTextures.GetTexture(room.NameAsset);
            // Shifts the name image left by its own width, so its right edge sits on the
            // right-anchored point. If the texture is missing, no name is drawn.
            if (textureName != null) Program.Game.SpriteBatch.Draw(textureName, referenceName.Vector2(-textureName.Width, 0.0f), Color.White);

            if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Normal)
            {
                if (bool0 == true)
                {
                    Program.Game.Menu.DrawSurround(referenceDetails, 380, 6, ResourceTextures.Assets.Gradient3, Menu.SurroundMasks.OutlineBox);

                    ypos = -6;
                    int number = room.Challenges.Length;
                    // The number is left-justified at -width/2 and the label right-justified at
                    // +width/2, which centres the pair on the anchor. With a label 150 px wide and
                    // a number 30 px wide, width is 180: the number spans -90..-60 and the label
                    // -60..90.
                    int width = fontMain.Length(" Challenges") + fontMain.Length(number, 10000000, false);
                    // Each text item is drawn twice, first with the outline font and then with the
                    // main font on top.
                    fontMainOutline.DrawString(Program.Game.SpriteBatch, " Challenges", new Point(width / 2, ypos), Font.JustifyMasks.Right, referenceDetails);
                    fontMainOutline.DrawValue(Program.Game.SpriteBatch, number, new Point(-width / 2, ypos), Font.JustifyMasks.Left, referenceDetails);
                    fontMain.DrawString(Program.Game.SpriteBatch, " Challenges", new Point(width / 2, ypos), Font.JustifyMasks.Right, referenceDetails);
                    fontMain.DrawValue(Program.Game.SpriteBatch, number, new Point(-width / 2, ypos), Font.JustifyMasks.Left, referenceDetails);

                    ypos += 45;
                    // The award icons sit 20 px left of the count columns at -80, 0 and 80 drawn
                    // beneath them.
                    Program.Game.DrawAwardSmall(referenceDetails.Point(-100, ypos), Challenge.Awards.Bronze);
                    Program.Game.DrawAwardSmall(referenceDetails.Point(-20, ypos), Challenge.Awards.Silver);
                    Program.Game.DrawAwardSmall(referenceDetails.Point(60, ypos), Challenge.Awards.Gold);
                    ypos += 50;

                    int numberBronze = room.CountAwards(Challenge.Awards.Bronze);
                    int numberSilver = room.CountAwards(Challenge.Awards.Silver);
                    int numberGold = room.CountAwards(Challenge.Awards.Gold);
                    fontMainOutline.DrawValue(Program.Game.SpriteBatch, numberBronze, new Point(-80, ypos), Font.JustifyMasks.CentreX, referenceDetails);
                    fontMain.DrawValue(Program.Game.SpriteBatch, numberBronze, new Point(-80, ypos), Font.JustifyMasks.CentreX, referenceDetails);
                    fontMainOutline.DrawValue(Program.Game.SpriteBatch, numberSilver, new Point(0, ypos), Font.JustifyMasks.CentreX, referenceDetails);
                    fontMain.DrawValue(Program.Game.SpriteBatch, numberSilver, new Point(0, ypos), Font.JustifyMasks.CentreX, referenceDetails);
                    fontMainOutline.DrawValue(Program.Game.SpriteBatch, numberGold, new Point(80, ypos), Font.JustifyMasks.CentreX, referenceDetails);
                    fontMain.DrawValue(Program.Game.SpriteBatch, numberGold, new Point(80, ypos), Font.JustifyMasks.CentreX, referenceDetails);

                    ypos += 44;
                    // Shows each of the five bonus letters solid when its task bit is in the
                    // completed mask and faint when the bit is missing.
                    Challenge.TaskMasks taskMask = room.CompletedTaskMask();
                    DrawBonusLetter(referenceDetails.Point(-80, ypos), 0, (taskMask & Challenge.TaskMasks.BonusB) == 0);
                    DrawBonusLetter(referenceDetails.Point(-40, ypos), 1, (taskMask & Challenge.TaskMasks.BonusO) == 0);
                    DrawBonusLetter(referenceDetails.Point(0, ypos), 2, (taskMask & Challenge.TaskMasks.BonusN) == 0);
                    DrawBonusLetter(referenceDetails.Point(40, ypos), 3, (taskMask & Challenge.TaskMasks.BonusU) == 0);
                    DrawBonusLetter(referenceDetails.Point(80, ypos), 4, (taskMask & Challenge.TaskMasks.BonusS) == 0);

                    ypos += 48;
                    number = room.CalcPercentageComplete();
                    // Same centring as the challenge line, with 4 px of extra room. Here the label
                    // goes on the right of the number, so it reads as the value followed by "%
                    // Complete".
                    width = fontMain.Length("% Complete") + fontMain.Length(number, 10000000, false) + 4;
                    fontMainOutline.DrawString(Program.Game.SpriteBatch, "% Complete", new Point(width / 2, ypos), Font.JustifyMasks.Right, referenceDetails);
                    fontMain.DrawString(Program.Game.SpriteBatch, "% Complete", new Point(width / 2, ypos), Font.JustifyMasks.Right, referenceDetails);
                    fontMainOutline.DrawValue(Program.Game.SpriteBatch, number, new Point(-width / 2, ypos), Font.JustifyMasks.Left, referenceDetails);
                    fontMain.DrawValue(Program.Game.SpriteBatch, number, new Point(-width / 2, ypos), Font.JustifyMasks.Left, referenceDetails);
                }
            }

            // The slide offset pushes the left arrow right and the right arrow left by the same
            // amount, so the pair moves symmetrically. A negative result from ValidPrev or
            // ValidNext means there is no option on that side, and no arrow is drawn.
            float fltOffset = Program.Game.Slide.Offset;
            if (ValidPrev(ActiveOption, false) >= 0) Program.Game.DrawSprite(ResourceTextures.Assets.ArrowLeft, referenceArrowLeft.Vector2(fltOffset, 49.0f), Color.White);
            if (ValidNext(ActiveOption, false) >= 0) Program.Game.DrawSprite(ResourceTextures.Assets.ArrowRight, referenceArrowRight.Vector2(-96.0f - fltOffset, 49.0f), Color.White);

            if (bool0 == false)
            {
                // The locked image and the unlock text use separate anchors near the bottom
                // centre, 80 px apart vertically.
                Program.Game.DrawSprite(ResourceTextures.Assets.NamesLocked, referenceLocked.Vector2(-99.0f, 5.0f), Color.White);

                string line0;
                string line1;
                // The room's lock bitlist supplies up to two lines of unlock text. With two lines,
                // the first starts at -12 and the second sits at 18 (-12 + 30), straddling the
                // anchor. A single first line is drawn at 0. If only the second line exists, it is
                // drawn at -12.
                if (Bitlist.GetStrings(room.BitlistLocked, out line0, out line1) == true)
                {
                    ypos = (line1 == null) ? 0 : -12;
                    if (line0 != null)
                    {
                        fontMainSmallOutline.DrawString(Program.Game.SpriteBatch, line0, new Point(0, ypos), Font.JustifyMasks.CentreX, referenceUnlock);
                        fontMainSmall.DrawString(Program.Game.SpriteBatch, line0, new Point(0, ypos), Font.JustifyMasks.CentreX, referenceUnlock);
                        ypos += yAdd;
                    }
                    if (line1 != null)
                    {
                        fontMainSmallOutline.DrawString(Program.Game.SpriteBatch, line1, new Point(0, ypos), Font.JustifyMasks.CentreX, referenceUnlock);
                        fontMainSmall.DrawString(Program.Game.SpriteBatch, line1, new Point(0, ypos), Font.JustifyMasks.CentreX, referenceUnlock);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one 28×36 frame from the Bonus texture strip, centred on offset.X by the -14
        /// shift. Frame index 3 reads source x 84. When transparent is true, the frame is tinted
        /// with alpha 0.25. If the texture is missing, nothing is drawn.
        /// </summary>
        public void DrawBonusLetter(Point offset, int index, bool transparent)
        {
            Texture2D textureBonus = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.Bonus);
            if (textureBonus != null) Program.Game.SpriteBatch.Draw(textureBonus, new Rectangle(offset.X - 14, offset.Y, 28, 36), new Rectangle(index * 28, 0, 28, 36), transparent == true ? new Color(1.0f, 1.0f, 1.0f, 0.25f) : Color.White);
        }
    }
}
