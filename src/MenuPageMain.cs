/*
 * Main menu page with six options in Items order, a furnished room scene built once into a
 * LevelStatic, and a frontend camera held at one fixed pose. Update re-applies that camera and
 * sets the screen fade to 0 every frame before the base menu logic runs. Draw puts a surround box
 * behind the base option list. The LevelStatic property lets other code read the scene or replace
 * it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SelteRa
{
    /// <summary>
    /// Summary description for MenuPageMain.
    /// </summary>
    public class MenuPageMain : MenuPage
    {
        /// <summary>
        /// Values index the Options array, so this order is the order of the entries built in the
        /// constructor.
        /// </summary>
        public enum Items
        {
            Tutorial,
            PlayChallenge,
            Practice,
            Options,
            Tips,
            Exit,
        };

        private LevelStatic levelStatic;
        public LevelStatic LevelStatic
        {
            get { return this.levelStatic; }
            set { this.levelStatic = value; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public MenuPageMain()
        {
            this.Name = "Main Menu";

            // Six entries, one per Items value.
            this.Options = new Option[6];
            this.Options[(int)Items.Tutorial] = new Option("Tutorial");
            this.Options[(int)Items.PlayChallenge] = new Option("Play Challenge");
            this.Options[(int)Items.Practice] = new Option("Practice");
            this.Options[(int)Items.Options] = new Option("Options");
            this.Options[(int)Items.Tips] = new Option("Tips");
            this.Options[(int)Items.Exit] = new Option("Exit");

            // BuyGame is among the status bar icons on this page, unlike the Controls page.
            this.IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.BuyGame | MenuStatusbar.IconMasks.Select;

            this.levelStatic = new LevelStatic();
            // 23 slots, filled exactly by indices 0 to 22 below; the sky mesh carries
            // Level.FlagMasks.Sky. The first vector places each object, and the second holds
            // angles such as 1.570796 (π/2).
            this.levelStatic.RoomObjects = new LevelStatic.RoomObject[23];
            this.levelStatic.RoomObjects[0] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room1Sky, Level.FlagMasks.Sky);
            this.levelStatic.RoomObjects[1] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room1Room);
            this.levelStatic.RoomObjects[2] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room1Floor);
            // Pieces that stand on the floor sit 0.005 higher than the floor mesh, which is placed
            // at zero.
            this.levelStatic.RoomObjects[3] = new LevelStatic.RoomObject(new Vector3(0.0f, 0.005f, 0.0f), Vector3.Zero, ResourceMeshes.Assets.Room1Skirt);
            this.levelStatic.RoomObjects[4] = new LevelStatic.RoomObject(new Vector3(0.0f, 0.005f, 0.0f), Vector3.Zero, ResourceMeshes.Assets.Room1SkirtFront);
            this.levelStatic.RoomObjects[5] = new LevelStatic.RoomObject(new Vector3(0.0f, 0.005f, 0.0f), Vector3.Zero, ResourceMeshes.Assets.Room1Chair1);
            this.levelStatic.RoomObjects[6] = new LevelStatic.RoomObject(new Vector3(0.93f, 0.005f, 1.134999f), new Vector3(-0.558505f, -0.0f, 0.0f), ResourceMeshes.Assets.Room1Chair2);
            this.levelStatic.RoomObjects[7] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room1Window);
            this.levelStatic.RoomObjects[8] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room1WindowBlind);
            this.levelStatic.RoomObjects[9] = new LevelStatic.RoomObject(new Vector3(0.0f, 0.005f, 0.0f), Vector3.Zero, ResourceMeshes.Assets.Room1Table);
            this.levelStatic.RoomObjects[10] = new LevelStatic.RoomObject(new Vector3(0.0f, 0.005f, 0.0f), Vector3.Zero, ResourceMeshes.Assets.Room1TVTable);
            this.levelStatic.RoomObjects[11] = new LevelStatic.RoomObject(new Vector3(0.0f, 0.005f, 0.0f), Vector3.Zero, ResourceMeshes.Assets.Room1Bookcase);
            this.levelStatic.RoomObjects[12] = new LevelStatic.RoomObject(new Vector3(0.0f, 0.005f, 0.0f), Vector3.Zero, ResourceMeshes.Assets.Room1Lamp);
            this.levelStatic.RoomObjects[13] = new LevelStatic.RoomObject(new Vector3(0.0f, 0.005f, 0.0f), Vector3.Zero, ResourceMeshes.Assets.Room1Rug);
            // The two curtains reuse one mesh, placed as a mirrored pair at X = ±1.638724.
            this.levelStatic.RoomObjects[14] = new LevelStatic.RoomObject(new Vector3(-1.638724f, 0.0f, 2.039242f), Vector3.Zero, ResourceMeshes.Assets.Room1Curtain);
            this.levelStatic.RoomObjects[15] = new LevelStatic.RoomObject(new Vector3(1.638724f, 0.0f, 2.039242f), Vector3.Zero, ResourceMeshes.Assets.Room1Curtain);
            // The three pictures share RoomPicture1 and the same angles. The Colours flag plus
            // SetColours gives each picture its own first colour, with the other three colours
            // left at zero.
            this.levelStatic.RoomObjects[16] = new LevelStatic.RoomObject(new Vector3(-1.9824f, 1.55f, -1.45f), new Vector3(1.570796f, 0.041888f, 0.0f), ResourceMeshes.Assets.RoomPicture1, Level.FlagMasks.Colours);
            this.levelStatic.RoomObjects[16].SetColours(new Vector3(0.8352941f, 0.6862745f, 0.68235296f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            this.levelStatic.RoomObjects[17] = new LevelStatic.RoomObject(new Vector3(-1.9824f, 1.55f, 0.153267f), new Vector3(1.570796f, 0.041888f, 0.0f), ResourceMeshes.Assets.RoomPicture1, Level.FlagMasks.Colours);
            this.levelStatic.RoomObjects[17].SetColours(new Vector3(0.8666667f, 0.7176471f, 0.4627451f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            this.levelStatic.RoomObjects[18] = new LevelStatic.RoomObject(new Vector3(-1.9824f, 1.55f, -0.65f), new Vector3(1.570796f, 0.041888f, 0.0f), ResourceMeshes.Assets.RoomPicture1, Level.FlagMasks.Colours);
            this.levelStatic.RoomObjects[18].SetColours(new Vector3(0.8117647f, 0.7058824f, 0.28627452f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            // Door and surround share one position so they line up.
            this.levelStatic.RoomObjects[19] = new LevelStatic.RoomObject(new Vector3(0.748865f, 0.005f, -2.475f), Vector3.Zero, ResourceMeshes.Assets.RoomDoor1);
            this.levelStatic.RoomObjects[20] = new LevelStatic.RoomObject(new Vector3(0.748865f, 0.005f, -2.475f), Vector3.Zero, ResourceMeshes.Assets.RoomDoor1Surround);
            // TV and clock use the angle -1.570796, the opposite quarter turn to the pictures.
            this.levelStatic.RoomObjects[21] = new LevelStatic.RoomObject(new Vector3(1.92558f, 1.375f, -0.205f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room1TV);
            this.levelStatic.RoomObjects[22] = new LevelStatic.RoomObject(new Vector3(2.0f, 1.5f, 1.5f), new Vector3(-1.570796f, -0.0f, 0.0f), ResourceMeshes.Assets.Room1Clock);
        }
        /// <summary>
        /// Reset 
        /// </summary>
        public void Reset(PlayerIndex playerIndex)
        {
            this.SetCamera();
        }
        /// <summary>
        /// SetCamera
        /// </summary>
        private void SetCamera()
        {
            // Looks at (0, 0.7, 0) from (0, 1, 1.9) turned through Helper.RotateY by theta =
            // 2.7925267 rad (160°); camera.Update(false) applies the new pose.
            Camera camera = Program.Game.CameraFrontend;
            camera.LookAt = new Vector3(0.0f, 0.7f, 0.0f);
            float theta = 2.7925267f;
            camera.Position = Helper.RotateY(new Vector3(0.0f, 1.0f, 1.9f), theta);
            camera.Update(false);
        }
        /// <summary>
        /// Update
        /// </summary>
        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            // The camera and a fade of 0 are re-applied every frame before the base update, so
            // changes made to either elsewhere last only until this page updates again.
            this.SetCamera();
            Program.Game.ScreenFade.Value = 0.0f;
            return base.Update(playerIndexSet);
        }
        public override void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            // The surround is sized from 380 and CountOptions and is drawn before base.Draw so the
            // options appear over it.
            Program.Game.Menu.DrawSurround(referenceMenu, 380, this.CountOptions(), ResourceTextures.Assets.Gradient3, Menu.SurroundMasks.OutlineBox);
            base.Draw(referenceMenu, referenceMenuSettings);
        }
        public void DrawOverlay()
        {
        }
    }
}
