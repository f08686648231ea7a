/*
 * Checks content loading and level data. One test writes a model file by hand into a temporary
 * folder and loads it through a ContentManager built on the shared game's services, then checks
 * the index range of the surface that comes back. The other builds room 3's level for the first
 * normal challenge and counts its small hoops.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Content;
using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class ContentTests
    {
        /// <summary>
        /// A model whose one surface covers indices 0 to 2 of a six-index mesh, written as the
        /// game's model reader reads it (the surface's length before its start).
        /// </summary>
        [Fact]
        public void ModelSurfacesKeepTheirIndexRange()
        {
            // The process id keeps this folder apart from that of a test run in parallel; a rerun
            // with the same id overwrites the file.
            string folder = Path.Combine(Path.GetTempPath(), "selteramodel-" + Environment.ProcessId);
            Directory.CreateDirectory(folder);
            MemoryStream body = new MemoryStream();
            BinaryWriter w = new BinaryWriter(body);
            // XNB body: one type reader (a 7-bit count of 1), its name and version 0, no shared
            // resources, then the root object's reader index, where 1 means the first reader.
            w.Write((byte)1);
            w.Write("SelteRa.ModelMeshReader, SelteRa");
            w.Write(0);
            w.Write((byte)0);
            w.Write((byte)1);
            w.Write((ushort)1);
            for (int i = 0; i < 10; i++)
            {
                w.Write(0.0f);      // bounds min, max, sphere centre and radius
            }
            w.Write(0);             // Position declaration
            // A count of 3 followed by three eight-byte zero entries.
            w.Write((ushort)3);
            for (int i = 0; i < 3; i++)
            {
                w.Write(0UL);
            }
            // Six indices written as i % 3 give 0, 1, 2, 0, 1, 2, so every index stays below the
            // three entries above.
            w.Write((ushort)6);
            for (int i = 0; i < 6; i++)
            {
                w.Write((ushort)(i % 3));
            }
            // One surface; the two zero words after its start close the body.
            w.Write((ushort)1);
            w.Write((ushort)3);     // length
            w.Write((ushort)0);     // start
            w.Write((ushort)0);
            w.Write((ushort)0);
            MemoryStream file = new MemoryStream();
            BinaryWriter f = new BinaryWriter(file);
            // XNB header: the magic letters, a platform letter, format version 5 and flags 0 for
            // an uncompressed file. The size that follows counts the whole file: 6 header bytes
            // plus 4 for the size itself plus the body.
            f.Write(new byte[] { (byte)'X', (byte)'N', (byte)'B', (byte)'d', 5, 0 });
            f.Write((int)(10 + body.Length));
            f.Write(body.ToArray());
            File.WriteAllBytes(Path.Combine(folder, "model.xnb"), file.ToArray());

            ContentManager content = new ContentManager(GameRunner.Game.Services, folder);
            // Assets load by name without the .xnb extension, relative to the folder given to the
            // ContentManager.
            ModelMesh[] meshes = content.Load<ModelMesh[]>("model");

            Assert.Equal(0, meshes[0].Surfaces[0].StartIndex);
            Assert.Equal(3, meshes[0].Surfaces[0].IndexCount);
            Assert.Null(meshes[1]);
        }

        [Fact]
        public void Room3FirstChallengeHasSixSmallHoops()
        {
            GameRunner.MainMenu();
            // Game type and challenge index are set before the level is built, so it is built for
            // the first normal challenge.
            GameRunner.Game.GameDetails.GameType = GameDetails.GameTypes.Normal;
            GameRunner.Game.GameDetails.ChallengeIndex = 0;
            Level3 level = new Level3();
            int small = 0;
            foreach (Pickup pickup in level.Pickups)
            {
                // Only PickupHoop instances with Small set are counted.
                if (pickup is PickupHoop && ((PickupHoop)pickup).Small)
                {
                    small++;
                }
            }
            Assert.Equal(6, small);
        }
    }
}
