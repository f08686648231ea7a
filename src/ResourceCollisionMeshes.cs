/*
 * Holds a table of collision mesh data for each named scene object, loaded through the XNA content
 * pipeline from the Collision content folder. Each Assets value indexes one slot of meshes, and a
 * slot holds a CollisionMesh[][] as read by Load. Release empties a slot, and Meshes hands the
 * whole table to callers. LoadSplash fills the slots for the shared room objects, each room's
 * furniture and shell, TouchPad and LandingPad, so those slots stay null until it has run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace SelteRa
{
    /// <summary>
    /// Owns one slot per Assets entry; a slot is null until it is loaded and again after Release,
    /// so readers of Meshes must check a slot before indexing into it.
    /// </summary>
    public class ResourceCollisionMeshes
    {
        #region Constants
        /// <summary>
        /// Each value is an array index into meshes, so None must stay at 0 and NumAssets last.
        /// NumAssets only sizes the array and is not an asset.
        /// </summary>
        public enum Assets
        {
            /// <summary>
            /// None keeps slot 0 as a placeholder that is never loaded, so a zero or default Assets
            /// value finds null rather than real mesh data.
            /// </summary>
            None,

            RoomClock,
            RoomDoor1,
            RoomPicture1,
            Room1Bookcase,
            Room1Chair1,
            Room1Chair2,
            Room1Clock,
            Room1Curtain,
            Room1Lamp,
            Room1Room,
            Room1Rug,
            Room1Table,
            Room1TV,
            Room1TVTable,
            Room1Window,
            Room1WindowBlind,
            Room2Cabinet1,
            Room2Cabinet2,
            Room2Cabinet4,
            Room2Cabinet5,
            Room2Cabinet6,
            Room2Cabinet7,
            Room2Cabinet8,
            Room2Cabinet9,
            Room2Cabinet10,
            Room2Cabinet11,
            Room2Chair,
            Room2Cooker,
            Room2Extractor,
            Room2Fridge,
            Room2Island,
            Room2LightShade,
            Room2Microwave,
            Room2Room,
            /// <summary>
            /// LoadSplash has no Load call for Room2RoomCamera, so this slot is still null after it
            /// runs.
            /// </summary>
            Room2RoomCamera,
            Room2WindowBlind,
            Room3Bed,
            Room3BedChest,
            Room3BookShelf,
            Room3Cabinet,
            Room3Chair,
            Room3Curtain1,
            Room3Curtain2,
            Room3Drawers1,
            Room3Drawers2,
            Room3Light,
            Room3Mirror,
            Room3Picture1,
            Room3Room,
            Room3Rug,
            Room3SideChair,
            Room3SideTable,
            Room3TallCabinet,
            Room3Window,
            Room3WindowBox,
            Room4Bin,
            Room4Book1,
            Room4BookShelf1,
            Room4BookShelf2,
            Room4BunkBed,
            Room4Cabinet1,
            Room4Cabinet2,
            Room4ChildChair,
            Room4ChildTable,
            Room4Drawers1,
            Room4LightShade,
            Room4NoticeBoard,
            Room4Picture2,
            Room4Room,
            Room4Rug,
            Room4WindowBlind,
            Room5Beam1,
            Room5Beam2,
            Room5Beam3,
            Room5Beam4,
            Room5Beam5,
            Room5Beam6,
            Room5Beam7,
            Room5BookShelf,
            Room5Box1,
            Room5Box2,
            Room5Box3,
            Room5Box4,
            Room5Box5,
            Room5Box6,
            Room5Box7,
            Room5Box8,
            Room5Chair1,
            Room5Chair2,
            Room5Chest,
            Room5Crate,
            Room5CrossBeam1,
            Room5CrossBeam2,
            Room5CrossBeam3,
            Room5CrossBeam4,
            Room5CrossBeam5,
            Room5CrossBeam6,
            Room5CrossBeam7,
            Room5CrossBeam8,
            Room5CrossBeam9,
            Room5CrossBeam10,
            Room5CrossBeam11,
            Room5Drawers,
            Room5Folder,
            Room5Frames,
            Room5Guard,
            Room5Hatch,
            Room5Lamp,
            Room5Plank,
            Room5Rack1,
            Room5Room,
            /// <summary>
            /// TouchPad and LandingPad follow all the room objects and are loaded last by
            /// LoadSplash.
            /// </summary>
            TouchPad,
            LandingPad,
            NumAssets
        }

        #endregion

        #region Fields
        /// <summary>
        /// The outer index is the Assets value; each element is the CollisionMesh[][] read from one
        /// content file, with its two inner levels kept as the content reader built them.
        /// </summary>
        private CollisionMesh[][][] meshes;
        #endregion

        #region Constructors
        public ResourceCollisionMeshes()
        {
            // Only the outer level is allocated here, and every slot starts null.
            meshes = new CollisionMesh[(int)Assets.NumAssets][][];
            // A new array already holds null, so this only makes the None slot's emptiness
            // explicit.
            meshes[(int)Assets.None] = null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the live table rather than a copy, so any slot a caller changes is seen by every
        /// later reader.
        /// </summary>
        public CollisionMesh[][][] Meshes
        {
            get { return meshes; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads Collision/ plus assetName as a CollisionMesh[][] and stores it in the asset's
        /// slot, replacing any earlier value. If Content.Load throws for a missing or mistyped
        /// file, the assignment never happens and the slot keeps its old value. ContentManager
        /// caches by asset name, so loading the same name again through the same manager returns
        /// the cached object.
        /// </summary>
        public void Load(ContentManager Content, Assets asset, string assetName)
        {
            meshes[(int)asset] = Content.Load<CollisionMesh[][]>("Collision/" + assetName);
        }

        /// <summary>
        /// Drops only this table's reference. The ContentManager that loaded the data keeps its
        /// cached copy until that manager is unloaded, so a later Load of the same name gets the
        /// same object back.
        /// </summary>
        public void Release(Assets asset)
        {
            meshes[(int)asset] = null;
        }

        public void LoadBoot(ContentManager Content)
        {
        }

        /// <summary>
        /// Loads collision data for the scene objects in one pass. Each content name is the enum
        /// name in lower case under Collision/, and each call overwrites its slot. Every Assets
        /// entry except None, Room2RoomCamera and NumAssets is loaded here. If one Load throws, the
        /// slots before it are already filled and the rest remain as they were.
        /// </summary>
        public void LoadSplash(ContentManager Content)
        {
            // The shared room objects come first, then each room's objects in room order,
            // following the enum.
            Load(Content, Assets.RoomClock, "roomclock");
            Load(Content, Assets.RoomDoor1, "roomdoor1");
            Load(Content, Assets.RoomPicture1, "roompicture1");
            Load(Content, Assets.Room1Bookcase, "room1bookcase");
            Load(Content, Assets.Room1Chair1, "room1chair1");
            Load(Content, Assets.Room1Chair2, "room1chair2");
            Load(Content, Assets.Room1Clock, "room1clock");
            Load(Content, Assets.Room1Curtain, "room1curtain");
            Load(Content, Assets.Room1Lamp, "room1lamp");
            Load(Content, Assets.Room1Room, "room1room");
            Load(Content, Assets.Room1Rug, "room1rug");
            Load(Content, Assets.Room1Table, "room1table");
            Load(Content, Assets.Room1TV, "room1tv");
            Load(Content, Assets.Room1TVTable, "room1tvtable");
            Load(Content, Assets.Room1Window, "room1window");
            Load(Content, Assets.Room1WindowBlind, "room1windowblind");
            Load(Content, Assets.Room2Cabinet1, "room2cabinet1");
            Load(Content, Assets.Room2Cabinet2, "room2cabinet2");
            Load(Content, Assets.Room2Cabinet4, "room2cabinet4");
            Load(Content, Assets.Room2Cabinet5, "room2cabinet5");
            Load(Content, Assets.Room2Cabinet6, "room2cabinet6");
            Load(Content, Assets.Room2Cabinet7, "room2cabinet7");
            Load(Content, Assets.Room2Cabinet8, "room2cabinet8");
            Load(Content, Assets.Room2Cabinet9, "room2cabinet9");
            Load(Content, Assets.Room2Cabinet10, "room2cabinet10");
            Load(Content, Assets.Room2Cabinet11, "room2cabinet11");
            Load(Content, Assets.Room2Chair, "room2chair");
            Load(Content, Assets.Room2Cooker, "room2cooker");
            Load(Content, Assets.Room2Extractor, "room2extractor");
            Load(Content, Assets.Room2Fridge, "room2fridge");
            Load(Content, Assets.Room2Island, "room2island");
            Load(Content, Assets.Room2LightShade, "room2lightshade");
            Load(Content, Assets.Room2Microwave, "room2microwave");
            Load(Content, Assets.Room2Room, "room2room");
            // Room2RoomCamera sits between Room2Room and Room2WindowBlind in Assets but has no
            // call here.
            Load(Content, Assets.Room2WindowBlind, "room2windowblind");
            Load(Content, Assets.Room3Bed, "room3bed");
            Load(Content, Assets.Room3BedChest, "room3bedchest");
            Load(Content, Assets.Room3BookShelf, "room3bookshelf");
            Load(Content, Assets.Room3Cabinet, "room3cabinet");
            Load(Content, Assets.Room3Chair, "room3chair");
            Load(Content, Assets.Room3Curtain1, "room3curtain1");
            Load(Content, Assets.Room3Curtain2, "room3curtain2");
            Load(Content, Assets.Room3Drawers1, "room3drawers1");
            Load(Content, Assets.Room3Drawers2, "room3drawers2");
            Load(Content, Assets.Room3Light, "room3light");
            Load(Content, Assets.Room3Mirror, "room3mirror");
            Load(Content, Assets.Room3Picture1, "room3picture1");
            Load(Content, Assets.Room3Room, "room3room");
            Load(Content, Assets.Room3Rug, "room3rug");
            Load(Content, Assets.Room3SideChair, "room3sidechair");
            Load(Content, Assets.Room3SideTable, "room3sidetable");
            Load(Content, Assets.Room3TallCabinet, "room3tallcabinet");
            Load(Content, Assets.Room3Window, "room3window");
            Load(Content, Assets.Room3WindowBox, "room3windowbox");
            Load(Content, Assets.Room4Bin, "room4bin");
            Load(Content, Assets.Room4Book1, "room4book1");
            Load(Content, Assets.Room4BookShelf1, "room4bookshelf1");
            Load(Content, Assets.Room4BookShelf2, "room4bookshelf2");
            Load(Content, Assets.Room4BunkBed, "room4bunkbed");
            Load(Content, Assets.Room4Cabinet1, "room4cabinet1");
            Load(Content, Assets.Room4Cabinet2, "room4cabinet2");
            Load(Content, Assets.Room4ChildChair, "room4childchair");
            Load(Content, Assets.Room4ChildTable, "room4childtable");
            Load(Content, Assets.Room4Drawers1, "room4drawers1");
            Load(Content, Assets.Room4LightShade, "room4lightshade");
            Load(Content, Assets.Room4NoticeBoard, "room4noticeboard");
            Load(Content, Assets.Room4Picture2, "room4picture2");
            Load(Content, Assets.Room4Room, "room4room");
            Load(Content, Assets.Room4Rug, "room4rug");
            Load(Content, Assets.Room4WindowBlind, "room4windowblind");
            Load(Content, Assets.Room5Beam1, "room5beam1");
            Load(Content, Assets.Room5Beam2, "room5beam2");
            Load(Content, Assets.Room5Beam3, "room5beam3");
            Load(Content, Assets.Room5Beam4, "room5beam4");
            Load(Content, Assets.Room5Beam5, "room5beam5");
            Load(Content, Assets.Room5Beam6, "room5beam6");
            Load(Content, Assets.Room5Beam7, "room5beam7");
            Load(Content, Assets.Room5BookShelf, "room5bookshelf");
            Load(Content, Assets.Room5Box1, "room5box1");
            Load(Content, Assets.Room5Box2, "room5box2");
            Load(Content, Assets.Room5Box3, "room5box3");
            Load(Content, Assets.Room5Box4, "room5box4");
            Load(Content, Assets.Room5Box5, "room5box5");
            Load(Content, Assets.Room5Box6, "room5box6");
            Load(Content, Assets.Room5Box7, "room5box7");
            Load(Content, Assets.Room5Box8, "room5box8");
            Load(Content, Assets.Room5Chair1, "room5chair1");
            Load(Content, Assets.Room5Chair2, "room5chair2");
            Load(Content, Assets.Room5Chest, "room5chest");
            Load(Content, Assets.Room5Crate, "room5crate");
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
            Load(Content, Assets.Room5Drawers, "room5drawers");
            Load(Content, Assets.Room5Folder, "room5folder");
            Load(Content, Assets.Room5Frames, "room5frames");
            Load(Content, Assets.Room5Guard, "room5guard");
            Load(Content, Assets.Room5Hatch, "room5hatch");
            Load(Content, Assets.Room5Lamp, "room5lamp");
            Load(Content, Assets.Room5Plank, "room5plank");
            Load(Content, Assets.Room5Rack1, "room5rack1");
            Load(Content, Assets.Room5Room, "room5room");
            // The two pads are loaded after every room, matching their place at the end of Assets.
            Load(Content, Assets.TouchPad, "touchpad");
            Load(Content, Assets.LandingPad, "landingpad");
        }
        #endregion
    }
}
