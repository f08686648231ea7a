/*
 * Plain holder pairing an XNA Texture2D with an asset name string; both properties just get and
 * set fields, with no loading or checks.
 */
namespace SelteRa
{
    public class ResourceTexture
    {
        public ResourceTexture()
        {
        }

        //
        // Accessors
        // /////////

        public Microsoft.Xna.Framework.Graphics.Texture2D Texture
        {
            get { return this.texture; }
            set { this.texture = value; }
        }

        public string AssetName
        {
            get { return this.assetName; }
            set { this.assetName = value; }
        }


        //
        // Fields
        // ////// 

        Microsoft.Xna.Framework.Graphics.Texture2D texture; // Graphic surface.

        string assetName;   // Texture name.
    }

}
