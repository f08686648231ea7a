/*
 * Plays back recorded flight frames by blending between stored samples. SetReplay points playback
 * at replayData0 and a start frame. After that, each GetDataFrame call blends two neighbouring
 * frames into forward, up and position vectors and moves a fractional cursor on. DataFrame keeps
 * each sample's nine floats at 16-bit half precision.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework.Content;

//============================================================================================
//
// Replay data buffer
//
//============================================================================================

namespace SelteRa
{
    public partial class ReplayBuffer
    {
        //---------------------------------------------------------------------------------------
        // Replay data frame structure
        //
        //
        private class DataFrame
        {
            //
            // Compressed four half vectors consisting of 16 bit floats, uncompress to 32 bit floats
            //
            private HalfVector4 halfVec0, halfVec1, halfVec2;

            //---------------------------------------------------------------------------
            // Forward vector
            //
            public Vector3 Forward { get { Vector4 v0 = halfVec0.ToVector4(); return new Vector3(v0.X, v0.Y, v0.Z); } }

            //---------------------------------------------------------------------------
            // Up vector
            //
            public Vector3 Up { get { Vector4 v0 = halfVec0.ToVector4(); Vector4 v1 = halfVec1.ToVector4(); return new Vector3(v0.W, v1.X, v1.Y); } }

            //---------------------------------------------------------------------------
            // Position vector
            //
            public Vector3 Pos { get { Vector4 v1 = halfVec1.ToVector4(); Vector4 v2 = halfVec2.ToVector4(); return new Vector3(v1.Z, v1.W, v2.X); } }

            //---------------------------------------------------------------------------
            // Constructor
            //
            public DataFrame(float forwardX, float forwardY, float forwardZ,
                             float upX, float upY, float upZ,
                             float posX, float posY, float posZ)
            {
                // The nine values fill nine of twelve half slots: forward XYZ and up X, then up YZ
                // and pos XY, then pos Z. The getters read them back in this same order, so both
                // sides must change together.
                halfVec0 = new HalfVector4(forwardX, forwardY, forwardZ, upX);
                halfVec1 = new HalfVector4(upY, upZ, posX, posY);
                halfVec2 = new HalfVector4(posZ, 0.0f, 0.0f, 0.0f);
            }
        }

        /// <summary>
        /// The frame array being played and a cursor into it. The cursor is fractional, so playback
        /// can fall between stored frames.
        /// </summary>
        private DataFrame[] dataFrames;
        private float frame;

        //---------------------------------------------------------------------------
        // Set a replay buffer for playback
        //
        public void SetReplay(float startFrame)
        {
            dataFrames = replayData0;
            frame = startFrame;
        }

        //---------------------------------------------------------------------------
        // If not finished fetch replay data for next frame and return false
        //
        public bool GetDataFrame(out Vector3 foward, out Vector3 up, out Vector3 pos)
        {
            // For example, frame 2.75 gives frame0 2, frame1 3 and factor 0.75, so the result lies
            // three quarters of the way toward frame 3.
            int frame0 = (int)frame;

            if (frame0 < 0) frame0 = 0;
            if (frame0 >= dataFrames.Length) frame0 = dataFrames.Length - 1;

            int frame1 = frame0 + 1;
            // On the last frame both indices match, so the blend reduces to that frame whatever
            // the factor is.
            if (frame1 >= dataFrames.Length) frame1 = frame0;

            float factor = frame - frame0;
            foward = dataFrames[frame0].Forward + (dataFrames[frame1].Forward - dataFrames[frame0].Forward) * factor;
            up = dataFrames[frame0].Up + (dataFrames[frame1].Up - dataFrames[frame0].Up) * factor;
            pos = dataFrames[frame0].Pos + (dataFrames[frame1].Pos - dataFrames[frame0].Pos) * factor;

            // Each call moves a quarter frame, so one stored frame spans four calls. Once the
            // cursor reaches the array length, the last frame is returned along with true.
            if (frame < dataFrames.Length)
            {
                frame += 0.25f;
                return false;
            }
            return true;
        }
    }
}
