using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    /// <summary>
    /// Holds one mesh's vertices in exactly one of twelve layouts, chosen by Declaration, plus a
    /// shared ushort index list split into surfaces that are drawn in order.
    /// </summary>
    public class ModelMesh
    {
        /// <summary>
        /// Each value pairs with one vertex array below and one vertex declaration on the shader
        /// effects object. Adding a layout means adding the array, a declaration and a case in
        /// CreateVertexBuffer.
        /// </summary>
        public enum ShaderDeclarations
        {
            Position,
            PositionColour,
            PositionNormal,
            PositionNormalXYZW,
            PositionColourNormal,
            PositionColourNormalXYZW,
            PositionUV,
            PositionColourUV,
            PositionNormalUV,
            PositionNormalXYZWUV,
            PositionColourNormalUV,
            PositionColourNormalXYZWUV,
        }
        
        /// <summary>
        /// Describes how far the mesh is pushed out for the shadow pass. Nothing in this class
        /// reads it; the code that draws shadows uses it.
        /// </summary>
        public float ShadowExtrudeDist = 3.0f;  // scale that the model grows when shadowmapping

        /// <summary>
        /// Only the vertex array that matches this value has to be filled. CreateVertexBuffer reads
        /// that array alone and throws if it is null.
        /// </summary>
        public ShaderDeclarations Declaration;
        public VertexPosition[] VerticesPosition;
        public VertexPositionColour[] VerticesPositionColour;
        public VertexPositionNormal[] VerticesPositionNormal;
        public VertexPositionNormalXYZW[] VerticesPositionNormalXYZW;
        public VertexPositionColourNormal[] VerticesPositionColourNormal;
        public VertexPositionColourNormalXYZW[] VerticesPositionColourNormalXYZW;
        public VertexPositionUV[] VerticesPositionUV;
        public VertexPositionColourUV[] VerticesPositionColourUV;
        public VertexPositionNormalUV[] VerticesPositionNormalUV;
        public VertexPositionNormalXYZWUV[] VerticesPositionNormalXYZWUV;
        public VertexPositionColourNormalUV[] VerticesPositionColourNormalUV;
        public VertexPositionColourNormalXYZWUV[] VerticesPositionColourNormalXYZWUV;
        /// <summary>
        /// Passed as the vertex range to every indexed draw. It has to cover every index the
        /// surfaces use, so for a mesh of 200 vertices the indices must stay within 0 to 199.
        /// </summary>
        public int VertexCount;
        /// <summary>
        /// Indices are 16-bit, so one mesh can address at most 65536 vertices.
        /// </summary>
        public ushort[] Indices;
        public VertexBuffer VertexBuffer;
        public IndexBuffer IndexBuffer;
        /// <summary>
        /// Surfaces are drawn in array order. Draw and DrawTextured throw if this array is null,
        /// and draw nothing if it is empty.
        /// </summary>
        public ModelMeshSurface[] Surfaces;
        public BoundingBox BoundBox;
        public Vector3[] BoundPoints;
        public BoundingSphere BoundSphere;
        
        /// <summary>
        /// Builds a write-only GPU buffer sized to the array that matches Declaration and uploads
        /// that array once. The CPU array stays in place, but the buffer cannot be read back.
        /// </summary>
        public void CreateVertexBuffer(GraphicsDevice graphicsDevice)
        {
            // A Declaration with no matching case leaves VertexBuffer as it was, which is null on
            // a new mesh.
            switch (Declaration)
            {
                case ShaderDeclarations.Position:
                    // The element count comes from the array length and not from VertexCount, so
                    // the two can differ if they are set apart.
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPosition,
                        VerticesPosition.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPosition>(VerticesPosition);
                    break;
                case ShaderDeclarations.PositionColour:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionColour,
                        VerticesPositionColour.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionColour>(VerticesPositionColour);
                    break;
                case ShaderDeclarations.PositionNormal:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionNormal,
                        VerticesPositionNormal.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionNormal>(VerticesPositionNormal);
                    break;
                case ShaderDeclarations.PositionNormalXYZW:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionNormalXYZW,
                        VerticesPositionNormalXYZW.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionNormalXYZW>(VerticesPositionNormalXYZW);
                    break;
                case ShaderDeclarations.PositionColourNormal:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionColourNormal,
                        VerticesPositionColourNormal.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionColourNormal>(VerticesPositionColourNormal);
                    break;
                case ShaderDeclarations.PositionColourNormalXYZW:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionColourNormalXYZW,
                        VerticesPositionColourNormalXYZW.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionColourNormalXYZW>(VerticesPositionColourNormalXYZW);
                    break;
                case ShaderDeclarations.PositionUV:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionUV,
                        VerticesPositionUV.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionUV>(VerticesPositionUV);
                    break;
                case ShaderDeclarations.PositionColourUV:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionColourUV,
                        VerticesPositionColourUV.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionColourUV>(VerticesPositionColourUV);
                    break;
                case ShaderDeclarations.PositionNormalUV:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionNormalUV,
                        VerticesPositionNormalUV.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionNormalUV>(VerticesPositionNormalUV);
                    break;
                case ShaderDeclarations.PositionNormalXYZWUV:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionNormalXYZWUV,
                        VerticesPositionNormalXYZWUV.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionNormalXYZWUV>(VerticesPositionNormalXYZWUV);
                    break;
                case ShaderDeclarations.PositionColourNormalUV:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionColourNormalUV,
                        VerticesPositionColourNormalUV.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionColourNormalUV>(VerticesPositionColourNormalUV);
                    break;
                case ShaderDeclarations.PositionColourNormalXYZWUV:
                    VertexBuffer = new VertexBuffer(
                        graphicsDevice,
                        Program.Game.ShaderEffects.DeclarationVertexPositionColourNormalXYZWUV,
                        VerticesPositionColourNormalXYZWUV.Length,
                        BufferUsage.WriteOnly
                    );

                    // Set vertices into buffer
                    VertexBuffer.SetData<VertexPositionColourNormalXYZWUV>(VerticesPositionColourNormalXYZWUV);
                    break;
            }

        }
        
        /// <summary>
        /// Uploads Indices once into a write-only 16-bit index buffer. This has to run before
        /// either draw method, because both set IndexBuffer on the device.
        /// </summary>
        public void CreateIndexBuffer(GraphicsDevice graphicsDevice)
        {
            // Create index buffer
            IndexBuffer = new IndexBuffer(
                graphicsDevice,
                typeof(ushort),
                Indices.Length,
                BufferUsage.WriteOnly
            );

            // Set indices into buffer
            IndexBuffer.SetData<ushort>(Indices);
        }
        
        /// <summary>
        /// Binds this mesh's vertex buffer to the device. The declaration argument is not read,
        /// because the layout was fixed when the buffer was created.
        /// </summary>
        public void SetDeclaration(GraphicsDevice graphicsDevice, ShaderDeclarations declaration)
        {
            graphicsDevice.SetVertexBuffer(VertexBuffer);
        }

        /// <summary>
        /// Draws every surface with one shader pass and whatever texture is currently bound.
        /// SetDeclaration must run first so the matching vertex buffer is active.
        /// </summary>
        public void Draw(GraphicsDevice graphicsDevice)
        {
            // Setup
            graphicsDevice.Indices = IndexBuffer;   // Set this model's index buffer as the active one
            
            // Draw model
            Program.Game.Effect.CurrentTechnique.Passes[0].Apply();
            // The pass is applied once before the loop, so a parameter changed during the loop has
            // no effect until the next Apply.
            for (int a = 0; a < Surfaces.Length; a++)
            {
                switch (Surfaces[a].Primitive)
                {
                    // A list surface of 36 indices gives 36 / 3 = 12 triangles. An IndexCount that
                    // is not a multiple of 3 drops the leftover indices.
                    case PrimitiveType.TriangleList:
                        graphicsDevice.DrawIndexedPrimitives(
                            PrimitiveType.TriangleList,     // APIs compatible: OpenGL (TriangleList only), DirectX, and iOS GLKit
                            0,                              // base vertex i.e. positive offset from zero of vertex indices
                            0,                              // smallest index value to be used
                            VertexCount,                    // the number of verticies we will lookup in total for the range of indices
                            Surfaces[a].StartIndex,         // start index
                            Surfaces[a].IndexCount / 3      // num of primitives to draw
                        );
                        break;
                    // For a strip surface, the primitive count is IndexCount - 2, so 10 indices
                    // give 8. An IndexCount below 2 gives zero or a negative count.
                    case PrimitiveType.TriangleStrip:
                        graphicsDevice.DrawIndexedPrimitives(
                            PrimitiveType.TriangleStrip,    // APIs compatible: OpenGL, DirectX, and iOS GLKit
                            0,                              // base vertex i.e. positive offset from zero of vertex indices
                            0,                              // smallest index value to be used
                            VertexCount,                    // the number of verticies we will lookup in total for the range of indices
                            Surfaces[a].StartIndex,                                     // start index
                            Surfaces[a].IndexCount - 2      // primitive count
                        );
                        break;
                }
            }

        }
        
        /// <summary>
        /// Like Draw, but binds each surface's texture first. Grouping surfaces that share a
        /// texture next to each other cuts down on texture switches.
        /// </summary>
        public void DrawTextured(GraphicsDevice graphicsDevice)
        {
            // Setup
            int i;
            // Set to -1 so the first surface always binds its texture, whatever its TextureIndex.
            int textureIndexCurrent = -1;
            graphicsDevice.Indices = IndexBuffer;   // Set this model's index buffer as the active one
            
            // Draw each surface with appropriate texture
            for (i = 0; i < Surfaces.Length; i++)
            {
                // Set actual texture only if a change needs to be made
                if (textureIndexCurrent != Surfaces[i].TextureIndex)
                {
                    // Record current index
                    textureIndexCurrent = Surfaces[i].TextureIndex;
                    
                    // Set this surface's texture
                    Program.Game.ShaderEffects.ParamTexture.SetValue(Program.Game.ResourceTextures.GetTexture((ResourceTextures.Assets) textureIndexCurrent));
                    // The pass is applied again only after a texture change, because the new
                    // texture parameter reaches the device only through Apply.
                    Program.Game.Effect.CurrentTechnique.Passes[0].Apply();
                }

                // Draw this surface using GL equiv: trianglelis = GL_TRIANGLES, trianglestrip = GL_TRIANGLE_STRIP, etc.
                switch (Surfaces[i].Primitive)
                {
                    // Here too, 36 list indices draw 36 / 3 = 12 triangles, starting at StartIndex
                    // in the shared index buffer.
                    case PrimitiveType.TriangleList:
                        graphicsDevice.DrawIndexedPrimitives(
                            PrimitiveType.TriangleList,     // APIs compatible: OpenGL (TriangleList only), DirectX, and iOS GLKit
                            0,                              // base vertex i.e. positive offset from zero of vertex indices
                            0,                              // smallest index value to be used
                            VertexCount,                    // the number of verticies we will lookup in total for the range of indices
                            Surfaces[i].StartIndex,         // start index
                            Surfaces[i].IndexCount / 3      // num of primitives to draw
                        );
                        break;
                    // Here too, the count is IndexCount - 2, so 10 strip indices give 8.
                    case PrimitiveType.TriangleStrip:
                        graphicsDevice.DrawIndexedPrimitives(
                            PrimitiveType.TriangleStrip,    // APIs compatible: OpenGL, DirectX, and iOS GLKit
                            0,                              // base vertex i.e. positive offset from zero of vertex indices
                            0,                              // smallest index value to be used
                            VertexCount,                    // the number of verticies we will lookup in total for the range of indices
                            Surfaces[i].StartIndex,                                     // start index
                            Surfaces[i].IndexCount - 2      // primitive count
                        );
                        break;
                }
            }

        }

        /// <summary>
        /// One drawable range of the mesh's shared index buffer, with its own primitive type and
        /// texture.
        /// </summary>
        public class ModelMeshSurface
        {
            public int StartIndex;      // index at which to start reading from indices array
            public int IndexCount;      // number of verticies used in triangles of this surface
            public PrimitiveType Primitive;
            /// <summary>
            /// Cast to ResourceTextures.Assets when drawing textured, so it has to be a valid value
            /// of that enum.
            /// </summary>
            public int TextureIndex;
            
            /// <summary>
            /// Leaves TextureIndex unchanged, so a texture has to be assigned separately.
            /// </summary>
            public void Set(int startIndex, int indexCount, PrimitiveType primitive)
            {
                StartIndex = startIndex;
                IndexCount = indexCount;
                Primitive = primitive;
            }
        }
    }
}
