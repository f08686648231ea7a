/*
 * Plays a recorded helicopter flight through a fixed room scene and loops it. The constructor
 * fills a 28-slot static scene, with room pieces in slots 0 to 24 and the helicopter body and two
 * blade sets in slots 25 to 27, then rewinds the replay. Each Update calls ReplayUpdate, which
 * takes the current pose from the game's replay buffer, places the body and spins the blades
 * through SetHelicopter and SetBladeMatrices. It then picks a camera from the frame number and
 * drives the shared frontend camera and the screen fade. When the buffer reports complete,
 * ReplayReset rewinds to frame zero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace SelteRa
{
    public class MenuPageTitle : MenuPage
    {
        private   LevelStatic      levelStatic;
        /// <summary>
        /// Slot of the helicopter body. The main and rear blades must follow at +1 and +2, because
        /// SetBladeMatrices relies on that layout.
        /// </summary>
        private   int              heliRoomObject;
        /// <summary>
        /// Selects which helicopter's colours and rear-blade offset are used.
        /// </summary>
        private   int              heliIndex;
        private   float            bladeAngle;

        /// <summary>
        /// Values 0 to 3 select fixed camera positions; -1 falls to the chase view in UpdateCamera.
        /// </summary>
        private   int              cameraIndex;
        private   Vector3          cameraForward    = Vector3.Forward;
        private   Vector3          cameraLookAt     = Vector3.Zero;
        /// <summary>
        /// When false, the next UpdateCamera copies the target values directly instead of blending
        /// toward them.
        /// </summary>
        private   bool             cameraValid;

        public    LevelStatic      LevelStatic
        {
            get { return levelStatic; }
            set { levelStatic = value; }
        }

        /// <summary>
        /// Main blades spin about Y and then follow the body matrix. Tail blades spin about Z, move
        /// by the helicopter's rear offset, and then follow the body, since XNA applies the
        /// leftmost matrix first. Both read the body's matrix, so the body must be placed before
        /// this runs.
        /// </summary>
        private   void             SetBladeMatrices(float bladeAngle)
        {
            Matrix m; //Blade Matrix
            Matrix.CreateRotationY(-bladeAngle, out m);
            levelStatic.RoomObjects[heliRoomObject + 1].Matrix = m * levelStatic.RoomObjects[heliRoomObject].Matrix;

            Matrix.CreateRotationZ(-bladeAngle, out m);
            Matrix m2; //Tail Blades
            Vector3 vO = Program.Game.Helicopters[heliIndex].Details.BladeRearOffset;
            Matrix.CreateTranslation(vO.X, vO.Y, vO.Z, out m2);
            levelStatic.RoomObjects[heliRoomObject + 2].Matrix = m * m2 * levelStatic.RoomObjects[heliRoomObject].Matrix;
        }

        public    MenuPageTitle()
        {
            Vector3 vPos;
            Vector3 vRot;

            Name         = "";
            levelStatic  = new LevelStatic();
            // Slots 0 to 4 hold the room shell at the origin, with the sky flag on slot 0. Slots 5
            // to 24 hold the furniture, and slots 25 to 27 hold the helicopter.
            levelStatic.RoomObjects = new LevelStatic.RoomObject[28];
            levelStatic.RoomObjects[0] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room4Sky,           Level.FlagMasks.Sky);
            levelStatic.RoomObjects[1] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room4Floor,         0);
            levelStatic.RoomObjects[2] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room4Room,          0);
            levelStatic.RoomObjects[3] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room4Skirt,         0);
            levelStatic.RoomObjects[4] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Room4SkirtFront,    0);

            // Each piece gets a position and a rotation vector. Values such as 1.570796 and
            // 3.14159265 are π/2 and π.
            vPos = new Vector3( 0.35f, 1.57f, -0.25158f);
            vRot = new Vector3(-0.00f, 0.069813f, 0.00f);
            levelStatic.RoomObjects[ 5] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4Picture2,     0);

            vPos = new Vector3(-0.25f, 1.57f, -0.25158f);
            vRot = new Vector3(-0.00f, 0.069813f, 0.00f);
            levelStatic.RoomObjects[ 6] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4Picture2,     0);

            vPos = new Vector3(-1.1f, 1.3f, -0.13f);
            vRot = new Vector3( 0.0f, 0.0f, 0.0f);
            levelStatic.RoomObjects[ 7] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4BookShelf1,   0);

            vPos = new Vector3(-0.671494f, 0.005f, -0.05f);
            vRot = new Vector3(0.0f, 0.0f, 0.0f);
            levelStatic.RoomObjects[ 8] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4Bin,          0);

            vPos = new Vector3(-1.3f, 1.305f, -0.02f);
            vRot = new Vector3( 0.0f, 0.0f, 0.0f);
            levelStatic.RoomObjects[ 9] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4Book1,        0);

            vPos = new Vector3(0.07f, 0.0f, 1.78f);
            vRot = new Vector3(0.0f, 0.0f, 0.0f);
            levelStatic.RoomObjects[10] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4ChildChair,   0);

            vPos = new Vector3(0.6f, 0.0f, 1.16f);
            vRot = new Vector3(1.937315f, 0.0f, 0.0f);
            levelStatic.RoomObjects[11] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4ChildChair,   0);

            vPos = new Vector3(0.08f, 0.0f, 1.2f);
            vRot = new Vector3(0.0f,  0.0f, 0.0f);
            levelStatic.RoomObjects[12] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4ChildTable,   0);

            vPos = new Vector3(1.02f, 1.6f, 0.25f);
            vRot = new Vector3(-1.570796f, 0.0f, 0.0f);
            levelStatic.RoomObjects[13] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.RoomClock,         0);

            vPos = new Vector3(-1.05f, 0.0f, 2.00f);
            vRot = new Vector3(-1.57079632679489661923132169163975144f, 0.0f, 0.0f);
            levelStatic.RoomObjects[14] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4Rug,          0);

            vPos = new Vector3( 0.0f, 0.0f, 0.0f);
            vRot = new Vector3( 0.0f, 0.0f, 0.0f);
            levelStatic.RoomObjects[15] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4Drawers1,     0);

            vPos = new Vector3(-2.12f, 0.0f, 0.60f);
            vRot = new Vector3(1.57079632679489661923132169163975f, 0.0f, 0.0f);
            levelStatic.RoomObjects[16] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4BunkBed,      0);

            vPos = new Vector3(-2.33f, 1.00f,  2.45f);
            vRot = new Vector3(1.57079632679489661923132169163975f, 0.0f, 0.0f);
            levelStatic.RoomObjects[17] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4BookShelf2,   0);

            vPos = new Vector3(-0.80f, 2.24f,  1.80f);
            vRot = new Vector3( 0.0f, 0.0f, 0.0f);
            levelStatic.RoomObjects[18] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4LightShade,   0);

            vPos = new Vector3(-1.35f        , 1.260f, 3.64f);
            vRot = new Vector3(-3.14159265f  , 0.0f, 0.0f);
            levelStatic.RoomObjects[19] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4NoticeBoard,  0);

            vPos = new Vector3( 1.025f, 1.5f, 1.4f);
            vRot = new Vector3(-1.570796f, 0.0f, 0.0f);
            levelStatic.RoomObjects[20] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4WindowBlind,  0);

            vPos = new Vector3(-2.27f, 0.0f,  2.70f);
            vRot = new Vector3( 1.57079632679489661923132169163975f, 0.0f, 0.0f);
            levelStatic.RoomObjects[21] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4Cabinet1,     0);

            vPos = new Vector3( 0.83f, 0.0f,  2.91f);
            vRot = new Vector3(-1.570796f, 0.0f, 0.0f);
            levelStatic.RoomObjects[22] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.Room4Cabinet2,     0);

            vPos = new Vector3( 0.1f, 0.0f,  3.645f);
            vRot = new Vector3(-3.14159265f, 0.0f, 0.0f);
            // The door and its surround share one placement, so they line up.
            levelStatic.RoomObjects[23] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.RoomDoor1,         0);

            vPos = new Vector3( 0.1f, 0.0f,  3.645f);
            vRot = new Vector3(-3.14159265f, 0.0f, 0.0f);
            levelStatic.RoomObjects[24] = new LevelStatic.RoomObject(  vPos,    vRot, ResourceMeshes.Assets.RoomDoor1Surround, 0);

            heliRoomObject = 25;
            heliIndex      = 1;
            Vector3 vColour0;
            Vector3 vColour1;
            // Colours come from the selected helicopter and are applied only to the body slot,
            // which carries the Colours flag.
            Helicopter.GetColours(heliIndex, out vColour0, out vColour1);
            levelStatic.RoomObjects[heliRoomObject    ] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli2Body,      Level.FlagMasks.Colours);
            levelStatic.RoomObjects[heliRoomObject].SetColours(vColour0, vColour1, Vector3.Zero, Vector3.Zero);
            levelStatic.RoomObjects[heliRoomObject + 1] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli2Blades,     0);
            levelStatic.RoomObjects[heliRoomObject + 2] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli2BladesRear, 0);

            // Poses the helicopter at the start of the replay before the first Update.
            ReplayReset();
        }

        private   void             SetHelicopter(Vector3 forward, Vector3 up, Vector3 pos)
        {
            LevelStatic.RoomObject roomObject = levelStatic.RoomObjects[heliRoomObject];

            // Builds the body matrix from the forward, up and position vectors, then recomputes
            // the blades from it using the current bladeAngle.
            VerletObject.CalcMatrix(forward, up, pos, out roomObject.Matrix);

            SetBladeMatrices(bladeAngle);
        }

        public    void             ReplayReset()
        {
            // Rewinds to time zero and runs one ReplayUpdate so the helicopter is posed at the
            // start. The camera state is cleared afterwards because that update sets cameraValid.
            // As a result, the next update snaps the smoothed camera to the start pose instead of
            // blending from the end of the previous flight.
            Program.Game.ReplayBuffer.SetReplay(0.0f);
            ReplayUpdate();
            cameraIndex   = 0;
            cameraForward = Vector3.Forward;
            cameraLookAt  = Vector3.Zero;
            cameraValid   = false;
            Program.Game.ScreenFade.Reset(1.0f);
        }


        private   void             UpdateCamera(Camera camera, Vector3 forward, Vector3 up, Vector3 pos)
        {
            Vector3 forward2d;

            forward.Y *= 0.25f;

            // The first call after a reset copies the targets directly. Later calls blend the
            // look-at toward pos by 0.7 times the time scale, and move forward toward its target
            // at per-axis rates of 4, 6 and 4 times the time scale.
            if (!cameraValid)
            {
                cameraLookAt = pos;
                cameraForward = forward;
                cameraValid  = true;
            }
            else
            {
                cameraLookAt  = Helper.Blend(cameraLookAt, pos, 0.7f * Game.updateTimeScale);
                cameraForward = Helper.Interp(cameraForward, forward, new Vector3(4, 6, 4) * Game.updateTimeScale);
            }

            switch (cameraIndex)
            {
                // Fixed views aim straight at the current pose without smoothing; cases 1 and 3
                // use the same position.
                case 0:
                    camera.LookAt   = pos;
                    camera.Position = new Vector3(0.45f, 1.25f, 1.90f);
                    break;
                case 1:
                    camera.LookAt   = pos;
                    camera.Position = new Vector3(-0.6f, 1.0f, 1.90f);
                    break;
                case 2:
                    camera.LookAt   = pos;
                    camera.Position = new Vector3(-1.6f, 1.6f, 0.42f);
                    break;
                case 3:
                    camera.LookAt   = pos;
                    camera.Position = new Vector3(-0.6f, 1.0f, 1.90f);
                    break;
                default:
                    // Chase view: the smoothed forward is flattened, reversed and normalised, and
                    // the camera sits 0.8 along it and 0.2 above the smoothed look-at. For
                    // example, a smoothed forward of (0,0,-1) gives forward2d (0,0,1), which puts
                    // the camera at the look-at plus (0,0.2,0.8).
                    forward2d = new Vector3(-cameraForward.X, 0.0f, -cameraForward.Z);
                    forward2d.Normalize();
                    camera.LookAt   = cameraLookAt;
                    camera.Position = cameraLookAt + new Vector3(0.0f, 0.2f, 0.0f) + forward2d * 0.8f;
                    break;
            }
        }

        public    bool             ReplayUpdate()
        {
            Vector3 forward;
            Vector3 up;
            Vector3 pos;
            float   frame;
            bool    complete;

            // The frame number is read before GetDataFrame is called, and that frame number drives
            // the camera schedule and fade below.
            frame    = Program.Game.ReplayBuffer.Frame;
            complete = Program.Game.ReplayBuffer.GetDataFrame(out forward, out up, out pos);
            SetHelicopter(forward, up, pos);

            // Each unit of Game.updateTimeScale adds 300 × 2π/100 = 6π to the blade angle, which
            // is three full turns.
            bladeAngle = bladeAngle + 300.0f * (MathHelper.TwoPi / 100.0f) * Game.updateTimeScale;
            bladeAngle = Helper.ModPI(bladeAngle);

            cameraIndex = 0;
                
            // Camera schedule by replay frame: fixed view 0 below 178, view 1 below 242, chase
            // below 394, view 2 below 570, chase below 784, view 3 below 920, and chase after
            // that. For example, frame 500 uses fixed view 2.
            if (frame < 178)
            {
                cameraIndex  = 0;
            }   
            else
            if (frame < 242)
            {
                cameraIndex = 1;
            }
            else
            if (frame < 394)
            {
                cameraIndex = -1;
            }
            else
            if (frame < 570)
            {
                cameraIndex = 2;
            }
            else
            if (frame < 784)
            {
                cameraIndex = -1;
            }
            else
            if (frame < 920)
            {
                cameraIndex = 3;
            }
            else
            {
                cameraIndex = -1;
            }
            // The fade is held at 1 past frame 1010 and at 0 otherwise. ReplayReset also restarts
            // it at 1.
            Program.Game.ScreenFade.Value = frame > 1010.0f ? 1.0f : 0.0f;
            
            {
                Camera camera;

                // Writes into the game's shared frontend camera rather than a camera owned by this
                // page.
                camera = Program.Game.CameraFrontend;
                UpdateCamera(camera, forward, up, pos);
                camera.Update(false);
            }
            return complete;
        }

        /// <summary>
        /// The player index is not used; this behaves the same as ReplayReset.
        /// </summary>
        public    void             Reset(PlayerIndex playerIndex)
        {
            ReplayReset();
        }

        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            // When the replay completes, it is rewound within the same Update, so the next frame
            // starts the loop from frame zero.
            if (ReplayUpdate())
            {
                ReplayReset();
            }
            return base.Update(playerIndexSet);
        }
    }
}
