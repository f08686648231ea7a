/*
 * Keeps one slot per game mesh asset in an array indexed by the Assets enum, so a lookup elsewhere
 * is a plain array read with (int)asset. The constructor sizes the array from NumAssets. Load
 * fills a slot with a new ResourceMesh wrapper around the ModelMesh[] read through the
 * ContentManager. The overload that takes a distance also sets the shadow extrusion distance when
 * the wrapper exposes a shadow mesh. LoadBoot loads every asset by name. LoadSplash must run after
 * it, because it attaches collision data from the game's collision resource to the wrappers
 * LoadBoot created. Release empties a slot.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace SelteRa
{
    // Resource management of all the meshes that were loaded
    // There is one of these per game
    public class ResourceMeshes
    {
        // Identifiers of every mesh asset
        public enum Assets : int
        {
            /// <summary>
            /// Slot 0 is reserved. Nothing in this class loads it, so meshes[0] stays null and None
            /// can stand for no mesh at all.
            /// </summary>
            None = 0,
            /// <summary>
            /// Values are explicit and contiguous from 0 up to NumAssets because each one is used
            /// directly as an index into the meshes array. A duplicate value would make two assets
            /// overwrite one slot. Heli1 takes values 1 to 8: a body, several rotor meshes and four
            /// single blades.
            /// </summary>
            Heli1Body = 1,
            Heli1Blades = 2,
            Heli1BladesRear = 3,
            Heli1BladesBreak = 4,
            Heli1Blade1 = 5,
            Heli1Blade2 = 6,
            Heli1Blade3 = 7,
            Heli1Blade4 = 8,
            /// <summary>
            /// Heli2 and Heli3 declare only Blade1 and Blade3, so their numbering runs on without
            /// Blade2 or Blade4. For example, Heli2Blade3 is 14, directly after Heli2Blade1 at 13.
            /// </summary>
            Heli2Body = 9,
            Heli2Blades = 10,
            Heli2BladesRear = 11,
            Heli2BladesBreak = 12,
            Heli2Blade1 = 13,
            Heli2Blade3 = 14,
            Heli3Body = 15,
            Heli3Blades = 16,
            Heli3BladesRear = 17,
            Heli3BladesBreak = 18,
            Heli3Blade1 = 19,
            Heli3Blade3 = 20,
            /// <summary>
            /// Heli4 has the same eight parts as Heli1, at values 21 to 28.
            /// </summary>
            Heli4Body = 21,
            Heli4Blades = 22,
            Heli4BladesRear = 23,
            Heli4BladesBreak = 24,
            Heli4Blade1 = 25,
            Heli4Blade2 = 26,
            Heli4Blade3 = 27,
            Heli4Blade4 = 28,
            /// <summary>
            /// These Room-prefixed meshes carry no room number; they come before the Room1 group
            /// and are loaded with it in LoadBoot.
            /// </summary>
            RoomClock = 29,
            RoomDoor1 = 30,
            RoomDoor1Surround = 31,
            RoomPicture1 = 32,
            RoomOutline = 33,
            Room1Sky = 34,
            Room1Room = 35,
            Room1Skirt = 36,
            Room1SkirtFront = 37,
            Room1Curtain = 38,
            Room1TV = 39,
            Room1Clock = 40,
            Room1Rug = 41,
            Room1Window = 42,
            Room1WindowBlind = 43,
            Room1Floor = 44,
            Room1FloorBlack = 45,
            Room1Chair1 = 46,
            Room1Chair2 = 47,
            Room1Table = 48,
            Room1TVTable = 49,
            Room1Bookcase = 50,
            Room1Lamp = 51,
            /// <summary>
            /// Room2 starts at 52. Order within a room group does not matter to the code, since
            /// LoadBoot and LoadSplash name every asset explicitly rather than looping over a
            /// range.
            /// </summary>
            Room2Sky = 52,
            Room2Cabinet1 = 53,
            Room2Cabinet2 = 54,
            Room2Cabinet3 = 55,
            Room2Cabinet4 = 56,
            Room2Cabinet5 = 57,
            Room2Cabinet6 = 58,
            Room2Cabinet7 = 59,
            Room2Cabinet8 = 60,
            Room2Cabinet9 = 61,
            Room2Cabinet10 = 62,
            Room2Cabinet11 = 63,
            Room2Chair = 64,
            Room2Cooker = 65,
            Room2Extractor = 66,
            Room2FloorTiles = 67,
            Room2Fridge = 68,
            Room2Island = 69,
            Room2LightShade = 70,
            Room2Microwave = 71,
            Room2Room = 72,
            Room2Skirt = 73,
            Room2SkirtFront = 74,
            Room2WindowBlind = 75,
            /// <summary>
            /// Room3 spans 76 to 102, including Room3RoomMask, which gets a mesh slot like every
            /// other entry.
            /// </summary>
            Room3Sky = 76,
            Room3Room = 77,
            Room3RoomMask = 78,
            Room3Floor = 79,
            Room3FloorBlack = 80,
            Room3Bed = 81,
            Room3Cabinet = 82,
            Room3TallCabinet = 83,
            Room3Drawers1 = 84,
            Room3Drawers2 = 85,
            Room3Window = 86,
            Room3BookShelf = 87,
            Room3Rug = 88,
            Room3Picture1 = 89,
            Room3Chair = 90,
            Room3BedChest = 91,
            Room3Curtain1 = 92,
            Room3Curtain2 = 93,
            Room3WindowBox = 94,
            Room3Skirt = 95,
            Room3Skirt2 = 96,
            Room3SkirtFront = 97,
            Room3SideTable = 98,
            Room3SideChair = 99,
            Room3Mirror = 100,
            Room3MirrorGlass = 101,
            Room3Light = 102,
            /// <summary>
            /// Room4 begins with Bin rather than Sky, at 103, and runs to 123.
            /// </summary>
            Room4Bin = 103,
            Room4Book1 = 104,
            Room4BookShelf1 = 105,
            Room4BookShelf2 = 106,
            Room4BunkBed = 107,
            Room4Cabinet1 = 108,
            Room4Cabinet2 = 109,
            Room4ChildChair = 110,
            Room4ChildTable = 111,
            Room4Drawers1 = 112,
            Room4LightShade = 113,
            Room4NoticeBoard = 114,
            Room4Picture2 = 115,
            Room4Room = 116,
            Room4Floor = 117,
            Room4FloorBlack = 118,
            Room4Rug = 119,
            Room4Skirt = 120,
            Room4SkirtFront = 121,
            Room4Sky = 122,
            Room4WindowBlind = 123,
            /// <summary>
            /// Room5 runs from 124 to 165, the largest room group with 42 entries.
            /// </summary>
            Room5Sky = 124,
            Room5Room = 125,
            Room5Floor = 126,
            Room5Beam1 = 127,
            Room5Beam2 = 128,
            Room5Beam3 = 129,
            Room5Beam4 = 130,
            Room5Beam5 = 131,
            Room5Beam6 = 132,
            Room5Beam7 = 133,
            Room5CrossBeam1 = 134,
            Room5CrossBeam2 = 135,
            Room5CrossBeam3 = 136,
            Room5CrossBeam4 = 137,
            Room5CrossBeam5 = 138,
            Room5CrossBeam6 = 139,
            Room5CrossBeam7 = 140,
            Room5CrossBeam8 = 141,
            Room5CrossBeam9 = 142,
            Room5CrossBeam10 = 143,
            Room5CrossBeam11 = 144,
            Room5Hatch = 145,
            Room5Box1 = 146,
            Room5Box2 = 147,
            Room5Box3 = 148,
            Room5Box4 = 149,
            Room5Box5 = 150,
            Room5Box6 = 151,
            Room5Box7 = 152,
            Room5Box8 = 153,
            Room5Guard = 154,
            Room5Frames = 155,
            Room5Rack1 = 156,
            Room5Chair1 = 157,
            Room5Chair2 = 158,
            Room5Chest = 159,
            Room5Drawers = 160,
            Room5Lamp = 161,
            Room5Crate = 162,
            Room5Plank = 163,
            Room5BookShelf = 164,
            Room5Folder = 165,
            /// <summary>
            /// Bullet through SelectBonusS, 166 to 188, are loaded under the collectible heading in
            /// LoadBoot. Of these, only TouchPad and LandingPad receive collision data in
            /// LoadSplash.
            /// </summary>
            Bullet = 166,
            BulletFragment = 167,
            Star = 168,
            Hoop = 169,
            HoopSmall = 170,
            Target = 171,
            TargetSmall = 172,
            TouchPad = 173,
            HoverPad = 174,
            LandingPad = 175,
            BonusB = 176,
            BonusO = 177,
            BonusN = 178,
            BonusU = 179,
            BonusS = 180,
            Arrow = 181,
            Cup = 182,
            SelectCup = 183,
            SelectBonusB = 184,
            SelectBonusO = 185,
            SelectBonusN = 186,
            SelectBonusU = 187,
            SelectBonusS = 188,
            /// <summary>
            /// Logo meshes take 189 to 197, including the letter pieces LogoSmallA to LogoSmallN.
            /// </summary>
            Logo = 189,
            LogoWings = 190,
            LogoSmallA = 191,
            LogoSmallC = 192,
            LogoSmallE = 193,
            LogoSmallG = 194,
            LogoSmallH = 195,
            LogoSmallL = 196,
            LogoSmallN = 197,
            /// <summary>
            /// Tip meshes take 198 to 210. TipBonusS at 210 is the last real asset and the last
            /// usable array slot.
            /// </summary>
            TipStar = 198,
            TipHoop = 199,
            TipHoopOrder = 200,
            TipTarget = 201,
            TipTargetOrder = 202,
            TipTouchPad = 203,
            TipHoverPad = 204,
            TipLandingPad = 205,
            TipBonusB = 206,
            TipBonusO = 207,
            TipBonusN = 208,
            TipBonusU = 209,
            TipBonusS = 210,
            /// <summary>
            /// NumAssets is a count, not an asset: the constructor uses it as the array length,
            /// giving indexes 0 to 210. A new asset must take a value below it, and NumAssets must
            /// be raised to stay one past the highest value. Otherwise Load on the new asset throws
            /// IndexOutOfRangeException.
            /// </summary>
            NumAssets = 211,
        }

        // Meshes that were loaded
        private ResourceMesh[] meshes;
        /// <summary>
        /// Returns the internal array reference itself, so callers index it with (int)asset and can
        /// also write to slots. A slot reads null for None, for any asset not yet loaded and after
        /// Release. Readers therefore need LoadBoot to have run for the asset they use.
        /// </summary>
        public ResourceMesh[] Meshes
        {
            get { return meshes; }
        }

        // Constructor
        public ResourceMeshes()
        {
            // Allocation only: every slot starts null, and no mesh exists until LoadBoot or Load
            // is called with a ContentManager.
            meshes = new ResourceMesh[(int)Assets.NumAssets];
            // A new reference array is already filled with null. This line keeps slot 0 explicitly
            // empty, matching the rule that None never holds a mesh.
            meshes[(int)Assets.None] = null;
        }

        // Load a mesh from the given asset
        public void Load(ContentManager Content, Assets asset, string assetName)
        {
            // Create the ResourceMesh wrapper
            meshes[(int)asset] = new ResourceMesh();

            // Load the list of meshes
            meshes[(int)asset].Meshes = Content.Load<ModelMesh[]>("Models/" + assetName);
        }

        // Load a mesh from the given asset with a shadow extrusion distance
        public void Load(ContentManager Content, Assets asset, string assetName, float shadowExtrudeDist)
        {
            // Load the mesh first as normal
            Load(Content, asset, assetName);

            // Is there a shadow mesh to be used?
            if (meshes[(int)asset].MeshShadow != null)
            {
                // Set the shadow extrusion distance
                meshes[(int)asset].MeshShadow.ShadowExtrudeDist = shadowExtrudeDist;
            }
        }

        // Free a loaded mesh at a given asset
        public void Release(Assets asset)
        {
            // Release the entire mesh object
            meshes[(int)asset] = null;
        }

        // Load the meshes required for Boot
        public void LoadBoot(ContentManager Content)
        {
            // Load the helicopter meshes
            Load(Content, Assets.Heli1Body, "heli1body");
            // Each Load call builds the content path by prefixing Models/, so heli1blades is read
            // as Models/heli1blades. It then stores a brand-new ResourceMesh wrapper in the slot,
            // replacing any earlier one. ContentManager.Load throws if an asset cannot be loaded.
            // In that case the remaining calls in LoadBoot never run and their slots stay null.
            Load(Content, Assets.Heli1Blades, "heli1blades");
            // Each load writes only its own slot, so the order of these calls has no effect on the
            // result. A new part needs both an Assets value and its own line here.
            Load(Content, Assets.Heli1BladesRear, "heli1bladesrear");
            Load(Content, Assets.Heli1BladesBreak, "heli1bladesbreak");
            // Heli1 and Heli4 load four single blade meshes each, while Heli2 and Heli3 load two,
            // Blade1 and Blade3.
            Load(Content, Assets.Heli1Blade1, "heli1blade1");
            // ContentManager caches assets by name. After Release, a later Load of the same name
            // gets the cached ModelMesh[] back in a fresh wrapper instead of reading the file
            // again.
            Load(Content, Assets.Heli1Blade2, "heli1blade2");
            Load(Content, Assets.Heli1Blade3, "heli1blade3");
            Load(Content, Assets.Heli1Blade4, "heli1blade4");

            // Load the helicopter 2 meshes
            Load(Content, Assets.Heli2Body, "heli2body");
            // None of the helicopter loads pass a distance, so this class never sets a shadow
            // extrusion distance on helicopter wrappers.
            Load(Content, Assets.Heli2Blades, "heli2blades");
            Load(Content, Assets.Heli2BladesRear, "heli2bladesrear");
            Load(Content, Assets.Heli2BladesBreak, "heli2bladesbreak");
            Load(Content, Assets.Heli2Blade1, "heli2blade1");
            Load(Content, Assets.Heli2Blade3, "heli2blade3");

            // Load the helicopter 3 meshes
            Load(Content, Assets.Heli3Body, "heli3body");
            Load(Content, Assets.Heli3Blades, "heli3blades");
            Load(Content, Assets.Heli3BladesRear, "heli3bladesrear");
            Load(Content, Assets.Heli3BladesBreak, "heli3bladesbreak");
            Load(Content, Assets.Heli3Blade1, "heli3blade1");
            Load(Content, Assets.Heli3Blade3, "heli3blade3");

            // Load the helicopter 4 meshes
            Load(Content, Assets.Heli4Body, "heli4body");
            Load(Content, Assets.Heli4Blades, "heli4blades");
            Load(Content, Assets.Heli4BladesRear, "heli4bladesrear");
            Load(Content, Assets.Heli4BladesBreak, "heli4bladesbreak");
            Load(Content, Assets.Heli4Blade1, "heli4blade1");
            Load(Content, Assets.Heli4Blade2, "heli4blade2");
            Load(Content, Assets.Heli4Blade3, "heli4blade3");
            Load(Content, Assets.Heli4Blade4, "heli4blade4");

            // Load the room 1 meshes
            Load(Content, Assets.RoomClock, "roomclock", 0.5f);
            // RoomClock, just above, used the overload with a distance. That overload does the
            // same load and then sets ShadowExtrudeDist to 0.5, but only if the new wrapper's
            // MeshShadow is non-null. A distance given for a mesh without a shadow part is dropped
            // without error. Calls like this one with no distance leave ShadowExtrudeDist at
            // whatever the wrapper holds.
            Load(Content, Assets.RoomDoor1, "roomdoor1");
            Load(Content, Assets.RoomDoor1Surround, "roomdoor1surround");
            Load(Content, Assets.RoomPicture1, "roompicture1", 0.5f);
            Load(Content, Assets.RoomOutline, "roomoutline");
            Load(Content, Assets.Room1Sky, "room1sky");
            Load(Content, Assets.Room1Room, "room1room");
            Load(Content, Assets.Room1Skirt, "room1skirt");
            Load(Content, Assets.Room1SkirtFront, "room1skirtfront");
            Load(Content, Assets.Room1Curtain, "room1curtain");
            // Distances in this room range from 0.5, for RoomClock, RoomPicture1, Room1TV,
            // Room1Clock and Room1Rug, up to 1.5 for the two chairs. Each value reaches the mesh
            // only through MeshShadow, as traced above.
            Load(Content, Assets.Room1TV, "room1tv", 0.5f);
            Load(Content, Assets.Room1Clock, "room1clock", 0.5f);
            Load(Content, Assets.Room1Rug, "room1rug", 0.5f);
            Load(Content, Assets.Room1Window, "room1window");
            Load(Content, Assets.Room1WindowBlind, "room1windowblind");
            Load(Content, Assets.Room1Floor, "room1floor");
            Load(Content, Assets.Room1FloorBlack, "room1floorblack");
            Load(Content, Assets.Room1Chair1, "room1chair1", 1.5f);
            Load(Content, Assets.Room1Chair2, "room1chair2", 1.5f);
            Load(Content, Assets.Room1Table, "room1table", 1.0f);
            Load(Content, Assets.Room1TVTable, "room1tvtable", 1.0f);
            Load(Content, Assets.Room1Bookcase, "room1bookcase");
            Load(Content, Assets.Room1Lamp, "room1lamp");

            // Load the room 2 meshes
            Load(Content, Assets.Room2Sky, "room2sky");
            // Room2 mixes the two overloads. Room2Cabinet1 with 2.0 gets ShadowExtrudeDist 2.0 if
            // it has a shadow mesh, while Room2Cabinet2 to Room2Cabinet8 get no distance set here.
            Load(Content, Assets.Room2Cabinet1, "room2cabinet1", 2.0f);
            Load(Content, Assets.Room2Cabinet2, "room2cabinet2");
            Load(Content, Assets.Room2Cabinet3, "room2cabinet3");
            Load(Content, Assets.Room2Cabinet4, "room2cabinet4");
            Load(Content, Assets.Room2Cabinet5, "room2cabinet5");
            Load(Content, Assets.Room2Cabinet6, "room2cabinet6");
            Load(Content, Assets.Room2Cabinet7, "room2cabinet7");
            Load(Content, Assets.Room2Cabinet8, "room2cabinet8");
            Load(Content, Assets.Room2Cabinet9, "room2cabinet9", 2.0f);
            Load(Content, Assets.Room2Cabinet10, "room2cabinet10", 2.0f);
            Load(Content, Assets.Room2Cabinet11, "room2cabinet11", 2.0f);
            Load(Content, Assets.Room2Chair, "room2chair", 1.5f);
            Load(Content, Assets.Room2Cooker, "room2cooker", 1.5f);
            Load(Content, Assets.Room2Extractor, "room2extractor", 1.5f);
            Load(Content, Assets.Room2FloorTiles, "room2floortiles");
            Load(Content, Assets.Room2Fridge, "room2fridge");
            Load(Content, Assets.Room2Island, "room2island", 1.5f);
            Load(Content, Assets.Room2LightShade, "room2lightshade");
            Load(Content, Assets.Room2Microwave, "room2microwave", 0.5f);
            Load(Content, Assets.Room2Room, "room2room");
            Load(Content, Assets.Room2Skirt, "room2skirt");
            Load(Content, Assets.Room2SkirtFront, "room2skirtfront");
            Load(Content, Assets.Room2WindowBlind, "room2windowblind", 0.5f);

            // Load the room 3 meshes
            Load(Content, Assets.Room3Sky, "room3sky");
            // Room3RoomMask is loaded like any other mesh, but LoadSplash gives it no collision
            // data.
            Load(Content, Assets.Room3Room, "room3room");
            Load(Content, Assets.Room3RoomMask, "room3roommask");
            Load(Content, Assets.Room3Floor, "room3floor");
            Load(Content, Assets.Room3FloorBlack, "room3floorblack");
            Load(Content, Assets.Room3Bed, "room3bed", 1.5f);
            Load(Content, Assets.Room3Cabinet, "room3cabinet", 1f);
            Load(Content, Assets.Room3TallCabinet, "room3tallcabinet", 2f);
            Load(Content, Assets.Room3Drawers1, "room3drawers1", 1.5f);
            // Room3Drawers2 passes 2.5, the largest distance in LoadBoot. Room5Hatch further down
            // passes the smallest, 0.25.
            Load(Content, Assets.Room3Drawers2, "room3drawers2", 2.5f);
            Load(Content, Assets.Room3Window, "room3window");
            Load(Content, Assets.Room3BookShelf, "room3bookshelf", 0.5f);
            Load(Content, Assets.Room3Rug, "room3rug", 0.5f);
            Load(Content, Assets.Room3Picture1, "room3picture1", 0.5f);
            Load(Content, Assets.Room3Chair, "room3chair", 1.5f);
            Load(Content, Assets.Room3BedChest, "room3bedchest", 1f);
            Load(Content, Assets.Room3Curtain1, "room3curtain1");
            Load(Content, Assets.Room3Curtain2, "room3curtain2");
            Load(Content, Assets.Room3WindowBox, "room3windowbox");
            Load(Content, Assets.Room3Skirt, "room3skirt");
            Load(Content, Assets.Room3Skirt2, "room3skirt2");
            Load(Content, Assets.Room3SkirtFront, "room3skirtfront");
            Load(Content, Assets.Room3SideTable, "room3sidetable", 1.5f);
            Load(Content, Assets.Room3SideChair, "room3sidechair", 1.5f);
            Load(Content, Assets.Room3Mirror, "room3mirror", 0.5f);
            Load(Content, Assets.Room3MirrorGlass, "room3mirrorglass", 0.5f);
            Load(Content, Assets.Room3Light, "room3light");

            // Load the room 4 meshes
            Load(Content, Assets.Room4Bin, "room4bin", 0.5f);
            // Room4 loads follow the enum's own order, starting at Bin, with Sky near the end.
            Load(Content, Assets.Room4Book1, "room4book1", 0.5f);
            Load(Content, Assets.Room4BookShelf1, "room4bookshelf1", 0.5f);
            Load(Content, Assets.Room4BookShelf2, "room4bookshelf2", 1f);
            Load(Content, Assets.Room4BunkBed, "room4bunkbed");
            Load(Content, Assets.Room4Cabinet1, "room4cabinet1", 1f);
            Load(Content, Assets.Room4Cabinet2, "room4cabinet2");
            Load(Content, Assets.Room4ChildChair, "room4childchair", 1f);
            Load(Content, Assets.Room4ChildTable, "room4childtable", 1f);
            Load(Content, Assets.Room4Drawers1, "room4drawers1", 1.5f);
            Load(Content, Assets.Room4LightShade, "room4lightshade");
            Load(Content, Assets.Room4NoticeBoard, "room4noticeboard", 0.5f);
            Load(Content, Assets.Room4Picture2, "room4picture2", 0.5f);
            Load(Content, Assets.Room4Room, "room4room");
            Load(Content, Assets.Room4Floor, "room4floor");
            Load(Content, Assets.Room4FloorBlack, "room4floorblack");
            Load(Content, Assets.Room4Rug, "room4rug", 0.5f);
            Load(Content, Assets.Room4Skirt, "room4skirt");
            Load(Content, Assets.Room4SkirtFront, "room4skirtfront");
            Load(Content, Assets.Room4Sky, "room4sky");
            Load(Content, Assets.Room4WindowBlind, "room4windowblind", 0.5f);

            // Load the room 5 meshes
            Load(Content, Assets.Room5Sky, "room5sky");
            Load(Content, Assets.Room5Room, "room5room");
            Load(Content, Assets.Room5Floor, "room5floor");
            // Among the Room5 beams, only Beam1, Beam2 and Beam5 pass 1.5. The other beams and all
            // eleven cross beams get no distance.
            Load(Content, Assets.Room5Beam1, "room5beam1", 1.5f);
            Load(Content, Assets.Room5Beam2, "room5beam2", 1.5f);
            Load(Content, Assets.Room5Beam3, "room5beam3");
            Load(Content, Assets.Room5Beam4, "room5beam4");
            Load(Content, Assets.Room5Beam5, "room5beam5", 1.5f);
            Load(Content, Assets.Room5Beam6, "room5beam6");
            Load(Content, Assets.Room5Beam7, "room5beam7");
            Load(Content, Assets.Room5CrossBeam1, "room5crossbeam1");
            Load(Content, Assets.Room5CrossBeam2, "room5crossbeam2");
            Load(Content, Assets.Room5CrossBeam3, "room5crossbeam3");
            Load(Content, Assets.Room5CrossBeam4, "room5crossbeam4");
            Load(Content, Assets.Room5CrossBeam5, "room5crossbeam5");
            Load(Content, Assets.Room5CrossBeam6, "room5crossbeam6");
            Load(Content, Assets.Room5CrossBeam7, "room5crossbeam7");
            Load(Content, Assets.Room5CrossBeam8, "room5crossbeam8");
            Load(Content, Assets.Room5CrossBeam9, "room5crossbeam9");
            Load(Content, Assets.Room5CrossBeam10, "room5crossbeam10");
            Load(Content, Assets.Room5CrossBeam11, "room5crossbeam11");
            Load(Content, Assets.Room5Hatch, "room5hatch", 0.25f);
            // Each of the eight boxes gets its own wrapper and content file, and all pass the same
            // distance of 1.
            Load(Content, Assets.Room5Box1, "room5box1", 1f);
            Load(Content, Assets.Room5Box2, "room5box2", 1f);
            Load(Content, Assets.Room5Box3, "room5box3", 1f);
            Load(Content, Assets.Room5Box4, "room5box4", 1f);
            Load(Content, Assets.Room5Box5, "room5box5", 1f);
            Load(Content, Assets.Room5Box6, "room5box6", 1f);
            Load(Content, Assets.Room5Box7, "room5box7", 1f);
            Load(Content, Assets.Room5Box8, "room5box8", 1f);
            Load(Content, Assets.Room5Guard, "room5guard", 2f);
            Load(Content, Assets.Room5Frames, "room5frames", 1.5f);
            Load(Content, Assets.Room5Rack1, "room5rack1", 2f);
            Load(Content, Assets.Room5Chair1, "room5chair1", 1.5f);
            Load(Content, Assets.Room5Chair2, "room5chair2", 1.5f);
            Load(Content, Assets.Room5Chest, "room5chest", 1.5f);
            Load(Content, Assets.Room5Drawers, "room5drawers", 1.5f);
            Load(Content, Assets.Room5Lamp, "room5lamp");
            Load(Content, Assets.Room5Crate, "room5crate", 1.5f);
            Load(Content, Assets.Room5Plank, "room5plank", 2f);
            Load(Content, Assets.Room5BookShelf, "room5bookshelf", 1f);
            Load(Content, Assets.Room5Folder, "room5folder", 0.5f);

            // Load the collectible meshes
            Load(Content, Assets.Bullet, "bullet");
            // Every load from Bullet to the end of this method uses the plain overload, so no
            // collectible, logo or tip mesh has a shadow distance set here.
            Load(Content, Assets.BulletFragment, "bulletfragment");
            Load(Content, Assets.Star, "star");
            Load(Content, Assets.Hoop, "hoop");
            Load(Content, Assets.HoopSmall, "hoopsmall");
            Load(Content, Assets.Target, "target");
            Load(Content, Assets.TargetSmall, "targetsmall");
            // TouchPad and LandingPad must be loaded here because LoadSplash writes their
            // Collisions and would throw on a null slot. HoverPad gets no collision data.
            Load(Content, Assets.TouchPad, "touchpad");
            Load(Content, Assets.HoverPad, "hoverpad");
            Load(Content, Assets.LandingPad, "landingpad");
            Load(Content, Assets.BonusB, "bonusb");
            Load(Content, Assets.BonusO, "bonuso");
            Load(Content, Assets.BonusN, "bonusn");
            Load(Content, Assets.BonusU, "bonusu");
            Load(Content, Assets.BonusS, "bonuss");
            Load(Content, Assets.Arrow, "arrow");
            Load(Content, Assets.Cup, "cup");
            Load(Content, Assets.SelectCup, "selectcup");
            Load(Content, Assets.SelectBonusB, "selectbonusb");
            Load(Content, Assets.SelectBonusO, "selectbonuso");
            Load(Content, Assets.SelectBonusN, "selectbonusn");
            Load(Content, Assets.SelectBonusU, "selectbonusu");
            Load(Content, Assets.SelectBonusS, "selectbonuss");

            // Load the logo meshes
            Load(Content, Assets.Logo, "logo");
            Load(Content, Assets.LogoWings, "logowings");
            Load(Content, Assets.LogoSmallA, "logosmalla");
            Load(Content, Assets.LogoSmallC, "logosmallc");
            Load(Content, Assets.LogoSmallE, "logosmalle");
            Load(Content, Assets.LogoSmallG, "logosmallg");
            Load(Content, Assets.LogoSmallH, "logosmallh");
            Load(Content, Assets.LogoSmallL, "logosmalll");
            Load(Content, Assets.LogoSmallN, "logosmalln");

            // Load the tips and hints meshes
            Load(Content, Assets.TipStar, "tipstar");
            // Tip meshes are the last group. The final call fills slot 210, the highest index the
            // array allows.
            Load(Content, Assets.TipHoop, "tiphoop");
            Load(Content, Assets.TipHoopOrder, "tiphooporder");
            Load(Content, Assets.TipTarget, "tiptarget");
            Load(Content, Assets.TipTargetOrder, "tiptargetorder");
            Load(Content, Assets.TipTouchPad, "tiptouchpad");
            Load(Content, Assets.TipHoverPad, "tiphoverpad");
            Load(Content, Assets.TipLandingPad, "tiplandingpad");
            Load(Content, Assets.TipBonusB, "tipbonusb");
            Load(Content, Assets.TipBonusO, "tipbonuso");
            Load(Content, Assets.TipBonusN, "tipbonusn");
            Load(Content, Assets.TipBonusU, "tipbonusu");
            Load(Content, Assets.TipBonusS, "tipbonuss");
        }

        // Load the meshes required for the splash loader
        public void LoadSplash(ContentManager Content)
        {
            // Grab the collision meshes
            CollisionMesh[][][] meshCollision = Program.Game.ResourceCollisionMeshes.Meshes;

            // Hook up all the collisions together
            meshes[(int)Assets.RoomClock].Collisions = meshCollision[1];
            // Collision entries are matched through a fixed table, not derived from the Assets
            // value. RoomClock, asset 29, took entry 1 just above, and RoomDoor1, asset 30, takes
            // entry 2. Every slot named here must already hold a wrapper from LoadBoot, or the
            // assignment throws NullReferenceException. The collision resource must also be filled
            // before this method runs.
            meshes[(int)Assets.RoomDoor1].Collisions = meshCollision[2];
            // Entry 0 is never read by this table. Adding an asset with collisions means adding
            // its line here with the matching entry number by hand.
            meshes[(int)Assets.RoomPicture1].Collisions = meshCollision[3];
            // Within each room, entries follow the alphabetical order of the mesh names, not enum
            // order. Room1Bookcase, asset 50, gets entry 4, ahead of Room1Chair1 at asset 46.
            meshes[(int)Assets.Room1Bookcase].Collisions = meshCollision[4];
            meshes[(int)Assets.Room1Chair1].Collisions = meshCollision[5];
            meshes[(int)Assets.Room1Chair2].Collisions = meshCollision[6];
            meshes[(int)Assets.Room1Clock].Collisions = meshCollision[7];
            meshes[(int)Assets.Room1Curtain].Collisions = meshCollision[8];
            meshes[(int)Assets.Room1Lamp].Collisions = meshCollision[9];
            meshes[(int)Assets.Room1Room].Collisions = meshCollision[10];
            meshes[(int)Assets.Room1Rug].Collisions = meshCollision[11];
            meshes[(int)Assets.Room1Table].Collisions = meshCollision[12];
            meshes[(int)Assets.Room1TV].Collisions = meshCollision[13];
            meshes[(int)Assets.Room1TVTable].Collisions = meshCollision[14];
            meshes[(int)Assets.Room1Window].Collisions = meshCollision[15];
            meshes[(int)Assets.Room1WindowBlind].Collisions = meshCollision[16];
            // Room2 entries start at 17. Arrays are reference types, so each assignment stores a
            // reference to the CollisionMesh[][] held by the shared resource, and both sides see
            // the same arrays.
            meshes[(int)Assets.Room2Cabinet1].Collisions = meshCollision[17];
            meshes[(int)Assets.Room2Cabinet2].Collisions = meshCollision[18];
            meshes[(int)Assets.Room2Cabinet4].Collisions = meshCollision[19];
            meshes[(int)Assets.Room2Cabinet5].Collisions = meshCollision[20];
            meshes[(int)Assets.Room2Cabinet6].Collisions = meshCollision[21];
            meshes[(int)Assets.Room2Cabinet7].Collisions = meshCollision[22];
            meshes[(int)Assets.Room2Cabinet8].Collisions = meshCollision[23];
            meshes[(int)Assets.Room2Cabinet9].Collisions = meshCollision[24];
            meshes[(int)Assets.Room2Cabinet10].Collisions = meshCollision[25];
            meshes[(int)Assets.Room2Cabinet11].Collisions = meshCollision[26];
            meshes[(int)Assets.Room2Chair].Collisions = meshCollision[27];
            meshes[(int)Assets.Room2Cooker].Collisions = meshCollision[28];
            meshes[(int)Assets.Room2Extractor].Collisions = meshCollision[29];
            meshes[(int)Assets.Room2Fridge].Collisions = meshCollision[30];
            meshes[(int)Assets.Room2Island].Collisions = meshCollision[31];
            meshes[(int)Assets.Room2LightShade].Collisions = meshCollision[32];
            meshes[(int)Assets.Room2Microwave].Collisions = meshCollision[33];
            meshes[(int)Assets.Room2Room].Collisions = meshCollision[34];
            meshes[(int)Assets.Room2WindowBlind].Collisions = meshCollision[36];
            // Room3 takes entries 37 to 55, again in alphabetical order: Room3Bed, Room3BedChest,
            // Room3BookShelf and so on.
            meshes[(int)Assets.Room3Bed].Collisions = meshCollision[37];
            meshes[(int)Assets.Room3BedChest].Collisions = meshCollision[38];
            meshes[(int)Assets.Room3BookShelf].Collisions = meshCollision[39];
            meshes[(int)Assets.Room3Cabinet].Collisions = meshCollision[40];
            meshes[(int)Assets.Room3Chair].Collisions = meshCollision[41];
            meshes[(int)Assets.Room3Curtain1].Collisions = meshCollision[42];
            meshes[(int)Assets.Room3Curtain2].Collisions = meshCollision[43];
            meshes[(int)Assets.Room3Drawers1].Collisions = meshCollision[44];
            meshes[(int)Assets.Room3Drawers2].Collisions = meshCollision[45];
            meshes[(int)Assets.Room3Light].Collisions = meshCollision[46];
            meshes[(int)Assets.Room3Mirror].Collisions = meshCollision[47];
            meshes[(int)Assets.Room3Picture1].Collisions = meshCollision[48];
            meshes[(int)Assets.Room3Room].Collisions = meshCollision[49];
            meshes[(int)Assets.Room3Rug].Collisions = meshCollision[50];
            meshes[(int)Assets.Room3SideChair].Collisions = meshCollision[51];
            meshes[(int)Assets.Room3SideTable].Collisions = meshCollision[52];
            meshes[(int)Assets.Room3TallCabinet].Collisions = meshCollision[53];
            meshes[(int)Assets.Room3Window].Collisions = meshCollision[54];
            meshes[(int)Assets.Room3WindowBox].Collisions = meshCollision[55];
            // Room4 takes entries 56 to 71, from Room4Bin through Room4WindowBlind.
            meshes[(int)Assets.Room4Bin].Collisions = meshCollision[56];
            meshes[(int)Assets.Room4Book1].Collisions = meshCollision[57];
            meshes[(int)Assets.Room4BookShelf1].Collisions = meshCollision[58];
            meshes[(int)Assets.Room4BookShelf2].Collisions = meshCollision[59];
            meshes[(int)Assets.Room4BunkBed].Collisions = meshCollision[60];
            meshes[(int)Assets.Room4Cabinet1].Collisions = meshCollision[61];
            meshes[(int)Assets.Room4Cabinet2].Collisions = meshCollision[62];
            meshes[(int)Assets.Room4ChildChair].Collisions = meshCollision[63];
            meshes[(int)Assets.Room4ChildTable].Collisions = meshCollision[64];
            meshes[(int)Assets.Room4Drawers1].Collisions = meshCollision[65];
            meshes[(int)Assets.Room4LightShade].Collisions = meshCollision[66];
            meshes[(int)Assets.Room4NoticeBoard].Collisions = meshCollision[67];
            meshes[(int)Assets.Room4Picture2].Collisions = meshCollision[68];
            meshes[(int)Assets.Room4Room].Collisions = meshCollision[69];
            meshes[(int)Assets.Room4Rug].Collisions = meshCollision[70];
            meshes[(int)Assets.Room4WindowBlind].Collisions = meshCollision[71];
            // Room5 takes entries 72 to 111. Alphabetical order splits the beams: Beam1 to Beam7
            // take 72 to 78, but CrossBeam1, asset 134, lands at 92, after Room5Crate at 91.
            meshes[(int)Assets.Room5Beam1].Collisions = meshCollision[72];
            meshes[(int)Assets.Room5Beam2].Collisions = meshCollision[73];
            meshes[(int)Assets.Room5Beam3].Collisions = meshCollision[74];
            meshes[(int)Assets.Room5Beam4].Collisions = meshCollision[75];
            meshes[(int)Assets.Room5Beam5].Collisions = meshCollision[76];
            meshes[(int)Assets.Room5Beam6].Collisions = meshCollision[77];
            meshes[(int)Assets.Room5Beam7].Collisions = meshCollision[78];
            meshes[(int)Assets.Room5BookShelf].Collisions = meshCollision[79];
            meshes[(int)Assets.Room5Box1].Collisions = meshCollision[80];
            meshes[(int)Assets.Room5Box2].Collisions = meshCollision[81];
            meshes[(int)Assets.Room5Box3].Collisions = meshCollision[82];
            meshes[(int)Assets.Room5Box4].Collisions = meshCollision[83];
            meshes[(int)Assets.Room5Box5].Collisions = meshCollision[84];
            meshes[(int)Assets.Room5Box6].Collisions = meshCollision[85];
            meshes[(int)Assets.Room5Box7].Collisions = meshCollision[86];
            meshes[(int)Assets.Room5Box8].Collisions = meshCollision[87];
            meshes[(int)Assets.Room5Chair1].Collisions = meshCollision[88];
            meshes[(int)Assets.Room5Chair2].Collisions = meshCollision[89];
            meshes[(int)Assets.Room5Chest].Collisions = meshCollision[90];
            meshes[(int)Assets.Room5Crate].Collisions = meshCollision[91];
            meshes[(int)Assets.Room5CrossBeam1].Collisions = meshCollision[92];
            meshes[(int)Assets.Room5CrossBeam2].Collisions = meshCollision[93];
            meshes[(int)Assets.Room5CrossBeam3].Collisions = meshCollision[94];
            meshes[(int)Assets.Room5CrossBeam4].Collisions = meshCollision[95];
            meshes[(int)Assets.Room5CrossBeam5].Collisions = meshCollision[96];
            meshes[(int)Assets.Room5CrossBeam6].Collisions = meshCollision[97];
            meshes[(int)Assets.Room5CrossBeam7].Collisions = meshCollision[98];
            meshes[(int)Assets.Room5CrossBeam8].Collisions = meshCollision[99];
            meshes[(int)Assets.Room5CrossBeam9].Collisions = meshCollision[100];
            meshes[(int)Assets.Room5CrossBeam10].Collisions = meshCollision[101];
            meshes[(int)Assets.Room5CrossBeam11].Collisions = meshCollision[102];
            meshes[(int)Assets.Room5Drawers].Collisions = meshCollision[103];
            meshes[(int)Assets.Room5Folder].Collisions = meshCollision[104];
            meshes[(int)Assets.Room5Frames].Collisions = meshCollision[105];
            meshes[(int)Assets.Room5Guard].Collisions = meshCollision[106];
            meshes[(int)Assets.Room5Hatch].Collisions = meshCollision[107];
            meshes[(int)Assets.Room5Lamp].Collisions = meshCollision[108];
            meshes[(int)Assets.Room5Plank].Collisions = meshCollision[109];
            meshes[(int)Assets.Room5Rack1].Collisions = meshCollision[110];
            // Room5Room, at entry 111, is the last room entry.
            meshes[(int)Assets.Room5Room].Collisions = meshCollision[111];
            // The pads come last. Because Load replaces the wrapper, reloading TouchPad or any
            // asset above after this method has run gives a wrapper whose Collisions this class
            // does not set again until LoadSplash is called once more.
            meshes[(int)Assets.TouchPad].Collisions = meshCollision[112];
            // LandingPad reads entry 113, the highest index in the table, so the collision array
            // needs at least 114 elements or this line throws IndexOutOfRangeException.
            meshes[(int)Assets.LandingPad].Collisions = meshCollision[113];
        }
    }
}
