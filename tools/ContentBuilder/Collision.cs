using System;
using System.Collections.Generic;
using System.IO;

namespace ContentBuilder
{
    /// <summary>
    /// Collision meshes in the layout CollisionMeshReader reads: two lists (player, camera) of
    /// convex hulls. Only the room shells and the pad platforms have a hull; the rest are empty.
    /// </summary>
    public static class Collision
    {
        private const float Wall = 0.5f;    // Thickness of each box of a room shell

        // Room bounds (x min, x max, z min, z max, ceiling), around every position the level code
        // uses in that room, floor at y = 0.
        private static readonly Dictionary<string, float[]> rooms = new Dictionary<string, float[]>
        {
            { "room1room", new[] { -2.3f, 2.3f, -2.8f, 2.4f, 2.6f } },
            { "room2room", new[] { -2.8f, 2.5f, -2.5f, 2.4f, 2.6f } },
            { "room3room", new[] { -2.3f, 2.3f, -3.7f, 2.6f, 2.6f } },
            { "room4room", new[] { -2.45f, 1.15f, -0.4f, 3.8f, 2.4f } },
            { "room5room", new[] { -2.2f, 2.2f, -4.1f, 2.2f, 2.6f } },
        };

        // Radius of the pad each platform carries (PickupLandingPad.Radius, PickupTouchPad's).
        private static readonly Dictionary<string, float> pads = new Dictionary<string, float>
        {
            { "landingpad", 0.275f },
            { "touchpad", 0.21f },
        };

        // The unit box of the game's Collision class: centre, then the eight corners, with its
        // faces (four indices each) and edges (two each).
        private static readonly float[,] corners = { { 0, 0, 0 }, { -1, -1, -1 }, { 1, -1, -1 }, { 1, 1, -1 }, { -1, 1, -1 }, { -1, -1, 1 }, { 1, -1, 1 }, { 1, 1, 1 }, { -1, 1, 1 } };
        private static readonly ushort[] faces = { 4, 1, 5, 0, 7, 6, 2, 0, 3, 2, 1, 0, 8, 5, 6, 0, 7, 3, 4, 0, 2, 6, 5, 0 };
        private static readonly ushort[] edges = { 1, 2, 2, 3, 3, 4, 4, 1, 6, 5, 5, 8, 8, 7, 7, 6, 5, 1, 4, 8, 2, 6, 7, 3 };

        public static byte[] Mesh(string name)
        {
            List<float[]> boxes = new List<float[]>();  // min x, y, z, max x, y, z
            float[] room;
            float radius;
            if (rooms.TryGetValue(name, out room))
            {
                float x0 = room[0], x1 = room[1], z0 = room[2], z1 = room[3], top = room[4];
                boxes.Add(new[] { x0 - Wall, -Wall, z0 - Wall, x1 + Wall, 0.0f, z1 + Wall });       // floor
                boxes.Add(new[] { x0 - Wall, top, z0 - Wall, x1 + Wall, top + Wall, z1 + Wall });   // ceiling
                boxes.Add(new[] { x0 - Wall, 0.0f, z0 - Wall, x0, top, z1 + Wall });                 // walls
                boxes.Add(new[] { x1, 0.0f, z0 - Wall, x1 + Wall, top, z1 + Wall });
                boxes.Add(new[] { x0, 0.0f, z0 - Wall, x1, top, z0 });
                boxes.Add(new[] { x0, 0.0f, z1, x1, top, z1 + Wall });
            }
            else if (pads.TryGetValue(name, out radius))
            {
                boxes.Add(new[] { -radius, -0.05f, -radius, radius, 0.0f, radius });
            }
            return Xnb.Object("SelteRa.CollisionMeshReader, SelteRa", w =>
            {
                WriteList(w, boxes);
                WriteList(w, new List<float[]>());
            });
        }

        private static void WriteList(BinaryWriter w, List<float[]> boxes)
        {
            w.Write((ushort)boxes.Count);
            if (boxes.Count == 0)
            {
                return;
            }
            w.Write((ushort)boxes.Count);
            foreach (float[] box in boxes)
            {
                w.Write((ushort)corners.GetLength(0));
                for (int i = 0; i < corners.GetLength(0); i++)
                {
                    w.Write(Half4(
                        (box[0] + box[3]) * 0.5f + corners[i, 0] * (box[3] - box[0]) * 0.5f,
                        (box[1] + box[4]) * 0.5f + corners[i, 1] * (box[4] - box[1]) * 0.5f,
                        (box[2] + box[5]) * 0.5f + corners[i, 2] * (box[5] - box[2]) * 0.5f));
                }
                WriteIndices(w, faces);
                WriteIndices(w, edges);
            }
        }

        private static void WriteIndices(BinaryWriter w, ushort[] indices)
        {
            w.Write((ushort)indices.Length);
            foreach (ushort index in indices)
            {
                w.Write(index);
            }
        }

        // A HalfVector4 as the reader unpacks it: x in the low 16 bits, then y and z, w = 0.
        private static ulong Half4(float x, float y, float z)
        {
            return BitConverter.HalfToUInt16Bits((Half)x) | ((ulong)BitConverter.HalfToUInt16Bits((Half)y) << 16) | ((ulong)BitConverter.HalfToUInt16Bits((Half)z) << 32);
        }
    }
}
