/*
 * Runs one helicopter for one player. Each frame, Update turns throttle and stick input into a
 * lift-and-gravity delta and a rotation, and hands them to MovePlayer. MovePlayer steps the verlet
 * body, pushes it out of the level and blends the smoothed pose into verletMatrix. Update then
 * spins the main and rear blades off that matrix, tests blade sample points against the level to
 * break them, runs a small pool of bullets and drives the rotor and scrape sounds. StartGame must
 * pick the helicopter before Reset, and Reset must run before Update or Draw, because it builds
 * the verlet object, the collision point arrays and the fragments. The shared flagMask records
 * which blades are broken, and every stage reads it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    public class Player
    {
        /// <summary>
        /// How MovePlayer and Update treat the player: Freeze zeroes all movement, ReadyGo lets the
        /// body settle downward unless the start is in the air, and only InPlay allows firing,
        /// blade collision and the crosshair.
        /// </summary>
        public enum Freezes
        {
            Freeze,
            InPlay,
            ReadyGo
        }

        /// <summary>
        /// One flying piece of a broken main rotor, with its own world matrix, velocity and spin,
        /// started by BreakBlade and advanced by Update.
        /// </summary>
        private class BrokenBlade
        {
            public Matrix Matrix
            {
                get { return matrix; }
            }

            /// <summary>
            /// The spin pivots on the point -rotationOrigin in blade space, and the launch velocity
            /// points the same way from the hub. For origin (0.13,0,0), vel starts as (-0.13,0,0),
            /// gets a random Z of up to 1.5 times that size, a small upward Y and a random overall
            /// scale near 14, and is then turned into world space with the rotor's rotation only.
            /// </summary>
            public void BreakBlade(Matrix matrixBlade, Vector3 rotationOrigin)
            {
                matrixWorld = matrixBlade;
                origin = rotationOrigin;

                vel = -origin;

                // Only one of the two horizontal axes is non-zero for the four pivots BreakBlade
                // passes in, so the sideways scatter goes on whichever axis is zero.
                if (Math.Abs(vel.X) > 0.00001f)
                {
                    vel.Z = Helper.RandFloatSigned() * vel.X * 1.5f;
                }
                else if (Math.Abs(vel.Z) > 0.00001f)
                {
                    vel.X = Helper.RandFloatSigned() * vel.Z * 1.5f;
                }

                vel.Y = 0.025f + Helper.RandFloatSigned() * 0.025f;
                vel *= 14.0f + Helper.RandFloatSigned() * 4.0f;
                // TransformNormal applies the blade matrix's rotation without its translation, so
                // the velocity is a pure direction in world space.
                vel = Vector3.TransformNormal(vel, matrixWorld);

                velDeltaY = 0.0f;
                angle = 0.0f;
                angleDelta = 60.0f + Helper.RandFloat() * 180.0f;

                // Runs one step straight away so Matrix is valid in the same frame the blade
                // breaks.
                Update();
            }

            /// <summary>
            /// The fall speeds up over time: velDeltaY is added to vel.Y before it drops by 0.2 per
            /// scaled frame. So vel.Y changes by 0, then -0.2, then -0.4 and so on, at a time scale
            /// of 1.
            /// </summary>
            public void Update()
            {
                vel.Y += velDeltaY;
                velDeltaY -= 0.2f * Game.updateTimeScale;

                // Moves the translation row of the world matrix directly, leaving its rotation as
                // it was when the blade broke.
                matrixWorld.M41 += vel.X * Game.updateTimeScale;
                matrixWorld.M42 += vel.Y * Game.updateTimeScale;
                matrixWorld.M43 += vel.Z * Game.updateTimeScale;

                // angleDelta is a random 60 to 240 per frame, converted through Helper.ToRadians,
                // scaled by the frame time and wrapped by Helper.ModPI.
                angle += angleDelta * Helper.ToRadians * Game.updateTimeScale;
                angle = Helper.ModPI(angle);

                // With XNA row vectors the left matrix acts first: shift by origin, tumble, shift
                // back, then place in the world. The tumble therefore turns about -origin.
                Matrix matrixA = Matrix.CreateTranslation(origin);
                Matrix matrixB = Matrix.CreateFromYawPitchRoll(angle,-angle*0.3f,angle*0.2f);
                Matrix matrixD = Matrix.CreateTranslation(-origin);

                matrix = matrixA * matrixB * matrixD * matrixWorld;
            }

            private Matrix matrix = Matrix.Identity;
            private Matrix matrixWorld = Matrix.Identity;
            private Vector3 origin = Vector3.Zero;
            private Vector3 vel = Vector3.Zero;
            private float velDeltaY;
            private float angle;
            private float angleDelta;
        }

        /// <summary>
        /// Bits are combined. Either Broken bit makes Crashed true. StopBlades eases the rotor
        /// speed toward 0, and SlowBlades eases it toward 0.25 at the end of a challenge.
        /// </summary>
        [Flags]
        public enum FlagMasks
        {
            None = 0,
            BladeBroken = 1,
            BladeRearBroken = 2,
            StopBlades = 4,
            SlowBlades = 8
        }

        /// <summary>
        /// Sphere radii passed to Level.CollideBladeSphere. The tiny radius is for the breaking
        /// test, and the larger ones only count near misses.
        /// </summary>
        private const float BladeCollisionRadius = 0.005f;
        private const float BladeCollisionNearRadius = 0.049999997f;
        private const float BladeRearCollisionNearRadius = 0.06f;
        /// <summary>
        /// Blade-space sample points, scaled by bladeScale and offset by bladeOffset in
        /// InitBladeCollision. They feed only the near-miss count.
        /// </summary>
        private Vector3[] collisionBladeNear = new Vector3[] {
            new Vector3(-0.225f,0.01f,0.0f),
            new Vector3(0.225f,0.01f,0.0f),
            new Vector3(0.0f,0.01f,-0.225f),
            new Vector3(0.0f,0.01f,0.225f),
            new Vector3(-0.11f,0.01f,0.0f),
            new Vector3(0.11f,0.01f,0.0f),
            new Vector3(0.0f,0.01f,-0.11f),
            new Vector3(0.0f,0.01f,0.11f),
            new Vector3(0.0f,0.01f,0.0f)
        };
        /// <summary>
        /// Blade-space points tested with BladeCollisionRadius. A hit on any one breaks the main
        /// rotor.
        /// </summary>
        private Vector3[] collisionBlade = new Vector3[] {
            new Vector3(-0.225f,0.0f,0.0f),
            new Vector3(-0.1761924f,0.0f,0.06412877f),
            new Vector3(-0.1149067f,0.0f,0.09641814f),
            new Vector3(-0.05624999f,0.0f,0.09742786f),
            new Vector3(-0.01302362f,0.0f,0.07386059f),
            new Vector3(0.006511807f,0.0f,0.03693029f),
            new Vector3(0.0f,0.0f,-0.0375f),
            new Vector3(0.02565151f,0.0f,-0.07047695f),
            new Vector3(0.07231361f,0.0f,-0.08617999f),
            new Vector3(0.1299038f,0.0f,-0.075f),
            new Vector3(0.1846514f,0.0f,-0.03255903f),
            new Vector3(0.2215817f,0.0f,0.03907084f),
            new Vector3(0.0f,0.0f,0.225f),
            new Vector3(0.0f,0.0f,-0.225f)
        };
        /// <summary>
        /// Rear rotor points lie in the X/Y plane because UpdateBladeRear spins that rotor about Z.
        /// They are scaled but not offset, since the rear matrix already holds BladeRearOffset.
        /// </summary>
        private Vector3[] collisionBladeRear = new Vector3[]
        {
            new Vector3(-0.038f,0.0f,0.0035f),
            new Vector3(0.038f,0.0f,0.0035f),
            new Vector3(0.0f,-0.038f,0.0035f),
            new Vector3(0.0f,0.038f,0.0035f),
            new Vector3(-0.0153208867024768f,-0.0128557509177303f,0.0035f),
            new Vector3(0.0153208867024768f,0.0128557509177303f,0.0035f)
        };
        /// <summary>
        /// Scaled per helicopter by GravityScaler in Update and added to the vertical part of the
        /// delta.
        /// </summary>
        private const float Gravity = -1.96f;
        /// <summary>
        /// Fixed size of the bullet pool. FireBullet returns false when every bullet is still in
        /// use.
        /// </summary>
        private const int NumBullets = 4;

        /// <summary>
        /// A negative value means no controller. Every input wrapper below then returns false or 0,
        /// so such a player never throttles, steers or fires.
        /// </summary>
        private int playerIndex = -1;
        public int PlayerIndex
        {
            get { return playerIndex; }
            set { playerIndex = value; }
        }

        private int index;
        public int Index { get { return index; } }

        private string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public bool Human
        {
            get
            {
                return playerIndex < 0 ? false : true;
            }
        }

        private Helicopter helicopter;
        public Helicopter Helicopter
        {
            get { return helicopter; }
            set { helicopter = value; }
        }

        private VerletObject verletObject;
        public VerletObject VerletObject
        {
            get { return verletObject; }
        }

        /// <summary>
        /// Exactly four fragments, matching the four pivots in BreakBlade and the four blade meshes
        /// in Draw.
        /// </summary>
        private BrokenBlade[] brokenblades;
        private FlagMasks flagMask;
        public FlagMasks FlagMask { get { return flagMask; } }

        /// <summary>
        /// Range 0 to 1. Update sets it each frame from input or from the crash and menu state, and
        /// it drives lift, blade speed and rotor sound.
        /// </summary>
        private float throttle = 0.5f;
        private Matrix verletMatrix, verletMatrixBlade, verletMatrixBladeRear;
        public Matrix Matrix { get { return verletMatrix; } }
        /// <summary>
        /// Shared by both rotors. UpdateBladeRear spins the rear one with the same angle.
        /// </summary>
        private float angleBlade;
        /// <summary>
        /// angleBladeScaler multiplies rotor speed, volume and pitch. It starts at 0 on the ground
        /// or 0.8 in the air and is eased in UpdateBlade. nearCollisionCount is a smoothed count of
        /// near-miss points.
        /// </summary>
        private float angleBladeScaler,nearCollisionCount;

        /// <summary>
        /// Crash state. testDropRot replaces the player's rotation while testDrop is true.
        /// testCrashTime counts scaled frames since the break. testBlend weights how far the
        /// smoothed pose moves toward the raw pose each step, and once it falls near zero
        /// MovePlayer stops simulating.
        /// </summary>
        private Vector3 testDropRot = Vector3.Zero;
        private bool testDrop;
        private float testCrashTime;
        private float testBlend = 0.5f;
        /// <summary>
        /// When true, the next MovePlayer copies the raw vectors into the smoothed ones instead of
        /// blending them.
        /// </summary>
        private bool firsttime;
        /// <summary>
        /// last* is the smoothed pose that builds verletMatrix and is given to the camera. new* is
        /// the raw pose read from the verlet object.
        /// </summary>
        private Vector3 lastForward, lastUp, lastOrigin;
        private Vector3 newForward, newUp, newOrigin;
        /// <summary>
        /// Local sample points built in InitBladeCollision. The *Transform arrays are same-sized
        /// buffers refilled in place by each collision test.
        /// </summary>
        private Vector3[] pointsBladeNear, pointsBlade, pointsBladeRear;
        private Vector3[] pointsBladeNearTransform, pointsBladeTransform, pointsBladeRearTransform;
        private bool startInAir;
        /// <summary>
        /// How many skis touch the ground, capped at 2. It scales the scrape volume.
        /// </summary>
        private int skiGround;
        private bool touchingGround = true;
        public bool TouchingGround { get { return touchingGround; } }
        private bool atrest = true;
        public bool AtRest { get { return atrest; } }

        private bool landed;
        public bool Landed { get { return landed; } }

        private float landedDistToCentre;
        public float LandedDistToCentre { get { return landedDistToCentre; } }

        private Bullet[] bullets;
        private bool soundTriggerStartup;

        /// <summary>
        /// Set once the pickup sound has played, so it plays once per Reset.
        /// </summary>
        private bool challengePickupsComplete;

        /// <summary>
        /// Smoothed horizontal drift and vertical lift that Update eases toward their targets each
        /// frame and adds to the delta.
        /// </summary>
        private Vector3 playerDeltaXZ = Vector3.Zero;
        private float playerDeltaY;

        /// <summary>
        /// UpdatePlayerName reads saved names through Program.Game for a human player, so the game
        /// object must exist before a Player is built.
        /// </summary>
        public Player(int index, int playerIndex)
        {
            this.playerIndex = playerIndex;
            this.index = index;
            UpdatePlayerName();
        }

        public void UpdatePlayerName()
        {
            // Defaults by index: 0 gives "Player 1" and any other index "Player 2". A saved name
            // replaces it when one is returned. The local name shadows the field, hence this.name.
            name = index == 0 ? "Player 1" : "Player 2";
            if (playerIndex >= 0)
            {
                string name = Program.Game.SaveLoad.GetPlayerName((PlayerIndex)playerIndex);
                if (name != null)
                {
                    this.name = name;
                }
            }
        }

        public bool ControllerDisconnected()
        {
            // Players without a controller never count as disconnected.
            return playerIndex >= 0 && !Program.Game.GamePadState[playerIndex].IsConnected;
        }

        public bool Debounce(ActionInput.Inputs input)
        {
            if (playerIndex < 0)
            {
                return false;
            }
            return Program.Game.ActionInput.Debounce((PlayerIndex)playerIndex, input);
        }

        public bool IsDown(ActionInput.Inputs input)
        {
            if (playerIndex < 0)
            {
                return false;
            }
            return Program.Game.ActionInput.IsDown((PlayerIndex)playerIndex, input);
        }

        public float Axis(ActionInput.Inputs input)
        {
            if (playerIndex < 0)
            {
                return 0.0f;
            }
            return Program.Game.ActionInput.Axis((PlayerIndex)playerIndex, input);
        }

        public float AxisCombined(ActionInput.Inputs input)
        {
            if (playerIndex < 0)
            {
                return 0.0f;
            }
            return Program.Game.ActionInput.AxisCombined((PlayerIndex)playerIndex, input);
        }

        public void StartGame()
        {
            // Reset reads helicopter.Details, so helicopter is assigned before it.
            Program.Game.Menu.MenuPageControls.SetConfiguration((int)Program.Game.GameDetails.ControlType);
            helicopter = Program.Game.Helicopters[Program.Game.GameDetails.HelicopterIndex];
            Reset();
        }

        public bool Crashed()
        {
            if ((flagMask & (FlagMasks.BladeBroken | FlagMasks.BladeRearBroken)) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scales each template into fresh local arrays and allocates a matching transform buffer.
        /// Main rotor points are also shifted by bladeOffset, while rear points are only scaled.
        /// </summary>
        public void InitBladeCollision(Vector3 bladeOffset, float bladeScale, float bladeRearScale)
        {
            int i;

            int count = collisionBladeNear.Length;
            pointsBladeNear = new Vector3[count];
            for (i = 0; i < count; i++)
            {
                pointsBladeNear[i] = collisionBladeNear[i] * bladeScale + bladeOffset;
            }
            pointsBladeNearTransform = new Vector3[count];

            count = collisionBlade.Length;
            pointsBlade = new Vector3[count];
            for (i = 0; i < count; i++)
            {
                pointsBlade[i] = collisionBlade[i] * bladeScale + bladeOffset;
            }
            pointsBladeTransform = new Vector3[count];

            count = collisionBladeRear.Length;
            pointsBladeRear = new Vector3[count];
            for (i = 0; i < count; i++)
            {
                pointsBladeRear[i] = collisionBladeRear[i] * bladeRearScale;
            }
            pointsBladeRearTransform = new Vector3[count];
        }

        public void Reset()
        {
            // Must run first: it sets startInAir, which picks the starting rotor speed below.
            ResetVerletObject();

            InitBladeCollision(helicopter.Details.BladeOffset, helicopter.Details.BladeScale, helicopter.Details.BladeRearScale);

            // Reset allocates a fresh pool and fragment set, discarding any bullets or fragments
            // still in flight.
            bullets = new Bullet[NumBullets];
            for (int i = 0; i < NumBullets; i++)
            {
                bullets[i] = new Bullet();
            }

            flagMask = FlagMasks.None;
            angleBladeScaler = startInAir ? 0.8f : 0.0f;

            brokenblades = new BrokenBlade[4];
            brokenblades[0] = new BrokenBlade();
            brokenblades[1] = new BrokenBlade();
            brokenblades[2] = new BrokenBlade();
            brokenblades[3] = new BrokenBlade();

            soundTriggerStartup = true;

            challengePickupsComplete = false;

            Program.Game.ResourceSounds.ClearHitSound();
        }

        /// <summary>
        /// Rebuilds the physics body for the chosen helicopter. Index 3 gives Heli4, 2 gives Heli3,
        /// 1 gives Heli2 and any other value Heli1. The body is placed at the level's start point,
        /// turned by the start angle about Y and lifted by the body's StartHeight.
        /// </summary>
        private void ResetVerletObject()
        {
            Vector3 start;
            float angle;
            Program.Game.Level.GetPlayerStart(Program.Game.GameDetails.ChallengeIndex, out start, out angle, out startInAir);

            switch (Program.Game.GameDetails.HelicopterIndex)
            {
                case 3:
                    verletObject = new VerletObjectHeli4();
                    break;
                case 2:
                    verletObject = new VerletObjectHeli3();
                    break;
                case 1:
                    verletObject = new VerletObjectHeli2();
                    break;
                default:
                    verletObject = new VerletObjectHeli1();
                    break;
            }

            verletMatrix = Matrix.CreateRotationY(angle);
            verletMatrix.M41 = start.X;
            verletMatrix.M42 = start.Y + verletObject.StartHeight();
            verletMatrix.M43 = start.Z;
            verletObject.Reset(verletMatrix);

            // Seeds the smoothed pose, and firsttime makes the first MovePlayer copy rather than
            // blend.
            verletObject.GetVectors(out lastForward, out lastUp, out lastOrigin);
            firsttime = true;

            testDrop = false;
            testCrashTime = 0.0f;
            testBlend = 0.5f;

            skiGround = 0;
            touchingGround = true;
            atrest = true;
            landed = false;
            landedDistToCentre = 0.0f;

            playerDeltaXZ = Vector3.Zero;
            playerDeltaY = 0.0f;
        }

        /// <summary>
        /// Takes the helicopter's landing point from model space into the world with the current
        /// matrix and drops Y to 0, so callers compare it on the ground plane only.
        /// </summary>
        public Vector3 LandingCentre()
        {
            Vector3 centre = helicopter.Details.LandingCentre;
            Vector3 pnt;
            Vector3.Transform(ref centre, ref verletMatrix, out pnt);
            pnt.Y = 0.0f;
            return pnt;
        }

        public void SetLandingPad(bool landed, float distToCentre)
        {
            this.landed = landed;
            this.landedDistToCentre = distToCentre;
        }

        #region Update

        /// <summary>
        /// The scrape loop is started when it has no instance or has stopped. Otherwise its volume
        /// follows ground contact and horizontal movement. With 2 skis down and a gap of 0.01
        /// between raw and smoothed origin, vol is 2 × 1 × 0.5 = 1 before the helicopter and master
        /// scales and the clamp to 0..1. Any broken blade mutes it.
        /// </summary>
        private void PlayScrapeSound()
        {
            SoundEffectInstance instance = Program.Game.ResourceSounds.Instance(ResourceSounds.Assets.Scrape);
            if (instance != null)
            {
                if (instance.State == SoundState.Stopped)
                {
                    Program.Game.ResourceSounds.PlayLoop(ResourceSounds.Assets.Scrape, 0.0f);
                }
                else
                {
                    float vol = skiGround;

                    Vector3 delta = newOrigin - lastOrigin;
                    float dist = (new Vector2(delta.X, delta.Z)).Length() * 100.0f;
                    vol *= dist;

                    vol *= 0.5f;
                    if ((flagMask & (FlagMasks.BladeBroken | FlagMasks.BladeRearBroken)) != 0)
                    {
                        vol = 0.0f;
                    }

                    instance.Volume = Helper.Limit(vol * helicopter.Details.ScrapeVolume * Program.Game.ResourceSounds.MasterSoundEffectVolume, 0.0f, 1.0f);
                    // The pitch is the constant -1, clamped to the allowed pitch range.
                    instance.Pitch = Helper.Limit(-1.0f, ResourceSounds.PitchLow, ResourceSounds.PitchHigh);
                }
            }
            else
            {
                Program.Game.ResourceSounds.PlayLoop(ResourceSounds.Assets.Scrape, 0.0f);
            }
        }

        /// <summary>
        /// Startup plays once per Reset, since Reset re-arms soundTriggerStartup. The rotor loop is
        /// restarted whenever it has stopped.
        /// </summary>
        private void PlayRotorSound()
        {
            if (soundTriggerStartup)
            {
                soundTriggerStartup = false;
                Program.Game.ResourceSounds.Play(ResourceSounds.Assets.Startup, ResourceSounds.StartupVolume, ResourceSounds.StartupPitch);
            }

            PlayScrapeSound();

            SoundEffectInstance instance = Program.Game.ResourceSounds.Instance(helicopter.Details.AssetRotor);
            if (instance != null)
            {
                if (instance.State == SoundState.Stopped)
                {
                    Program.Game.ResourceSounds.PlayLoop(helicopter.Details.AssetRotor, 0.0f);
                }
                else
                {
                    float vol = 0.0f;
                    float pitch = 0.0f;

                    // Main blade broken: the loop is silent if the blades are stopping, and quiet
                    // and low if only the main blade broke. With both broken and no StopBlades,
                    // vol stays 0.
                    if ((flagMask & FlagMasks.BladeBroken) != 0)
                    {
                        if ((flagMask & FlagMasks.StopBlades) != 0)
                        {
                            vol = 0.0f;
                        }
                        else if ((flagMask & FlagMasks.BladeRearBroken) == 0)
                        {
                            vol = 0.1f;
                            pitch = -1.0f;
                        }
                    }
                    else
                    {
                        // With the rotor intact, volume is (0.8 + 0.2 × throttle) × 0.5 × rotor
                        // speed. Full throttle at speed 1 gives 0.5. Pitch rises with throttle,
                        // with horizontal tilt of the smoothed up vector and with rotor speed
                        // above 1. Half throttle, level and at speed 1 gives -0.1 + 0 + 0 + 0.1 =
                        // 0 after the offset below.
                        vol = 0.8f + throttle * 0.2f;
                        vol *= 0.5f;
                        vol *= angleBladeScaler;

                        pitch = -0.2f + throttle * 0.2f;

                        float length = (new Vector2(lastUp.X, lastUp.Z)).Length();
                        pitch += length * 0.75f;

                        pitch += angleBladeScaler - 1.0f;
                    }

                    instance.Volume = Helper.Limit(vol * Program.Game.ResourceSounds.MasterSoundEffectVolume, 0.0f, 1.0f);
                    pitch += 0.1f;
                    instance.Pitch = Helper.Limit(pitch, ResourceSounds.PitchLow, ResourceSounds.PitchHigh);
                }
            }
            else
            {
                Program.Game.ResourceSounds.PlayLoop(helicopter.Details.AssetRotor, 0.0f);
            }
        }

        /// <summary>
        /// Sets the tumble used while crashing. It expresses world up in the helicopter's own frame
        /// by inverting the rotation-only matrix. A small |Z| below 0.2 is raised by 1.5×. Z×30
        /// becomes the Y spin and X×20 the Z spin, each clamped to ±10. For example, dirUp (0.3,
        /// 0.95, 0.1) gives Y = 4.5 and Z = 6.
        /// </summary>
        private void BreakHelicopter()
        {
            testDropRot = Vector3.Zero;

            Matrix mat = verletMatrix;
            mat.M41 = mat.M42 = mat.M43 = 0.0f;
            Matrix.Invert(ref mat, out mat);

            Vector3 dirUp = Vector3.Transform(Vector3.UnitY, mat);

            testDropRot.X = 0.0f;

            if (Math.Abs(dirUp.Z) < 0.2f)
            {
                dirUp.Z = dirUp.Z * 1.5f;
            }

            testDropRot.Y = Helper.Limit(dirUp.Z * 30.0f, -10.0f, 10.0f);
            testDropRot.Z = Helper.Limit(dirUp.X * 20.0f, -10.0f, 10.0f);

            // Starts crash mode. MovePlayer gets crashing = true from Update, and the pose is
            // re-copied on the next step.
            firsttime = true;
            testDrop = true;
            testCrashTime = 0.0f;
            testBlend = 0.5f;
        }

        /// <summary>
        /// Runs only once, because of the BladeBroken check. It plays the break sounds (the second
        /// one half the time), starts the crash tumble, sets BladeBroken and launches the four
        /// fragments from the current blade matrix. The blades stop outright if the rear rotor is
        /// already broken, or otherwise with a 25% chance.
        /// </summary>
        private void BreakBlade()
        {
            if ((flagMask & FlagMasks.BladeBroken) != 0)
            {
                return;
            }

            float vol = Helper.Limit(ResourceSounds.BladeBreakVolume * (0.9f + Helper.RandFloatSigned() * 0.1f), 0.0f, 1.0f);
            float pitch = Helper.Limit(Helper.RandFloatSigned() * 0.5f, ResourceSounds.PitchLow, ResourceSounds.PitchHigh);
            Program.Game.ResourceSounds.Play(ResourceSounds.Assets.BladeBreak1, vol, pitch);

            if (Helper.Rand(100) < 50)
            {
                vol = Helper.Limit(ResourceSounds.BladeBreakVolume * (0.9f + Helper.RandFloatSigned() * 0.1f), 0.0f, 1.0f);
                pitch = Helper.Limit(Helper.RandFloatSigned() * 0.5f, ResourceSounds.PitchLow, ResourceSounds.PitchHigh);
                Program.Game.ResourceSounds.Play(ResourceSounds.Assets.BladeBreak2, vol, pitch, Helper.Rand(100) < 50 ? 0.025f : 0.05f);
            }

            BreakHelicopter();
            flagMask |= FlagMasks.BladeBroken;

            if ((flagMask & FlagMasks.BladeRearBroken) != 0 || Helper.Rand(100) < 25)
            {
                flagMask |= FlagMasks.StopBlades;
                Program.Game.ResourceSounds.Play(ResourceSounds.Assets.SpinDown, ResourceSounds.SpinDownVolume);
            }

            brokenblades[0].BreakBlade(verletMatrixBlade, new Vector3(0.13f, 0.0f, 0.0f));
            brokenblades[1].BreakBlade(verletMatrixBlade, new Vector3(0.0f, 0.0f, 0.13f));
            brokenblades[2].BreakBlade(verletMatrixBlade, new Vector3(-0.13f, 0.0f, 0.0f));
            brokenblades[3].BreakBlade(verletMatrixBlade, new Vector3(0.0f, 0.0f, -0.13f));

            Program.Game.Hud.Shake.Shake(20.0f);
        }

        /// <summary>
        /// Runs only once. After it, Update fixes throttle at 0.4 and forces a spin, and
        /// UpdateBlade drives the main rotor toward speed 3 until it breaks at 2.5.
        /// </summary>
        private void BreakBladeRear()
        {
            if ((flagMask & FlagMasks.BladeRearBroken) != 0)
            {
                return;
            }

            float vol = Helper.Limit(ResourceSounds.BladeBreakVolume * (0.7f + Helper.RandFloatSigned() * 0.1f), 0.0f, 1.0f);
            float pitch = Helper.Limit(Helper.RandFloatSigned() * 0.5f, ResourceSounds.PitchLow, ResourceSounds.PitchHigh);
            Program.Game.ResourceSounds.Play(ResourceSounds.Assets.BladeBreak2, vol, pitch);
            
            flagMask |= FlagMasks.BladeRearBroken;

            Program.Game.Hud.Shake.Shake(10.0f);
        }

        public void ChallengeOver()
        {
            // Update also drops throttle to 0 while this bit is set.
            flagMask |= FlagMasks.SlowBlades;
        }

        /// <summary>
        /// Only plays the sound. Update sets the guard field that keeps it to once.
        /// </summary>
        public void ChallengePickupsComplete()
        {
            Program.Game.ResourceSounds.Play(ResourceSounds.Assets.AllPickups, ResourceSounds.AllPickupsVolume, 0.0f, ResourceSounds.AllPickupsDelay);
        }

        private void UpdateBlade()
        {
            // A rotor over-spinning after the rear rotor broke breaks the main rotor too.
            if ((flagMask & (FlagMasks.BladeBroken | FlagMasks.BladeRearBroken)) == FlagMasks.BladeRearBroken &&
                angleBladeScaler >= 2.5f)
            {
                BreakBlade();
            }

            // The ease toward 3 or 1 below also runs in the same frame, after this one.
            if ((flagMask & FlagMasks.StopBlades) != 0)
            {
                angleBladeScaler = Helper.Interp(angleBladeScaler, 0.0f, 0.03f);
            }
            else if ((flagMask & FlagMasks.SlowBlades) != 0)
            {
                angleBladeScaler = Helper.Interp(angleBladeScaler, 0.25f, 0.03f);
            }

            if ((flagMask & (FlagMasks.BladeBroken | FlagMasks.BladeRearBroken)) == FlagMasks.BladeRearBroken)
            {
                angleBladeScaler = Helper.Interp(angleBladeScaler, 3.0f, 0.03f);
            }
            else
            {
                angleBladeScaler = Helper.Interp(angleBladeScaler, 1.0f, 0.03f);
            }

            // Per-frame angle step: BladeSpeed × (800 + 450 × throttle), through ToRadians, times
            // rotor speed and frame scale. At throttle 0.5 the base is 1025. Helper.ModPI then
            // wraps the angle.
            angleBlade += helicopter.Details.BladeSpeed * (800.0f + throttle * 450.0f) * Helper.ToRadians * angleBladeScaler * Game.updateTimeScale;
            angleBlade = Helper.ModPI(angleBlade);

            Matrix matrix;
            // Spins about the body's Y axis and then places the rotor with verletMatrix, so this
            // must follow MovePlayer in the frame.
            Matrix.CreateRotationY(-angleBlade, out matrix);
            matrix *= verletMatrix;

            verletMatrixBlade = matrix;

            // Fragments move only after the main rotor has broken, and they keep moving after
            // that.
            if ((flagMask & FlagMasks.BladeBroken) != 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    brokenblades[i].Update();
                }
            }
        }

        /// <summary>
        /// Rear rotor: spin about Z, move out by BladeRearOffset, then attach to the body. It uses
        /// angleBlade, so it runs after UpdateBlade.
        /// </summary>
        private void UpdateBladeRear()
        {
            Matrix matrix, matrixB;
            Vector3 rearOff = helicopter.Details.BladeRearOffset;
            Matrix.CreateTranslation(rearOff.X, rearOff.Y, rearOff.Z, out matrixB);
            Matrix.CreateRotationZ(angleBlade, out matrix);
            matrix *= matrixB;
            matrix *= verletMatrix;

            verletMatrixBladeRear = matrix;
        }

        /// <summary>
        /// Counts the near-miss points touching the level, plus one for the rear hub at the larger
        /// radius. The result is 0 to one more than the near point count, and it only feeds
        /// nearCollisionCount.
        /// </summary>
        private int UpdateBladeNearCollision()
        {
            Vector3[] pointsBladeTransform;
            Vector3 pnt;
            int cnt = 0;
            int i;

            pointsBladeTransform = this.pointsBladeNearTransform;
            int count = pointsBladeNear.Length;
            Vector3.Transform(pointsBladeNear, ref verletMatrixBlade, pointsBladeTransform);
            for (i = 0; i < count; i++)
            {
                if (Program.Game.Level.CollideBladeSphere(pointsBladeTransform[i], BladeCollisionNearRadius))
                {
                    cnt++;
                }
            }

            Vector3 rearOff = helicopter.Details.BladeRearOffset;
            pnt = Vector3.Transform(rearOff, verletMatrix);
            if (Program.Game.Level.CollideBladeSphere(pnt, BladeRearCollisionNearRadius))
            {
                cnt++;
            }

            return cnt;
        }

        /// <summary>
        /// True on the first blade point that touches the level, and the loop stops there. It uses
        /// the blade matrix from this frame's UpdateBlade.
        /// </summary>
        private bool UpdateBladeCollision()
        {
            Vector3[] pointsBladeTransform;
            int i;
            bool collide = false;

            pointsBladeTransform = this.pointsBladeTransform;
            int count = pointsBlade.Length;
            Vector3.Transform(pointsBlade, ref verletMatrixBlade, pointsBladeTransform);
            for (i = 0; i < count && !collide; i++)
            {
                if (Program.Game.Level.CollideBladeSphere(pointsBladeTransform[i], BladeCollisionRadius))
                {
                    collide = true;
                }
            }
            return collide;
        }

        /// <summary>
        /// Same test for the rear rotor points against the rear rotor matrix.
        /// </summary>
        private bool UpdateBladeRearCollision()
        {
            Vector3[] pointsBladeRearTransform;
            int i;
            bool collide = false;

            pointsBladeRearTransform = this.pointsBladeRearTransform;
            int count = pointsBladeRear.Length;
            Vector3.Transform(pointsBladeRear, ref verletMatrixBladeRear, pointsBladeRearTransform);
            for (i = 0; i < count && !collide; i++)
            {
                if (Program.Game.Level.CollideBladeSphere(pointsBladeRearTransform[i], BladeCollisionRadius))
                {
                    collide = true;
                }
            }
            return collide;
        }

        #endregion

        #region Bullets

        private void UpdateBullets()
        {
            // Null before the first Reset.
            if (bullets != null)
            {
                for (int i = 0; i < NumBullets; i++)
                {
                    bullets[i].Update();
                }
            }
        }

        /// <summary>
        /// Prefers a bullet with neither the bullet nor its fragment in use. Otherwise it takes one
        /// whose fragment is still active but whose bullet is free. It returns false and stays
        /// silent when all bullets are Used.
        /// </summary>
        private bool FireBullet()
        {
            int i, best = -1;

            if (bullets != null)
            {
                for (i = 0; i < NumBullets && best == -1; i++)
                {
                    if (!(bullets[i].Used || bullets[i].FragmentUsed))
                    {
                        best = i;
                    }
                }

                for (i = 0; i < NumBullets && best == -1; i++)
                {
                    if (!(bullets[i].Used))
                    {
                        best = i;
                    }
                }

                if (best != -1)
                {
                    // The body's local +X is used as the firing direction.
                    Vector3 dirForward = Vector3.TransformNormal(new Vector3(1.0f, 0.0f, 0.0f), verletMatrix);
                    bullets[best].Set(verletMatrix, dirForward);

                    float pan = Helper.RandFloatSigned() * 0.1f;
                    Program.Game.ResourceSounds.Play(ResourceSounds.Assets.Shoot, ResourceSounds.ShootVolume, pan);

                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Physics

        /// <summary>
        /// One physics step. It returns true if any mapped collision box hit the level this step.
        /// Outside crashes, input is gated by the freeze state and ground contact. During a crash
        /// the stored tumble and growing gravity drive the body. Once testBlend has decayed, it
        /// only refreshes collision bounds and returns false, leaving the body fixed.
        /// </summary>
        public bool MovePlayer(Freezes freeze, bool crashing, Vector3 delta, Vector3 rotation, float levelOff)
        {
            bool hit = false;
            bool hitOther = false;
            int i, j;
            int count = verletObject.CollisionDynamics.Length;

            if (!crashing)
            {
                if (freeze != Freezes.InPlay)
                {
                    if (freeze == Freezes.Freeze || startInAir)
                    {
                        delta = Vector3.Zero;
                    }
                    else
                    {
                        delta.X = delta.Z = 0.0f;
                        delta.Y = -1.25f;
                    }
                    rotation = Vector3.Zero;
                }
                // No rotation while resting on the ground.
                if (touchingGround)
                {
                    rotation = Vector3.Zero;
                }

                verletObject.SetGravity(delta);
            }
            else
            {
                if (testBlend > 0.00001f)
                {
                    rotation = testDropRot;
                    // Arguments are a per-frame gravity increase and what the name suggests is a
                    // limit. Their meaning lives in VerletObject.
                    verletObject.IncreaseGravity(-8.0f * Game.updateTimeScale, -6.0f);
                }
                else
                {
                    for (i = 0; i < count; i++)
                    {
                        verletObject.CollisionDynamics[i].ApplyMatrix(verletMatrix);
                        verletObject.CollisionDynamics[i].CalcBounds();
                    }

                    verletObject.CalcBounds();

                    return hit;
                }
            }

            verletObject.ResetForce();

            if (!crashing)
            {
                verletObject.AddLevelOff(levelOff, verletMatrix);
            }

            verletObject.AddYawPitchRoll(rotation, verletMatrix);

            verletObject.Integrate(1.0f * Game.updateTimeScale);
            verletObject.ApplyConstraints();
            verletObject.GetVectors(out newForward, out newUp, out newOrigin);
            VerletObject.CalcMatrix(newForward, newUp, newOrigin, out verletMatrix);

            // Clears the Collided mark on the first eight points, which the code treats as the
            // body's point count.
            for (i = 0; i < 8; i++)
            {
                verletObject.Points[i].Collided = false;
            }

            Vector3 pointShiftTri;
            float pointShiftLength = 0.0f;
            int shiftBoxCount = 0;
            // First pass, only for boxes with a verlet map. Each box is moved to the new matrix
            // and tested. On a hit, its mapped points are pushed out by the same amount on both
            // Point and PrevPoint. That keeps the verlet velocity unchanged, and the pushed
            // points' vertical force is halved.
            for (i = 0; i < count; i++)
            {
                Vector3 originBefore = verletObject.CollisionDynamics[i].Origin;
                verletObject.CollisionDynamics[i].ApplyMatrix(verletMatrix);
                verletObject.CollisionDynamics[i].CalcBounds();
                if (verletObject.VerletMap[i] != null)
                {
                    Vector3 originAfter = verletObject.CollisionDynamics[i].Origin;
                    if (Program.Game.Level.Collide(verletObject.CollisionDynamics[i], verletMatrix, out pointShiftTri))
                    {
                        // How far the box moved this step. A crash ignores horizontal movement,
                        // and the largest move above 0.006 sets the hit sound strength.
                        Vector3 originDiff = originAfter - originBefore;
                        if (crashing)
                        {
                            originDiff.X = originDiff.Z = 0.0f;
                        }

                        float v = originDiff.Length();
                        if (v > 0.006f)
                        {
                            if (v > pointShiftLength)
                            {
                                pointShiftLength = v;
                            }
                        }

                        // One bit per box index, so at most 32 boxes can be told apart.
                        // TouchingGround and the ski tests read this mask.
                        shiftBoxCount |= 1 << i;

                        for (j = 0; j < verletObject.VerletMap[i].Length; j++)
                        {
                            verletObject.Points[verletObject.VerletMap[i][j]].Point += pointShiftTri;
                            verletObject.Points[verletObject.VerletMap[i][j]].PrevPoint += pointShiftTri;
                            verletObject.Points[verletObject.VerletMap[i][j]].Collided = true;
                            verletObject.Points[verletObject.VerletMap[i][j]].ForceAcc.Y *= 0.5f;
                        }

                        hit = true;
                    }
                }
            }

            if (hit)
            {
                Program.Game.ResourceSounds.PlayHitSound(pointShiftLength, shiftBoxCount);
            }
            else
            {
                Program.Game.ResourceSounds.ClearHitSound();
            }

            // Constraints run again because the pushes above can stretch the body.
            verletObject.ApplyConstraints();
            verletObject.GetVectors(out newForward, out newUp, out newOrigin);
            if (firsttime)
            {
                lastForward = newForward;
                lastUp = newUp;
                lastOrigin = newOrigin;
                firsttime = false;
            }
            else
            {
                // Moves the smoothed pose toward the raw pose with weight testBlend, normally 0.5.
                // It is at rest only if all three vectors stay within 0.0001 of the raw ones.
                // Squared lengths avoid square roots.
                lastForward = Helper.Interp(lastForward, newForward, testBlend);
                lastUp = Helper.Interp(lastUp, newUp, testBlend);
                lastOrigin = Helper.Interp(lastOrigin, newOrigin, testBlend);

                atrest = false;
                if ((newForward - lastForward).LengthSquared() < 0.0001f * 0.0001f)
                {
                    if ((newUp - lastUp).LengthSquared() < 0.0001f * 0.0001f)
                    {
                        if ((newOrigin - lastOrigin).LengthSquared() < 0.0001f * 0.0001f)
                        {
                            atrest = true;
                        }
                    }
                }

                // Ground contact needs both the box mask and a near-level pose: |forward.Y| < 0.05
                // and |up.Y| > 0.95. The blended vectors are normalised first, since blending can
                // shorten them.
                touchingGround = false;
                if (verletObject.TouchingGround(shiftBoxCount))
                {
                    lastForward.Normalize();
                    lastUp.Normalize();

                    if (Math.Abs(lastForward.Y) < 0.05f && Math.Abs(lastUp.Y) > 0.95f)
                    {
                        touchingGround = true;
                    }
                }

                skiGround = 0;
                if (verletObject.TouchingGroundLeftSki(shiftBoxCount))
                {
                    skiGround++;
                }
                if (verletObject.TouchingGroundRightSki(shiftBoxCount))
                {
                    skiGround++;
                }
                if (verletObject.TouchingGroundRearSki(shiftBoxCount))
                {
                    skiGround++;
                }
                // Three skis can touch at once, but the scrape volume treats 2 as full contact.
                if (skiGround > 2)
                {
                    skiGround = 2;
                }
            }

            // Second pass on the smoothed matrix. Every box that hits moves the matrix translation
            // out. The summed push is then applied to all eight points, so the body and the
            // smoothed pose stay together. A last pass rebuilds every box and the overall bounds
            // for the final matrix.
            VerletObject.CalcMatrix(lastForward, lastUp, lastOrigin, out verletMatrix);

            Vector3 pointShiftBox = Vector3.Zero;
            for (i = 0; i < count; i++)
            {
                verletObject.CollisionDynamics[i].ApplyMatrix(verletMatrix);
                verletObject.CollisionDynamics[i].CalcBounds();
                if (Program.Game.Level.Collide(verletObject.CollisionDynamics[i], verletMatrix, out pointShiftTri))
                {
                    verletMatrix.M41 += pointShiftTri.X;
                    verletMatrix.M42 += pointShiftTri.Y;
                    verletMatrix.M43 += pointShiftTri.Z;

                    pointShiftBox += pointShiftTri;
                }
            }
            for (i = 0; i < 8; i++)
            {
                verletObject.Points[i].Point += pointShiftBox;
                verletObject.Points[i].PrevPoint += pointShiftBox;
            }

            for (i = 0; i < count; i++)
            {
                verletObject.CollisionDynamics[i].ApplyMatrix(verletMatrix);
                verletObject.CollisionDynamics[i].CalcBounds();
            }

            verletObject.CalcBounds();

            return hit;
        }

        public void Update(Freezes freeze)
        {
            // Rear rotor lost: fixed throttle so the main rotor keeps turning. An open menu or
            // stopping or slowing blades cuts throttle to 0, and otherwise the input is clamped to
            // 0..1.
            if ((flagMask & (FlagMasks.BladeBroken | FlagMasks.BladeRearBroken)) == FlagMasks.BladeRearBroken)
            {
                throttle = 0.4f;
            }
            else if ((Program.Game.GameState.FlagMask & GameState.FlagMasks.GameMenu) != 0 ||
                (flagMask & (FlagMasks.StopBlades | FlagMasks.SlowBlades)) != 0)
            {
                throttle = 0.0f;
            }
            else
            {
                throttle = Helper.Limit(AxisCombined(ActionInput.Inputs.PlayerThrottle), 0.0f, 1.0f);
            }

            verletObject.GetVectors(out newForward, out newUp, out newOrigin);

            Helicopter.HelicopterDetails details = helicopter.Details;

            float gravity = Gravity * details.GravityScaler;

            // Horizontal thrust on X and Z only, growing with throttle.
            Vector3 dirForwardVel = new Vector3(1,0,1) * (details.DeltaXZBase + throttle * details.DeltaXZScaler);
            if (touchingGround)
            {
                playerDeltaXZ = Vector3.Zero;
            }
            else
            {
                // Vector3 × Vector3 is component-wise, so drift follows the tilt of the up vector.
                // Up (0.2, 0.98, 0) with thrust k gives a target of (0.2k, 0, 0). It is cleared
                // while on the ground.
                playerDeltaXZ = Helper.Interp(playerDeltaXZ, dirForwardVel * newUp, details.PlayerDeltaXZInterp * Game.updateTimeScale);
            }
            float deltaY = details.DeltaYScaler * throttle;
            playerDeltaY = Helper.Interp(playerDeltaY, deltaY, details.PlayerDeltaYInterp * Game.updateTimeScale);

            Vector3 vd = dirForwardVel + new Vector3(0, deltaY, 0);
            // newUp is reused as the force sum: its tilt times the thrust, plus lift on Y, plus
            // the smoothed drift and lift. Gravity is added below to give the delta for
            // MovePlayer.
            newUp *= vd;
            newUp += playerDeltaXZ * details.PlayerDeltaXZScaler; 
            newUp += new Vector3(0, playerDeltaY * details.PlayerDeltaYScaler, 0);

            Vector3 delta = newUp + new Vector3(0.0f, gravity, 0.0f);
            Vector3 rotation = Vector3.Zero;
            // A lost rear rotor forces a constant turn. Otherwise turn, tilt and nose come from
            // the stick axes, which are 0 for non-human players.
            if ((flagMask & (FlagMasks.BladeBroken | FlagMasks.BladeRearBroken)) == FlagMasks.BladeRearBroken)
            {
                rotation.X = -20.0f;
            }
            else
            {
                rotation.X = AxisCombined(ActionInput.Inputs.PlayerTurnLeftRight) * 10.0f;
            }
            rotation.Y = -AxisCombined(ActionInput.Inputs.PlayerTiltLeftRight) * 14.0f;
            rotation.Z = -AxisCombined(ActionInput.Inputs.PlayerNoseUpDown) * 8.0f;
            float levelOff = 30.0f;
            bool hit = MovePlayer(freeze, testDrop, delta, rotation, levelOff);

            // Crash settling: each hit slows the tumble. After 3 scaled frames, each hit also
            // eases testBlend toward 0, which finally freezes the body in MovePlayer.
            if (testDrop)
            {
                testCrashTime += 1.0f * Game.updateTimeScale;
                if (testCrashTime > 3.0f)
                {
                    if (hit)
                    {
                        testBlend = Helper.Interp(testBlend, 0.0f, 0.1f);
                    }
                }
                if (hit)
                {
                    testDropRot = Helper.ApplyFriction(testDropRot, 0.25f);
                }
            }

            // The blades are placed after the body moved, and the rear rotor after the main one,
            // because it reuses angleBlade.
            UpdateBlade();
            UpdateBladeRear();

            if ((flagMask & (FlagMasks.BladeBroken | FlagMasks.BladeRearBroken)) == 0)
            {
                if (freeze == Freezes.InPlay)
                {
                    if (Debounce(ActionInput.Inputs.Fire1) || Debounce(ActionInput.Inputs.Fire2))
                    {
                        FireBullet();
                    }
                }
            }
            UpdateBullets();

            // The blade tests use this frame's rotor matrices. BreakBlade and BreakBladeRear
            // ignore repeat hits through their flag checks.
            if (freeze == Freezes.InPlay)
            {
                int cnt = UpdateBladeNearCollision();
                nearCollisionCount = Helper.Interp(nearCollisionCount, cnt, 8.0f * Game.updateTimeScale);
                if (UpdateBladeCollision())
                {
                    BreakBlade();
                }
                if (UpdateBladeRearCollision())
                {
                    BreakBladeRear();
                }
            }

            if ((flagMask & (FlagMasks.BladeBroken | FlagMasks.BladeRearBroken)) == 0 && freeze == Freezes.InPlay)
            {
                Vector3 pnt; float dist;
                // The crosshair point and distance are written whether or not CalcCrosshair
                // succeeds, and ShowCrosshair is only ever set true here.
                if (Program.Game.Level.CalcCrosshair(Program.Game.Communicate.CrosshairDist, out pnt, out dist))
                {
                    Program.Game.Communicate.ShowCrosshair = true;
                }
                Program.Game.Communicate.Crosshair = pnt;
                Program.Game.Communicate.CrosshairDist = dist;
            }

            Program.Game.UpdateCamera(details);

            PlayRotorSound();

            // Plays the pickup sound once, in normal games only, when the level reports no pickups
            // left.
            if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Normal &&
                !challengePickupsComplete && Program.Game.Level.NoPickupsLeft())
            {
                challengePickupsComplete = true;
                ChallengePickupsComplete();
            }
        }

        #endregion

        #region Render

        /// <summary>
        /// Returns the smoothed pose position rather than the raw verlet position.
        /// </summary>
        public Vector3 VerletObjectOrigin()
        {
            return lastOrigin;
        }

        public Vector3 VerletObjectForward()
        {
            return lastForward;
        }

        /// <summary>
        /// Two passes: outlines with counter-clockwise culling, then cel shading with the default
        /// state and this helicopter's colours, which must be set before the body is drawn. A
        /// broken main rotor draws a broken hub plus four fragments on their own matrices, and a
        /// broken rear rotor is not drawn.
        /// </summary>
        public void Draw()
        {
            Helicopter.HelicopterDetails details = helicopter.Details;

            Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateCullModeCounterClockwise;
            Program.Game.DrawMeshOutline(details.AssetHeliBody, verletMatrix);

            if ((flagMask & FlagMasks.BladeBroken) != 0)
            {
                Program.Game.DrawMeshOutline(details.AssetHeliBladesBreak, verletMatrixBlade);

                Program.Game.DrawMeshOutline(details.AssetHeliBlade1, brokenblades[0].Matrix);
                Program.Game.DrawMeshOutline(details.AssetHeliBlade2, brokenblades[1].Matrix);
                Program.Game.DrawMeshOutline(details.AssetHeliBlade3, brokenblades[2].Matrix);
                Program.Game.DrawMeshOutline(details.AssetHeliBlade4, brokenblades[3].Matrix);
            }
            else
            {
                Program.Game.DrawMeshOutline(details.AssetHeliBlades, verletMatrixBlade);
            }

            if ((flagMask & FlagMasks.BladeRearBroken) == 0)
            {
                Program.Game.DrawMeshOutline(details.AssetHeliBladesRear, verletMatrixBladeRear);
            }

            Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateDefault;
            Program.Game.ShaderEffects.ParamColour0.SetValue(details.Colour0);
            Program.Game.ShaderEffects.ParamColour1.SetValue(details.Colour1);

            Program.Game.DrawMeshCelShadeColour(details.AssetHeliBody, verletMatrix);

            if ((flagMask & FlagMasks.BladeBroken) != 0)
            {
                Program.Game.DrawMeshCelShade(details.AssetHeliBladesBreak, verletMatrixBlade);

                Program.Game.DrawMeshCelShade(details.AssetHeliBlade1, brokenblades[0].Matrix);
                Program.Game.DrawMeshCelShade(details.AssetHeliBlade2, brokenblades[1].Matrix);
                Program.Game.DrawMeshCelShade(details.AssetHeliBlade3, brokenblades[2].Matrix);
                Program.Game.DrawMeshCelShade(details.AssetHeliBlade4, brokenblades[3].Matrix);
            }
            else
            {
                Program.Game.DrawMeshCelShade(details.AssetHeliBlades, verletMatrixBlade);
            }

            if ((flagMask & FlagMasks.BladeRearBroken) == 0)
            {
                Program.Game.DrawMeshCelShade(details.AssetHeliBladesRear, verletMatrixBladeRear);
            }
        }

        /// <summary>
        /// Picks the same meshes and matrices as Draw, for the shadow pass.
        /// </summary>
        public void DrawShadow()
        {
            Helicopter.HelicopterDetails details = helicopter.Details;

            Program.Game.DrawMeshShadowDynamicDir(details.AssetHeliBody, verletMatrix);

            if ((flagMask & FlagMasks.BladeBroken) != 0)
            {
                Program.Game.DrawMeshShadowDynamicDir(details.AssetHeliBladesBreak, verletMatrixBlade);

                Program.Game.DrawMeshShadowDynamicDir(details.AssetHeliBlade1, brokenblades[0].Matrix);
                Program.Game.DrawMeshShadowDynamicDir(details.AssetHeliBlade2, brokenblades[1].Matrix);
                Program.Game.DrawMeshShadowDynamicDir(details.AssetHeliBlade3, brokenblades[2].Matrix);
                Program.Game.DrawMeshShadowDynamicDir(details.AssetHeliBlade4, brokenblades[3].Matrix);
            }
            else
            {
                Program.Game.DrawMeshShadowDynamicDir(details.AssetHeliBlades, verletMatrixBlade);
            }

            if ((flagMask & FlagMasks.BladeRearBroken) == 0)
            {
                Program.Game.DrawMeshShadowDynamicDir(details.AssetHeliBladesRear, verletMatrixBladeRear);
            }
        }

        /// <summary>
        /// All outlines are drawn first under the counter-clockwise cull state, then all bullet
        /// bodies under the default state.
        /// </summary>
        public void DrawBullets()
        {
            if (bullets != null)
            {
                int i;
                int count = bullets.Length;

                Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateCullModeCounterClockwise;
                for (i = 0; i < count; i++)
                {
                    bullets[i].DrawOutline();
                }

                Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateDefault;
                for (i = 0; i < count; i++)
                {
                    bullets[i].Draw();
                }
            }
        }

        public void DrawBulletsShadow()
        {
            if (bullets != null)
            {
                int i;
                int count = bullets.Length;

                for (i = 0; i < count; i++)
                {
                    bullets[i].DrawShadow();
                }
            }
        }

        #endregion

        #region Debug

        public void DebugCalculateBladeCollision()
        {
        }

        public void DebugCalculateBladeRearCollision()
        {
        }

        #endregion
    }
}
