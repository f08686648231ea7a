/*
 * Builds the vertex declarations for the game's vertex formats and caches named techniques and
 * parameters from the single shared effect at Program.Game.Effect. Everything is looked up once in
 * the constructor and kept in public fields. Draw code can then pick a technique or set a shader
 * value without repeating a string lookup each frame. The constructor reads Program.Game.Effect,
 * so that effect must already be loaded when an instance is created.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    /// <summary>
    /// Holds no logic after construction: every field is assigned exactly once in the constructor,
    /// and this class never changes it again.
    /// </summary>
    public class ShaderEffects
    {
        // vertex declarations
        public VertexDeclaration DeclarationVertexPosition;
        public VertexDeclaration DeclarationVertexPositionColour;
        public VertexDeclaration DeclarationVertexPositionNormal;
        public VertexDeclaration DeclarationVertexPositionNormalXYZW;
        public VertexDeclaration DeclarationVertexPositionColourNormal;
        public VertexDeclaration DeclarationVertexPositionColourNormalXYZW;
        public VertexDeclaration DeclarationVertexPositionUV;
        public VertexDeclaration DeclarationVertexPositionColourUV;
        public VertexDeclaration DeclarationVertexPositionNormalUV;
        public VertexDeclaration DeclarationVertexPositionNormalXYZWUV;
        public VertexDeclaration DeclarationVertexPositionColourNormalUV;
        public VertexDeclaration DeclarationVertexPositionColourNormalXYZWUV;

        // techniques
        public EffectTechnique TechniqueShadePixel;
        public EffectTechnique TechniqueShadowDynamicDir;
        public EffectTechnique TechniqueShadowDynamicPos;
        public EffectTechnique TechniqueCelShadeVertex;
        public EffectTechnique TechniqueCelShadeColourVertex;
        public EffectTechnique TechniqueCelShadePixel;
        public EffectTechnique TechniqueCelShadePixelCookie;
        public EffectTechnique TechniqueCelShadeColourPixel;
        public EffectTechnique TechniqueOutline;
        public EffectTechnique TechniqueCollectedOutline;
        public EffectTechnique TechniquePositionUVVertex;
        public EffectTechnique TechniqueShadeAmbientDiffusePixel;
        public EffectTechnique TechniqueAmbientDiffuseVertex;
        public EffectTechnique TechniqueAmbientDiffusePixel;
        public EffectTechnique TechniqueAmbientDiffuseSpecVertex;
        public EffectTechnique TechniqueAmbientDiffuseSpecPixel;
        public EffectTechnique TechniqueSpriteBatch;
        public EffectTechnique TechniqueSpriteBatchStencil;
        public EffectTechnique TechniquePostOutline;

        // parameters
        public EffectParameter ParamModel;
        public EffectParameter ParamViewProj;
        public EffectParameter ParamCameraPos;
        public EffectParameter ParamAmbient;
        public EffectParameter ParamDiffuse;
        public EffectParameter ParamLightPos;
        public EffectParameter ParamShininess;
        public EffectParameter ParamColour;
        public EffectParameter ParamBrightness;
        public EffectParameter ParamShadowDir;
        public EffectParameter ParamShadowPos;
        public EffectParameter ParamShadowExtrudeDist;
        public EffectParameter ParamColour0;
        public EffectParameter ParamColour1;
        public EffectParameter ParamColour2;
        public EffectParameter ParamColour3;
        public EffectParameter ParamOutlineAlpha;
        public EffectParameter ParamMatrices;
        public EffectParameter ParamTexture;

        /// <summary>
        /// Work runs in three independent groups: declarations, then techniques, then parameters.
        /// Only the last two depend on the shared effect.
        /// </summary>
        public ShaderEffects()
        {
            // create vertex declarations
            DeclarationVertexPosition = new VertexDeclaration(VertexPosition.VertexElements);
            // Each declaration is built from the static VertexElements array of its vertex type. A
            // layout change in one of those types is picked up here with no edit, as long as the
            // type keeps that array in step with its fields.
            DeclarationVertexPositionColour = new VertexDeclaration(VertexPositionColour.VertexElements);
            DeclarationVertexPositionNormal = new VertexDeclaration(VertexPositionNormal.VertexElements);
            DeclarationVertexPositionNormalXYZW = new VertexDeclaration(VertexPositionNormalXYZW.VertexElements);
            DeclarationVertexPositionColourNormal = new VertexDeclaration(VertexPositionColourNormal.VertexElements);
            DeclarationVertexPositionColourNormalXYZW = new VertexDeclaration(VertexPositionColourNormalXYZW.VertexElements);
            DeclarationVertexPositionUV = new VertexDeclaration(VertexPositionUV.VertexElements);
            DeclarationVertexPositionColourUV = new VertexDeclaration(VertexPositionColourUV.VertexElements);
            DeclarationVertexPositionNormalUV = new VertexDeclaration(VertexPositionNormalUV.VertexElements);
            DeclarationVertexPositionNormalXYZWUV = new VertexDeclaration(VertexPositionNormalXYZWUV.VertexElements);
            DeclarationVertexPositionColourNormalUV = new VertexDeclaration(VertexPositionColourNormalUV.VertexElements);
            DeclarationVertexPositionColourNormalXYZWUV = new VertexDeclaration(VertexPositionColourNormalXYZWUV.VertexElements);

            // initialise techniques
            TechniqueShadePixel = Program.Game.Effect.Techniques["ShadePixel"];
            // Techniques are fetched by exact name from the effect's technique collection.
            // Renaming a technique in the shader file means changing the matching string here as
            // well; otherwise the field will not refer to the intended technique.
            TechniqueShadowDynamicDir = Program.Game.Effect.Techniques["ShadowDynamicDir"];
            TechniqueShadowDynamicPos = Program.Game.Effect.Techniques["ShadowDynamicPos"];
            TechniqueCelShadeVertex = Program.Game.Effect.Techniques["CelShadeVertex"];
            TechniqueCelShadeColourVertex = Program.Game.Effect.Techniques["CelShadeColourVertex"];
            TechniqueCelShadePixel = Program.Game.Effect.Techniques["CelShadePixel"];
            TechniqueCelShadePixelCookie = Program.Game.Effect.Techniques["CelShadePixelCookie"];
            TechniqueCelShadeColourPixel = Program.Game.Effect.Techniques["CelShadeColourPixel"];
            TechniqueOutline = Program.Game.Effect.Techniques["Outline"];
            TechniqueCollectedOutline = Program.Game.Effect.Techniques["CollectedOutline"];
            TechniquePositionUVVertex = Program.Game.Effect.Techniques["PositionUVVertex"];
            TechniqueShadeAmbientDiffusePixel = Program.Game.Effect.Techniques["ShadeAmbientDiffusePixel"];
            TechniqueAmbientDiffuseVertex = Program.Game.Effect.Techniques["AmbientDiffuseVertex"];
            TechniqueAmbientDiffusePixel = Program.Game.Effect.Techniques["AmbientDiffusePixel"];
            TechniqueAmbientDiffuseSpecVertex = Program.Game.Effect.Techniques["AmbientDiffuseSpecVertex"];
            TechniqueAmbientDiffuseSpecPixel = Program.Game.Effect.Techniques["AmbientDiffuseSpecPixel"];
            TechniqueSpriteBatch = Program.Game.Effect.Techniques["SpriteBatch"];
            TechniqueSpriteBatchStencil = Program.Game.Effect.Techniques["SpriteBatchStencil"];
            TechniquePostOutline = Program.Game.Effect.Techniques["PostOutline"];

            // initialise parameters
            ParamModel = Program.Game.Effect.Parameters["xModel"];
            ParamViewProj = Program.Game.Effect.Parameters["xViewProj"];
            ParamCameraPos = Program.Game.Effect.Parameters["xCameraPos"];
            ParamAmbient = Program.Game.Effect.Parameters["xAmbient"];
            ParamDiffuse = Program.Game.Effect.Parameters["xDiffuse"];
            ParamLightPos = Program.Game.Effect.Parameters["xLightPos"];
            ParamShininess = Program.Game.Effect.Parameters["xShininess"];
            ParamColour = Program.Game.Effect.Parameters["xColour"];
            ParamBrightness = Program.Game.Effect.Parameters["xBrightness"];
            ParamShadowDir = Program.Game.Effect.Parameters["xShadowDir"];
            ParamShadowPos = Program.Game.Effect.Parameters["xShadowPos"];
            ParamShadowExtrudeDist = Program.Game.Effect.Parameters["xShadowExtrudeDist"];
            // The four numbered colour slots, xColour0 to xColour3, are separate parameters in the
            // effect. They are cached apart from the single xColour parameter, and setting one
            // does not affect the others.
            ParamColour0 = Program.Game.Effect.Parameters["xColour0"];
            ParamColour1 = Program.Game.Effect.Parameters["xColour1"];
            ParamColour2 = Program.Game.Effect.Parameters["xColour2"];
            ParamColour3 = Program.Game.Effect.Parameters["xColour3"];
            ParamOutlineAlpha = Program.Game.Effect.Parameters["xOutlineAlpha"];
            ParamMatrices = Program.Game.Effect.Parameters["xMatrices"];
            ParamTexture = Program.Game.Effect.Parameters["xTexture"];
        }
    }
}
