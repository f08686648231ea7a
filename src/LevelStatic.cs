/*
 * Holds a level's static room objects and draws them in separate passes for outlines, cel shading,
 * shadows and transparent outlines. Each RoomObject stores a mesh asset, flag bits, a world matrix
 * built once from position and rotation, and four optional colours. Every draw method walks the
 * whole roomObjects array, skips null entries and entries whose Asset is zero, and then filters on
 * flag bits. RoomObjects must be assigned before any draw call, because each one reads the array's
 * Length.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace SelteRa
{
    public class LevelStatic
    {
        /// <summary>
        /// One placed mesh whose matrix is fixed at construction, so moving it means building a new
        /// object or writing Matrix directly.
        /// </summary>
        public class RoomObject
        {
            public ResourceMeshes.Assets Asset;
            /// <summary>
            /// The draw methods test these bits: Transparent, Hide, NoShadow and Colours.
            /// </summary>
            public Level.FlagMasks FlagMask;
            public Matrix Matrix;
            public Vector3 Colour0;
            public Vector3 Colour1;
            public Vector3 Colour2;
            public Vector3 Colour3;

            public RoomObject(Vector3 pos, Vector3 rot, ResourceMeshes.Assets asset, Level.FlagMasks flagMask)
            {
                Set(pos, rot, asset, flagMask);
            }

            public RoomObject(Vector3 pos, Vector3 rot, ResourceMeshes.Assets asset)
            {
                Set(pos, rot, asset, Level.FlagMasks.None);
            }

            /// <summary>
            /// Scale is always one. Colours start at zero and stay zero unless SetColours is
            /// called, which matters only when FlagMask includes Colours.
            /// </summary>
            private void Set(Vector3 pos, Vector3 rot, ResourceMeshes.Assets asset, Level.FlagMasks flagMask)
            {
                Asset = asset;
                FlagMask = flagMask;
                Helper.SetPosYawPitchRollScale(pos * 1f, rot, Vector3.One, out Matrix);
                Colour0 = Colour1 = Colour2 = Colour3 = Vector3.Zero;
            }

            public void SetColours(Vector3 colour0, Vector3 colour1, Vector3 colour2, Vector3 colour3)
            {
                Colour0 = colour0;
                Colour1 = colour1;
                Colour2 = colour2;
                Colour3 = colour3;
            }
        }

        RoomObject[] roomObjects;

        public RoomObject[] RoomObjects
        {
            get { return roomObjects; }
            set { roomObjects = value; }
        }

        /// <summary>
        /// Outlines are drawn first under the counter-clockwise cull state, and the default state
        /// is restored before cel shading so the shaded pass is culled normally. Objects flagged
        /// Transparent or Hide are left out of both passes.
        /// </summary>
        public void Draw()
        {
            RoomObject ro;
            int i;
            int max = roomObjects.Length;

            Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateCullModeCounterClockwise;

            for (i = 0; i < max; i++)
            {
                ro = roomObjects[i];

                if (ro != null && ro.Asset != 0 && (ro.FlagMask & (Level.FlagMasks.Transparent | Level.FlagMasks.Hide)) == 0)
                {
                    Program.Game.DrawMeshOutline(ro.Asset, ro.Matrix);
                }
            }

            //reset rasterizer state after drawing outlines
            Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateDefault;

            for (i = 0; i < max; i++)
            {
                ro = roomObjects[i];

                if (ro != null && ro.Asset != 0 && (ro.FlagMask & (Level.FlagMasks.Transparent | Level.FlagMasks.Hide)) == 0)
                {
                    // The four colour parameters are shared shader state, so they must be set
                    // before the colour draw call or the previous object's values would be used.
                    if ((ro.FlagMask & Level.FlagMasks.Colours) != 0)
                    {
                        Program.Game.ShaderEffects.ParamColour0.SetValue(ro.Colour0);
                        Program.Game.ShaderEffects.ParamColour1.SetValue(ro.Colour1);
                        Program.Game.ShaderEffects.ParamColour2.SetValue(ro.Colour2);
                        Program.Game.ShaderEffects.ParamColour3.SetValue(ro.Colour3);
                        Program.Game.DrawMeshCelShadeColour(ro.Asset, ro.Matrix);
                    }
                    else
                    {
                        Program.Game.DrawMeshCelShade(ro.Asset, ro.Matrix);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike Draw, this filter ignores Transparent, so transparent objects still cast shadows;
        /// only Hide or NoShadow excludes an object.
        /// </summary>
        public void DrawShadow()
        {
            RoomObject ro;
            int i;
            int max = roomObjects.Length;

            for (i = 0; i < max; i++)
            {
                ro = roomObjects[i];

                if (ro != null && ro.Asset != 0 && (ro.FlagMask & (Level.FlagMasks.Hide | Level.FlagMasks.NoShadow)) == 0)
                {
                    Program.Game.DrawMeshShadowDynamicPos(ro.Asset, ro.Matrix);
                }
            }
        }

        /// <summary>
        /// Selects objects on the Transparent flag alone, draws only their outlines, and restores
        /// the default rasterizer state at the end.
        /// </summary>
        public void DrawTransparent()
        {
            RoomObject ro;
            int i;
            int max = roomObjects.Length;

            Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateCullModeCounterClockwise;

            for (i = 0; i < max; i++)
            {
                ro = roomObjects[i];

                if (ro != null && ro.Asset != 0 && (ro.FlagMask & Level.FlagMasks.Transparent) != 0)
                {
                    Program.Game.DrawMeshOutline(ro.Asset, ro.Matrix);
                }
            }

            Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateDefault;
        }
    }
}
