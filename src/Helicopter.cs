/*
 * Describes the four selectable helicopters. A nested details object holds each one's stats, mesh
 * and sound asset choices, blade placement, colours and flight tuning numbers, and the constructor
 * fills it for a given index. The details start from field initialisers that match helicopter 0,
 * and each later index overrides only what differs. GetColours writes the colour pair straight
 * into the details' fields. Lock state is read from the game's cheat code bit list, and NameAsset
 * maps the index onto a texture enum by offset.
 */
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class Helicopter
    {
        /// <summary>
        /// A plain data record whose fields are all public and mutable, so the Helicopter
        /// constructor can overwrite the defaults after construction.
        /// </summary>
        public class HelicopterDetails
        {
            public int Speed;
            public int Control;
            public int Difficulty;

            /// <summary>
            /// The bit handed to the cheat code bit list by IsLocked. Helicopters 0 and 1 pass
            /// Bits.None, while 2 and 3 pass their own unlock bits.
            /// </summary>
            public Bitlist.Bits BitlistLocked;
            
            /// <summary>
            /// Helicopter 0 keeps all of the mesh, offset, scale, speed, sound and scrape defaults
            /// below, since its constructor case changes none of them. Cases 1 to 3 replace most of
            /// them, and anything a case skips stays at these values.
            /// </summary>
            public ResourceMeshes.Assets AssetHeliBody = ResourceMeshes.Assets.Heli1Body;
            public ResourceMeshes.Assets AssetHeliBlades = ResourceMeshes.Assets.Heli1Blades;
            public ResourceMeshes.Assets AssetHeliBladesRear = ResourceMeshes.Assets.Heli1BladesRear;
            public ResourceMeshes.Assets AssetHeliBladesBreak = ResourceMeshes.Assets.Heli1BladesBreak;
            public ResourceMeshes.Assets AssetHeliBlade1 = ResourceMeshes.Assets.Heli1Blade1;
            public ResourceMeshes.Assets AssetHeliBlade2 = ResourceMeshes.Assets.Heli1Blade2;
            public ResourceMeshes.Assets AssetHeliBlade3 = ResourceMeshes.Assets.Heli1Blade3;
            public ResourceMeshes.Assets AssetHeliBlade4 = ResourceMeshes.Assets.Heli1Blade4;
            public Vector3 BladeOffset = new Vector3(0.0f, 0.0665f, 0.0f);
            public float BladeScale = 0.87f;
            public Vector3 BladeRearOffset = new Vector3(-0.2148f, 0.0365f, -0.0100f);
            public float BladeRearScale = 1.125f;
            public float BladeSpeed = 1.0f;
            public ResourceSounds.Assets AssetRotor = ResourceSounds.Assets.Rotor1;
            public float ScrapeVolume = 1f;

            /// <summary>
            /// These defaults equal the pair GetColours returns for indices 0 and 2 and for any
            /// unknown index. Every constructor case overwrites both anyway.
            /// </summary>
            public Vector3 Colour0 = new Vector3(1.0f, 1.0f, 1.0f);
            public Vector3 Colour1 = new Vector3(1.0f, 0.0f, 0.0f);

            /// <summary>
            /// Flight and camera tuning. Helicopter 0 keeps all ten of these defaults, while cases
            /// 1, 2 and 3 each set all ten explicitly.
            /// </summary>
            public Vector3 LandingCentre = new Vector3(0.03f, 0.0f, 0.0f);
            public float GravityScaler = 1.0f;
            public float DeltaYScaler = 2.0f;
            public float PlayerDeltaYInterp = 2.0f;
            public float PlayerDeltaYScaler = 2.0f;
            public float DeltaXZBase = 6.0f;
            public float DeltaXZScaler = 0.5f;
            public float PlayerDeltaXZInterp = 1.0f;
            public float PlayerDeltaXZScaler = 0.2f;
            public float CameraLookAtBlend = 0.7f;
            
            /// <summary>
            /// Takes only the three stats and the lock bit. Everything else comes from the field
            /// initialisers, which run before this body.
            /// </summary>
            public HelicopterDetails(int speed, int control, int difficulty, Bitlist.Bits bitlistLocked)
            {
                Speed = speed;
                Control = control;
                Difficulty = difficulty;
                BitlistLocked = bitlistLocked;
            }

            /// <summary>
            /// Returns whatever the cheat code bit list reports for BitlistLocked, without
            /// consulting any other state.
            /// </summary>
            public bool IsLocked()
            {
                return Program.Game.CheatCode.GetBits(BitlistLocked);
            }
        }

        /// <summary>
        /// The helicopter number, chosen from 0 to 3 by the constructor's switch. NameAsset also
        /// uses it as an enum offset.
        /// </summary>
        private int index;
        private HelicopterDetails details;

        public int Index {get{return index;}}
        public HelicopterDetails Details {get{return details;}}

        /// <summary>
        /// Static, so colours can be looked up by index without building a Helicopter. Every path
        /// assigns both out values, and every index other than 1 and 3 gets the same pair as index
        /// 0.
        /// </summary>
        public static void GetColours(int index, out Vector3 colour0, out Vector3 colour1)
        {
            // Colours
            switch (index)
            {
                case 0:
                    colour0 = new Vector3(1.0f, 1.0f, 1.0f);
                    colour1 = new Vector3(1.0f, 0.0f, 0.0f);
                    break;

                case 1:
                    colour0 = new Vector3(0.0f, 0.0f, 7.0f);
                    colour1 = new Vector3(1.0f, 1.0f, 1.0f);
                    break;

                case 2:
                    colour0 = new Vector3(1.0f, 1.0f, 1.0f);
                    colour1 = new Vector3(1.0f, 0.0f, 0.0f);
                    break;

                case 3:
                    colour0 = new Vector3(0.0f, 0.5f, 0.0f);
                    colour1 = new Vector3(1.0f, 1.0f, 1.0f);
                    break;

                default:
                    colour0 = new Vector3(1.0f, 1.0f, 1.0f);
                    colour1 = new Vector3(1.0f, 0.0f, 0.0f);
                    break;
            }
        }

        /// <summary>
        /// An index outside 0 to 3 matches no case, so details stays null and Details returns null.
        /// </summary>
        public Helicopter(int index)
        {
            this.index = index;

            switch (index)
            {
                case 0:
                    // Index 0 changes nothing but its colours, so it flies and renders with the
                    // HelicopterDetails defaults.
                    details = new HelicopterDetails(2, 4, 1, Bitlist.Bits.None);

                    // Colours
                    GetColours(index, out details.Colour0, out details.Colour1);
                    break;

                case 1:
                    details = new HelicopterDetails(3, 3, 2, Bitlist.Bits.None);

                    details.AssetHeliBody = ResourceMeshes.Assets.Heli2Body;
                    details.AssetHeliBlades = ResourceMeshes.Assets.Heli2Blades;
                    details.AssetHeliBladesRear = ResourceMeshes.Assets.Heli2BladesRear;
                    details.AssetHeliBladesBreak = ResourceMeshes.Assets.Heli2BladesBreak;
                    details.AssetHeliBlade1 = ResourceMeshes.Assets.Heli2Blade1;
                    // Only Blade1 and Blade3 get meshes here, and Blade2 and Blade4 are set to
                    // None. Index 2 does the same, while index 3 assigns all four.
                    details.AssetHeliBlade2 = ResourceMeshes.Assets.None;
                    details.AssetHeliBlade3 = ResourceMeshes.Assets.Heli2Blade3;
                    details.AssetHeliBlade4 = ResourceMeshes.Assets.None;
                    details.BladeOffset = new Vector3(0.0f, 0.0665f, 0.0f);
                    details.BladeScale = 0.86f;
                    details.BladeRearOffset = new Vector3(-0.2655f, 0.011f, -0.00825f);
                    details.BladeSpeed = 1.5f;
                    details.AssetRotor = ResourceSounds.Assets.Rotor3;

                    // Colours
                    GetColours(index, out details.Colour0, out details.Colour1);

                    // GetColours touches only Colour0 and Colour1, so fetching colours before this
                    // tuning block has no effect on it.
                    details.LandingCentre = new Vector3(0.045f, 0.0f, 0.0f);
                    details.GravityScaler = 1.2f;
                    details.DeltaYScaler = 1.0f;
                    details.PlayerDeltaYInterp = 2.0f;
                    details.PlayerDeltaYScaler = 5.0f;
                    details.DeltaXZBase = 5.5f;
                    details.DeltaXZScaler = 0.5f;
                    details.PlayerDeltaXZInterp = 0.5f;
                    details.PlayerDeltaXZScaler = 0.5f;
                    details.CameraLookAtBlend = 0.8f;
                    break;

                case 2:
                    details = new HelicopterDetails(4, 3, 4, Bitlist.Bits.UnlockedHelicopter2);

                    details.AssetHeliBody = ResourceMeshes.Assets.Heli3Body;
                    details.AssetHeliBlades = ResourceMeshes.Assets.Heli3Blades;
                    details.AssetHeliBladesRear = ResourceMeshes.Assets.Heli3BladesRear;
                    details.AssetHeliBladesBreak = ResourceMeshes.Assets.Heli3BladesBreak;
                    details.AssetHeliBlade1 = ResourceMeshes.Assets.Heli3Blade1;
                    details.AssetHeliBlade2 = ResourceMeshes.Assets.None;
                    details.AssetHeliBlade3 = ResourceMeshes.Assets.Heli3Blade3;
                    details.AssetHeliBlade4 = ResourceMeshes.Assets.None;
                    details.BladeOffset = new Vector3(0.0f, 0.08f, 0.0f);
                    details.BladeScale = 0.8f;
                    details.BladeRearOffset = new Vector3(-0.2343f, 0.014f, -0.009f);
                    details.BladeSpeed = 1.25f;
                    details.AssetRotor = ResourceSounds.Assets.Rotor2;

                    // Colours
                    GetColours(index, out details.Colour0, out details.Colour1);

                    details.LandingCentre = new Vector3(0.0375f, 0.0f, 0.0f);
                    details.GravityScaler = 1.0f;
                    details.DeltaYScaler = 1.0f;
                    details.PlayerDeltaYInterp = 2.0f;
                    details.PlayerDeltaYScaler = 5.0f;
                    details.DeltaXZBase = 6.75f;
                    details.DeltaXZScaler = 0.5f;
                    details.PlayerDeltaXZInterp = 0.5f;
                    details.PlayerDeltaXZScaler = 0.5f;
                    details.CameraLookAtBlend = 0.8f;
                    break;

                case 3:
                    // Index 3 sets no BladeSpeed, so it keeps the 1.0 default. It is also the only
                    // case that lowers ScrapeVolume, to 0.25.
                    details = new HelicopterDetails(5, 1, 5, Bitlist.Bits.UnlockedHelicopter3) ;

                    details.AssetHeliBody = ResourceMeshes.Assets.Heli4Body;
                    details.AssetHeliBlades = ResourceMeshes.Assets.Heli4Blades;
                    details.AssetHeliBladesRear = ResourceMeshes.Assets.Heli4BladesRear;
                    details.AssetHeliBladesBreak = ResourceMeshes.Assets.Heli4BladesBreak;
                    details.AssetHeliBlade1 = ResourceMeshes.Assets.Heli4Blade1;
                    details.AssetHeliBlade2 = ResourceMeshes.Assets.Heli4Blade2;
                    details.AssetHeliBlade3 = ResourceMeshes.Assets.Heli4Blade3;
                    details.AssetHeliBlade4 = ResourceMeshes.Assets.Heli4Blade4;
                    details.BladeOffset = new Vector3(0.0f, 0.0575f, 0.0f);
                    details.BladeScale = 0.875f;
                    details.BladeRearOffset = new Vector3(-0.2745f, 0.0265f, -0.015f);
                    details.AssetRotor = ResourceSounds.Assets.Rotor4;
                    details.ScrapeVolume = 0.25f;

                    // Colours
                    GetColours(index, out details.Colour0, out details.Colour1);

                    details.LandingCentre = new Vector3(-0.07f, 0f, 0f);
                    details.GravityScaler = 1.2f;
                    details.DeltaYScaler = 1.0f;
                    details.PlayerDeltaYInterp = 2.0f;
                    details.PlayerDeltaYScaler = 5.0f;
                    details.DeltaXZBase = 9.0f;
                    details.DeltaXZScaler = 0.5f;
                    details.PlayerDeltaXZInterp = 1.0f;
                    details.PlayerDeltaXZScaler = 0.2f;
                    details.CameraLookAtBlend = 0.95f;
                    break;
            }
        }

        public ResourceTextures.Assets NameAsset()
        {
            // Adds the index to the first name texture's enum value. For example, index 2 yields
            // the member two places after NamesHeli1. This relies on the name textures being
            // declared consecutively in helicopter order.
            return ResourceTextures.Assets.NamesHeli1 + index; 
        }
    }
}
