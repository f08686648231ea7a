/*
 * Writes one MGFX effect by hand so that every technique and parameter the game looks up exists.
 * Effect writes the header, constant buffers, shaders, parameters and techniques, and these
 * sections point at each other by index: a constant buffer names its parameters by row in
 * parameters and by byte offset, a shader names its constant buffer, and each technique's single
 * pass names a vertex and a pixel shader. Reordering any of these lists means updating every index
 * that points into it.
 */
using System;
using System.IO;
using System.Text;

namespace ContentBuilder
{
    /// <summary>
    /// A placeholder OpenGL MGFX (version 10) effect, in plain GLSL. The 3-D techniques place the
    /// position with xModel and xViewProj and output xColour (xColour0 for the colour techniques);
    /// SpriteBatch samples the sprite times its colour, SpriteBatchStencil the sprite times xColour.
    /// </summary>
    public static class Shader
    {
        /// <summary>
        /// Rows 0 to 3 of the uniform array hold xModel and rows 4 to 7 hold xViewProj, so the
        /// position goes through both by dot products; posFixup then scales y, shifts xy by its zw
        /// times w, and z is mapped from 0..w to -w..w.
        /// </summary>
        private const string VertexShader =
            "uniform vec4 vs_uniforms_vec4[8];\nuniform vec4 posFixup;\nattribute vec4 inPosition;\n" +
            "void main() {\n" +
            " vec4 p = inPosition;\n" +
            " vec4 w = vec4(dot(p, vs_uniforms_vec4[0]), dot(p, vs_uniforms_vec4[1]), dot(p, vs_uniforms_vec4[2]), dot(p, vs_uniforms_vec4[3]));\n" +
            " gl_Position = vec4(dot(w, vs_uniforms_vec4[4]), dot(w, vs_uniforms_vec4[5]), dot(w, vs_uniforms_vec4[6]), dot(w, vs_uniforms_vec4[7]));\n" +
            " gl_Position.y = gl_Position.y * posFixup.y;\n" +
            " gl_Position.xy += posFixup.zw * gl_Position.ww;\n" +
            " gl_Position.z = gl_Position.z * 2.0 - gl_Position.w;\n" +
            "}\n";
        private const string ColourShader = "uniform vec4 ps_uniforms_vec4[1];\nvoid main() { gl_FragColor = ps_uniforms_vec4[0]; }\n";
        /// <summary>
        /// xColour0 has only three floats, so alpha is fixed at 1.
        /// </summary>
        private const string Colour0Shader = "uniform vec4 ps_uniforms_vec4[1];\nvoid main() { gl_FragColor = vec4(ps_uniforms_vec4[0].xyz, 1.0); }\n";
        private const string SpriteShader = "uniform sampler2D xTextureSampler;\nvarying vec4 vFrontColor;\nvarying vec4 vTexCoord0;\n" +
            "void main() { gl_FragColor = texture2D(xTextureSampler, vTexCoord0.xy) * vFrontColor; }\n";
        private const string SpriteStencilShader = "uniform vec4 ps_uniforms_vec4[1];\nuniform sampler2D xTextureSampler;\nvarying vec4 vTexCoord0;\n" +
            "void main() { gl_FragColor = texture2D(xTextureSampler, vTexCoord0.xy) * ps_uniforms_vec4[0]; }\n";

        private static readonly string[] techniques = {
            "ShadePixel", "ShadowDynamicDir", "ShadowDynamicPos", "CelShadeVertex", "CelShadeColourVertex", "CelShadePixel",
            "CelShadePixelCookie", "CelShadeColourPixel", "Outline", "CollectedOutline", "PositionUVVertex", "ShadeAmbientDiffusePixel",
            "AmbientDiffuseVertex", "AmbientDiffusePixel", "AmbientDiffuseSpecVertex", "AmbientDiffuseSpecPixel", "SpriteBatch",
            "SpriteBatchStencil", "PostOutline" };

