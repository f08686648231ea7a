// Writes the game's placeholder content as MonoGame .xnb files: every asset that src/ loads, found
// by the names in its Resource*.cs files and Game.cs. The art is blank (flat-colour textures, silent
// sounds, models with empty slots), the effect is plain GLSL with every technique and parameter
// ShaderEffects.cs looks up, and the collision is empty except for the room shells and the pads.
// Usage: ContentBuilder <src folder> <output Content folder>
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ContentBuilder
{
    public static class Program
    {
        private const string GameAssembly = "SelteRa";

        public static int Main(string[] args)
        {
            string src = args[0];
            string output = args[1];
            foreach (string name in Names(Path.Combine(src, "ResourceTextures.cs")))
            {
                Write(output, "Textures/" + name, Textures.Texture(name));
            }
            foreach (string name in Names(Path.Combine(src, "ResourceMeshes.cs")))
            {
                Write(output, "Models/" + name, Xnb.Object(GameAssembly + ".ModelMeshReader, " + GameAssembly, w => { w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)0); }));
            }
            foreach (string name in Names(Path.Combine(src, "ResourceCollisionMeshes.cs")))
            {
                Write(output, "Collision/" + name, Collision.Mesh(name));
            }
            foreach (string name in Names(Path.Combine(src, "ResourceSounds.cs")))
            {
                Write(output, "Audio/" + name, Xnb.Sound());
            }
            Write(output, "Fonts/debug", Xnb.SpriteFont(8, 14));
            Write(output, "Fonts/debuglarge", Xnb.SpriteFont(12, 20));
            Write(output, "Effects/effects", Xnb.Object("Microsoft.Xna.Framework.Content.EffectReader, MonoGame.Framework", w => { byte[] e = Shader.Effect(); w.Write(e.Length); w.Write(e); }));
            return 0;
        }

        /// <summary>
        /// The asset names of a resource manager: the string of each Load(Content, Assets.X, "name").
        /// </summary>
        private static IEnumerable<string> Names(string file)
        {
            HashSet<string> seen = new HashSet<string>();
            foreach (Match m in Regex.Matches(File.ReadAllText(file), @"Load\(Content,\s*Assets\.\w+,\s*""([^""]+)"""))
            {
                if (seen.Add(m.Groups[1].Value))
                {
                    yield return m.Groups[1].Value;
                }
            }
        }

        private static void Write(string output, string name, byte[] data)
        {
            string path = Path.Combine(output, name + ".xnb");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }
    }
}
