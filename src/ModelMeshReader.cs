/*
 * Deserialises a content asset into an array of exactly three mesh slots, each either null or a
 * ModelMesh with bounds, vertices, indices and surfaces. Each slot starts with a UInt16 presence
 * marker. A non-zero marker is followed by a bounding box, a bounding sphere, a vertex
 * declaration, vertex data in that declaration's packed layout, the index list and the surface
 * list. Vertex and index buffers are created on the graphics device, taken from the content
 * manager's services, as soon as each array is filled. Surface texture names are resolved through
 * the game's texture resources, so both must be ready while content loads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics.PackedVector;

namespace SelteRa
{
    /// <summary>
    /// The content pipeline calls Read; existingInstance is ignored and a new array is always
    /// returned.
    /// </summary>
    internal class ModelMeshReader : ContentTypeReader<ModelMesh[]>
    {
        protected override ModelMesh[] Read(ContentReader input, ModelMesh[] existingInstance)
        {
            // Fetched once and shared by the vertex and index buffer creation of every slot.
            var gdm = (Microsoft.Xna.Framework.Graphics.IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(Microsoft.Xna.Framework.Graphics.IGraphicsDeviceService));

            // The slot count is fixed rather than read from the stream, so the writer must emit
            // exactly three slot records.
            var count = 3;
            ModelMesh[] output = new ModelMesh[count];

            ModelMesh mm;
            Vector3 min;
            Vector3 max;
            float radius;
            int meshCount;
            // These packed struct temporaries are overwritten for every vertex, so the loops
            // allocate nothing per vertex.
            HalfVector4 packedTemp = new HalfVector4();
            Bgra5551 packedColTemp = new Bgra5551();
            int nor;
            HalfVector4 packedNorTemp = new HalfVector4();
            HalfVector2 packedUVTemp = new HalfVector2();
            Vector3 tempPos;
            ushort surfaceStartTemp;
            ushort surfaceLengthTemp;
            int surfaceCountTemp;

            for (var index = 0; index < count; index++)
            {
                // A zero marks an empty slot, and nothing more is read for it. Any other value
                // only signals presence, and the variable is reused below for counts.
                meshCount = input.ReadUInt16();

                if (meshCount != 0)
                {
                    output[index] = mm = new ModelMesh();

                    // The stream order is min corner, max corner, then sphere centre and radius;
                    // reading out of order would misalign every later field.
                    min = input.ReadVector3();
                    max = input.ReadVector3();
                    mm.BoundBox = new BoundingBox(min, max);
                    mm.BoundPoints = new Vector3[8];

                    Helper.BoundingPoints(mm.BoundBox, mm.BoundPoints);

                    tempPos = input.ReadVector3();
                    radius = input.ReadSingle();

                    mm.BoundSphere = new BoundingSphere(tempPos, radius);
                    // The declaration is stored as a 32-bit integer and decides both the vertex
                    // layout read below and whether surfaces carry texture names.
                    mm.Declaration = (ModelMesh.ShaderDeclarations)input.ReadInt32();
                    // The vertex count is an unsigned 16-bit value, so a mesh holds at most 65535
                    // vertices, which matches the ushort index type.
                    meshCount = mm.VertexCount = input.ReadUInt16(); //num of vert

                    // Each case fills only the array for its declaration and reads fields in a
                    // fixed order: position, colour, normal, UV. Field sizes are 8 bytes for the
                    // HalfVector4 position, 2 for the Bgra5551 colour, 4 for an Int32 normal or 8
                    // for a HalfVector4 normal, and 4 for the HalfVector2 UV. For example,
                    // PositionColourNormalUV takes 8+2+4+4 = 18 bytes per vertex, so 100 vertices
                    // consume 1800 bytes. A declaration with no case reads no vertex bytes and
                    // leaves every vertex array unset.
                    switch (mm.Declaration)
                    {
                        case ModelMesh.ShaderDeclarations.Position:
                            {
                                VertexPosition[] verts = mm.VerticesPosition = new VertexPosition[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    verts[i].Set(packedTemp);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionColour:
                            {
                                VertexPositionColour[] verts = mm.VerticesPositionColour = new VertexPositionColour[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    packedColTemp.PackedValue = input.ReadUInt16();
                                    verts[i].Set(packedTemp, packedColTemp);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionNormal:
                            {
                                VertexPositionNormal[] verts = mm.VerticesPositionNormal = new VertexPositionNormal[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    // The Int32 normal is passed whole to Set, unlike the XYZW
                                    // form, which arrives as four half floats.
                                    nor = input.ReadInt32();
                                    verts[i].Set(packedTemp, nor);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionNormalXYZW:
                            {
                                VertexPositionNormalXYZW[] verts = mm.VerticesPositionNormalXYZW = new VertexPositionNormalXYZW[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    // The XYZW normal takes 8 bytes, so this layout uses 16 bytes
                                    // per vertex against 12 for PositionNormal.
                                    packedNorTemp.PackedValue = input.ReadUInt64();
                                    verts[i].Set(packedTemp, packedNorTemp);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionColourNormal:
                            {
                                VertexPositionColourNormal[] verts = mm.VerticesPositionColourNormal = new VertexPositionColourNormal[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    packedColTemp.PackedValue = input.ReadUInt16();
                                    nor = input.ReadInt32();
                                    verts[i].Set(packedTemp, packedColTemp, nor);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionColourNormalXYZW:
                            {
                                VertexPositionColourNormalXYZW[] verts = mm.VerticesPositionColourNormalXYZW = new VertexPositionColourNormalXYZW[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    packedColTemp.PackedValue = input.ReadUInt16();
                                    packedNorTemp.PackedValue = input.ReadUInt64();
                                    verts[i].Set(packedTemp, packedColTemp, packedNorTemp);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionUV:
                            {
                                VertexPositionUV[] verts = mm.VerticesPositionUV = new VertexPositionUV[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    // The UV arrives as one packed 32-bit value holding two half
                                    // floats.
                                    packedUVTemp.PackedValue = input.ReadUInt32();
                                    verts[i].Set(packedTemp, packedUVTemp);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionColourUV:
                            {
                                VertexPositionColourUV[] verts = mm.VerticesPositionColourUV = new VertexPositionColourUV[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    packedColTemp.PackedValue = input.ReadUInt16();
                                    packedUVTemp.PackedValue = input.ReadUInt32();
                                    verts[i].Set(packedTemp, packedColTemp, packedUVTemp);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionNormalUV:
                            {
                                VertexPositionNormalUV[] verts = mm.VerticesPositionNormalUV = new VertexPositionNormalUV[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    nor = input.ReadInt32();
                                    packedUVTemp.PackedValue = input.ReadUInt32();
                                    verts[i].Set(packedTemp, nor, packedUVTemp);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionNormalXYZWUV:
                            {
                                VertexPositionNormalXYZWUV[] verts = mm.VerticesPositionNormalXYZWUV = new VertexPositionNormalXYZWUV[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    packedNorTemp.PackedValue = input.ReadUInt64();
                                    packedUVTemp.PackedValue = input.ReadUInt32();
                                    verts[i].Set(packedTemp, packedNorTemp, packedUVTemp);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionColourNormalUV:
                            {
                                VertexPositionColourNormalUV[] verts = mm.VerticesPositionColourNormalUV = new VertexPositionColourNormalUV[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    packedColTemp.PackedValue = input.ReadUInt16();
                                    nor = input.ReadInt32();
                                    packedUVTemp.PackedValue = input.ReadUInt32();
                                    verts[i].Set(packedTemp, packedColTemp, nor, packedUVTemp);
                                }
                            }
                            break;

                        case ModelMesh.ShaderDeclarations.PositionColourNormalXYZWUV:
                            {
                                VertexPositionColourNormalXYZWUV[] verts = mm.VerticesPositionColourNormalXYZWUV = new VertexPositionColourNormalXYZWUV[meshCount];

                                for (var i = 0; i < meshCount; i++)
                                {
                                    packedTemp.PackedValue = input.ReadUInt64();
                                    packedColTemp.PackedValue = input.ReadUInt16();
                                    packedNorTemp.PackedValue = input.ReadUInt64();
                                    packedUVTemp.PackedValue = input.ReadUInt32();
                                    verts[i].Set(packedTemp, packedColTemp, packedNorTemp, packedUVTemp);
                                }
                            }
                            break;
                    }

                    // Built after the switch so it sees whichever vertex array was filled; it runs
                    // even when no case matched.
                    mm.CreateVertexBuffer(gdm.GraphicsDevice);

                    // The index count follows directly after the vertex data. Each index is a
                    // 2-byte UInt16, so 300 indices take 600 bytes.
                    meshCount = input.ReadUInt16();
                    mm.Indices = new ushort[meshCount];
                    for (var i = 0; i < meshCount; i++)
                    {
                        mm.Indices[i] = input.ReadUInt16();
                    }
                    // Called only after every index has been read into Indices.
                    mm.CreateIndexBuffer(gdm.GraphicsDevice);

                    // Each surface record gives its length before its start, the reverse of Set's
                    // parameter order, so the two reads must stay in this sequence.
                    surfaceCountTemp = input.ReadUInt16();
                    mm.Surfaces = new ModelMesh.ModelMeshSurface[surfaceCountTemp];
                    for (var i = 0; i < surfaceCountTemp; i++)
                    {
                        mm.Surfaces[i] = new ModelMesh.ModelMeshSurface();
                        surfaceLengthTemp = input.ReadUInt16();
                        surfaceStartTemp = input.ReadUInt16();
                        // Every surface is fixed to the triangle list primitive type; the stream
                        // stores no primitive type.
                        mm.Surfaces[i].Set(surfaceStartTemp, surfaceLengthTemp, Microsoft.Xna.Framework.Graphics.PrimitiveType.TriangleList);

                        // A texture name string follows only when the declaration's numeric value
                        // is at least PositionUV's, so the enum order is part of the stream
                        // format. For any other declaration, TextureIndex is not assigned here.
                        if ((int)mm.Declaration >= (int)ModelMesh.ShaderDeclarations.PositionUV)
                        {
                            // The name is resolved to an index at load time through Program.Game,
                            // which must already hold its texture resources.
                            mm.Surfaces[i].TextureIndex = Program.Game.ResourceTextures.FindAssetName(input.ReadString());
                        }
                    }
                }
                else
                {
                    // An empty slot stays null, so users of the three-entry array must check each
                    // entry.
                    output[index] = null;
                }
            }

            // Always three entries, each null or fully built.
            return output;
        }
    }
}