        // Parameters in order: name and kind (m matrix, 1/3/4 floats, a matrix array, t texture).
        private static readonly string[,] parameters = {
            { "xModel", "m" }, { "xViewProj", "m" }, { "xCameraPos", "3" }, { "xAmbient", "1" }, { "xDiffuse", "1" },
            { "xLightPos", "3" }, { "xShininess", "1" }, { "xColour", "4" }, { "xBrightness", "1" }, { "xShadowDir", "3" },
            { "xShadowPos", "3" }, { "xShadowExtrudeDist", "1" }, { "xColour0", "3" }, { "xColour1", "3" }, { "xColour2", "3" },
            { "xColour3", "3" }, { "xOutlineAlpha", "1" }, { "xMatrices", "a" }, { "xTexture", "t" } };
        /// <summary>
        /// Rows of parameters that buffers and samplers point at, which must stay in step with that
        /// array: for example xColour is row 7 and xTexture is row 18.
        /// </summary>
        private const int ParamModel = 0, ParamViewProj = 1, ParamColour = 7, ParamColour0 = 12, ParamTexture = 18;

        public static byte[] Effect()
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter w = new BinaryWriter(body);
            w.Write(Encoding.ASCII.GetBytes("MGFX"));
            w.Write((byte)10);
            w.Write((byte)0);
            w.Write(0x5e1e0001);

            // Constant buffers: 0 the vertex matrices, 1 xColour, 2 xColour0.
            w.Write(3);
            // The 128 bytes hold two 4x4 float matrices, xModel at offset 0 and xViewProj at 64,
            // which are the rows 0 to 3 and 4 to 7 that the vertex shader reads.
            w.Write("vs_uniforms_vec4"); w.Write((short)128); w.Write(2); w.Write(ParamModel); w.Write((ushort)0); w.Write(ParamViewProj); w.Write((ushort)64);
            w.Write("ps_uniforms_vec4"); w.Write((short)16); w.Write(1); w.Write(ParamColour); w.Write((ushort)0);
            // xColour0 gets its own 16-byte buffer under the same uniform name, so the colour0
            // shader finds it at ps_uniforms_vec4[0], just as the colour shader finds xColour
            // there.
            w.Write("ps_uniforms_vec4"); w.Write((short)16); w.Write(1); w.Write(ParamColour0); w.Write((ushort)0);

            // Shaders: 0 vertex, 1 colour, 2 colour0, 3 sprite, 4 sprite stencil.
            w.Write(5);
            // The arguments after the code say whether the shader has the texture sampler, which
            // constant buffer it uses (-1 for none) and whether it declares inPosition.
            WriteShader(w, true, VertexShader, false, 0, true);
            WriteShader(w, false, ColourShader, false, 1, false);
            WriteShader(w, false, Colour0Shader, false, 2, false);
            WriteShader(w, false, SpriteShader, true, -1, false);
            // The stencil sprite shader takes both the sampler and buffer 1, which is how it
            // multiplies the sprite by xColour.
            WriteShader(w, false, SpriteStencilShader, true, 1, false);

            w.Write(parameters.GetLength(0));
            for (int i = 0; i < parameters.GetLength(0); i++)
            {
                WriteParameter(w, parameters[i, 0], parameters[i, 1]);
            }

            w.Write(techniques.Length);
            foreach (string technique in techniques)
            {
                // The pixel shader is picked by name: SpriteBatch 3, SpriteBatchStencil 4, any
                // name containing Colour 2 (CelShadeColourPixel, but not CollectedOutline), all
                // others 1.
                int pixel = technique == "SpriteBatch" ? 3 : technique == "SpriteBatchStencil" ? 4 : technique.Contains("Colour") ? 2 : 1;
                w.Write(technique);
                w.Write(0);
                w.Write(1);
                w.Write("P0");
                w.Write(0);
                // Sprite techniques get -1, no vertex shader from this effect; every other
                // technique uses shader 0.
                w.Write(pixel >= 3 ? -1 : 0);
                w.Write(pixel);
                // The three false flags leave the pass with no render states of its own.
                w.Write(false);
                w.Write(false);
                w.Write(false);
            }
            w.Write(Encoding.ASCII.GetBytes("MGFX"));
            w.Flush();
            return body.ToArray();
        }

