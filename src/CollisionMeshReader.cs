/*
 * Reads a two-slot table of collision meshes from a content stream. Each slot is either null or an
 * array of meshes. Each mesh is read as vertices, then face indices, then edge indices, so the
 * reads must follow the exact order the stream was written in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;

namespace SelteRa
{
    class CollisionMeshReader : ContentTypeReader<CollisionMesh[][]>
    {
        /// <summary>
        /// existingInstance is ignored, and a new table is built on every read.
        /// </summary>
        protected override CollisionMesh[][] Read(ContentReader input, CollisionMesh[][] existingInstance)
        {
            IGraphicsDeviceService service = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));

            //vars
            int size, size2, size3, size4, size5;
            CollisionMesh mesh;
            Vector4 buff;
            HalfVector4 half = new HalfVector4();

            // array 1st level
            CollisionMesh[][] arrayMesh = new CollisionMesh[2][];
            for (int i = 0; i < 2; i++)
            {
                arrayMesh[i] = null;

                // A zero here leaves the slot null. Any other value only acts as a flag, and the
                // mesh count follows it.
                size = input.ReadUInt16();
                if (size != 0)
                {
                    size2 = input.ReadUInt16();
                    arrayMesh[i] = new CollisionMesh[size2];

                    for (int j = 0; j < size2; j++)
                    {
                        //def
                        arrayMesh[i][j] = mesh = new CollisionMesh();

                        size3 = input.ReadUInt16();
                        mesh.Vertices = new Vector3[size3];
                        for (int k = 0; k < size3; k++)
                        {
                            // Each vertex takes eight bytes: four half floats unpacked into a
                            // Vector4, of which W is dropped.
                            half.PackedValue = input.ReadUInt64();
                            buff = half.ToVector4();
                            mesh.Vertices[k] = new Vector3(buff.X, buff.Y, buff.Z);
                        }

                        size4 = input.ReadUInt16();
                        // With a zero count Faces is not assigned here, and the same holds for
                        // Edges below.
                        if (size4 != 0)
                        {
                            mesh.Faces = new ushort[size4];
                            for (int k = 0; k < size4; k++)
                            {
                                mesh.Faces[k] = input.ReadUInt16();
                            }
                        }

                        size5 = input.ReadUInt16();
                        if (size5 != 0)
                        {
                            mesh.Edges = new ushort[size5];
                            for (int k = 0; k < size5; k++)
                            {
                                mesh.Edges[k] = input.ReadUInt16();
                            }
                        }
                    }
                }

            }

            return arrayMesh;
        }

    }
}