        private static void WriteShader(BinaryWriter w, bool vertex, string glsl, bool sampler, int cbuffer, bool position)
        {
            byte[] code = Encoding.ASCII.GetBytes(glsl);
            w.Write(vertex);
            w.Write(code.Length);
            w.Write(code);
            w.Write((byte)(sampler ? 1 : 0));
            if (sampler)
            {
                w.Write((byte)0);   // 2D
                w.Write((byte)0);   // texture slot
                w.Write((byte)0);   // sampler slot
                w.Write(false);     // no state
                w.Write("xTextureSampler");
                // Binds the sampler to xTexture.
                w.Write((byte)ParamTexture);
            }
            // Each count byte is 0 or 1 and is followed by just that many records.
            w.Write((byte)(cbuffer >= 0 ? 1 : 0));
            if (cbuffer >= 0)
            {
                w.Write((byte)cbuffer);
            }
            w.Write((byte)(position ? 1 : 0));
            if (position)
            {
                w.Write("inPosition");
                w.Write((byte)0);   // VertexElementUsage.Position
                w.Write((byte)0);
                w.Write((short)0);
            }
        }

        private static void WriteParameter(BinaryWriter w, string name, string kind)
        {
            switch (kind)
            {
                case "m":
                    // Class 2 with type 3 makes a 4x4 float matrix; the two zeros are the element
                    // and struct member counts, and the default value follows.
                    WriteHeader(w, 2, 3, name, 4, 4);
                    w.Write(0); w.Write(0);
                    WriteIdentity(w);
                    break;
                case "a":
                    WriteHeader(w, 2, 3, name, 4, 4);
                    // An array of four matrices: each element is written as a nameless matrix
                    // parameter, then the outer struct member count of 0.
                    w.Write(4);
                    for (int i = 0; i < 4; i++)
                    {
                        WriteHeader(w, 2, 3, "", 4, 4);
                        w.Write(0); w.Write(0);
                        WriteIdentity(w);
                    }
                    w.Write(0);
                    break;
                case "t":
                    // Type 7 is a 2-D texture, with no rows, columns or default data.
                    WriteHeader(w, 3, 7, name, 0, 0);
                    w.Write(0); w.Write(0);
                    break;
                default:
                    // Numeric kinds: "1" gives a scalar (class 0) and other counts a one-row
                    // vector (class 1); for example "3" writes rows 1, columns 3 and the default
                    // 1, 1, 1.
                    int columns = int.Parse(kind);
                    WriteHeader(w, (byte)(columns == 1 ? 0 : 1), 3, name, 1, (byte)columns);
                    w.Write(0); w.Write(0);
                    for (int i = 0; i < columns; i++)
                    {
                        w.Write(1.0f);
                    }
                    break;
            }
        }

        private static void WriteHeader(BinaryWriter w, byte parameterClass, byte type, string name, byte rows, byte columns)
        {
            w.Write(parameterClass);
            w.Write(type);
            w.Write(name);
            // An empty semantic and an annotation count of 0.
            w.Write("");
            w.Write(0);
            w.Write(rows);
            w.Write(columns);
        }

        private static void WriteIdentity(BinaryWriter w)
        {
            for (int i = 0; i < 16; i++)
            {
                // Indices 0, 5, 10 and 15 are the diagonal of a 4x4 matrix, so this writes the
                // identity.
                w.Write(i % 5 == 0 ? 1.0f : 0.0f);
            }
        }
    }
}
