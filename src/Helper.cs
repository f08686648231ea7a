/*
 * Static helpers for game code, in these groups: invariant-culture number text, 10-10-10 normal
 * packing and random numbers from Program.Game.Rand. Also 2D and 3D axis rotations, angle wrapping
 * and blending, friction and clamping. Also matrices built from position, rotation, scale and
 * pivot, and point, segment, ray, sphere and box tests. The angle helpers first pass both angles
 * through Mod2PI so that differences are taken in [0, 2π). Only the random helpers use outside
 * state, and they need Program.Game to exist.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace SelteRa
{
    public class Helper
    {
        public enum Axes
        {
            X,
            Y,
            Z,
        }

        public const float ToRadians = (float)Math.PI / 180f;
        public const float ToDegrees = 180f / (float)Math.PI;
        public const float PI = (float)Math.PI;
        /// <summary>
        /// The near-zero threshold. Sqrt, ApplyFriction, LineToLine, PointDistToLine and
        /// RayDistToAABox treat magnitudes within it as zero.
        /// </summary>
        public const float Epsilon = 0.00001f;
        /// <summary>
        /// PointDistToLine reports this distance when the projection falls off the segment.
        /// RayDistToAABox uses it as the open far bound on axes the ray runs parallel to.
        /// </summary>
        public const float LargeValue = 100000f;

        #region Conversions

        /// <summary>
        /// Inputs at or below Epsilon, including small negatives from float rounding, give 0 rather
        /// than NaN.
        /// </summary>
        public static float Sqrt(float sqrDist)
        {
            if (sqrDist > Epsilon)
                return (float)Math.Sqrt(sqrDist);
            return 0f;
        }

        /// <summary>
        /// The invariant culture always writes '.' as the decimal separator, whatever the machine
        /// locale, so text from these ToString overloads parses back through ToInt and ToFloat.
        /// </summary>
        public static string ToString(int value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        }

        public static int ToInt(string text)
        {
            // int.Parse throws on text that is not a whole number or that falls outside the int
            // range.
            return int.Parse(text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        }

        public static string ToString(float value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        }

        /// <summary>
        /// decimalPlaces is a .NET numeric format string and not a count: ToString(3.14159f, "F2")
        /// gives "3.14".
        /// </summary>
        public static string ToString(float value, string decimalPlaces)
        {
            return value.ToString(decimalPlaces, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        }

        public static float ToFloat(string text)
        {
            return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        }

        /// <summary>
        /// Returns true for an empty string. Any char at or above 0x80 counts as non-ASCII.
        /// </summary>
        public static bool IsASCII(string name)
        {
            for (int n = 0; n < name.Length; n++)
                if (name[n] >= 0x80)
                    return false;
            return true;
        }

        /// <summary>
        /// Counts the characters after the first '.': "12.345" gives 3 and "12." gives 0. Text with
        /// no '.' gives 1.
        /// </summary>
        public static int CountDecimalPlaces(string value)
        {
            int index = value.IndexOf(".");
            if (index >= 0)
                return value.Length - (index + 1);
            return 1;
        }

        /// <summary>
        /// Each component is scaled by 511 and truncated toward zero, so it is expected in [-1, 1].
        /// The low 10 bits are kept as two's complement: X=1 becomes 0x1FF and X=-1 (-511) becomes
        /// 0x201. X lands in bits 20-29, Y in bits 10-19 and Z in bits 0-9, and bits 30-31 stay
        /// zero.
        /// </summary>
        public static int PackNormal101010(Vector3 value)
        {
            int x = (int)(value.X * 0x1FF);
            int y = (int)(value.Y * 0x1FF);
            int z = (int)(value.Z * 0x1FF);
            return ((x & 0x3FF) << 20) | ((y & 0x3FF) << 10) | ((z & 0x3FF));
        }

        /// <summary>
        /// Each left shift puts the top bit of a 10-bit field into bit 31, and the arithmetic right
        /// shift by 22 then sign-extends it: field 0x201 becomes -511 and then -1.0. Each step is
        /// 1/511, so a round trip through PackNormal101010 can lose about 0.002 per axis.
        /// </summary>
        public static Vector3 UnpackNormal101010(int packedvalue)
        {
            int x = (packedvalue << 2) >> 22;
            int y = (packedvalue << 12) >> 22;
            int z = (packedvalue << 22) >> 22;
            return new Vector3((float)x / 0x1FF, (float)y / 0x1FF, (float)z / 0x1FF);
        }

        #endregion

        #region Rotate

        public static int Rand(int max)
        {
            // Returns 0 to max-1 from the game's shared generator.
            return Program.Game.Rand.Next(max);
        }

        public static float RandFloat()
        {
            // Range is [0, 1), so RandFloatSigned covers [-1, 1).
            return (float)Program.Game.Rand.NextDouble();
        }

        public static float RandFloatSigned()
        {
            return RandFloat() * 2 - 1;
        }

        /// <summary>
        /// Angle is in radians. With standard axes this turns clockwise: rotating (1,0) by π/2
        /// gives (0,-1).
        /// </summary>
        public static Vector2 Rotate(Vector2 vec, float angle)
        {
            return new Vector2(vec.X * (float)Math.Cos(angle) + vec.Y * (float)Math.Sin(angle),
                              -vec.X * (float)Math.Sin(angle) + vec.Y * (float)Math.Cos(angle));
        }

        // Rotate axis X
        public static Vector3 RotateX(Vector3 vec, float angle)
        {
            // Turns Y toward Z: rotating (0,1,0) by π/2 gives (0,0,1).
            return new Vector3(vec.X,
                              vec.Y * (float)Math.Cos(angle) - vec.Z * (float)Math.Sin(angle),
                              vec.Y * (float)Math.Sin(angle) + vec.Z * (float)Math.Cos(angle));
        }

        // Rotate axis Y
        public static Vector3 RotateY(Vector3 vec, float angle)
        {
            // Turns Z toward X: rotating (0,0,1) by π/2 gives (1,0,0).
            return new Vector3(vec.X * (float)Math.Cos(angle) + vec.Z * (float)Math.Sin(angle),
                              vec.Y,
                              -vec.X * (float)Math.Sin(angle) + vec.Z * (float)Math.Cos(angle));
        }

        // Rotate axis Z
        public static Vector3 RotateZ(Vector3 vec, float angle)
        {
            // Turns X toward Y: rotating (1,0,0) by π/2 gives (0,1,0).
            return new Vector3(vec.X * (float)Math.Cos(angle) - vec.Y * (float)Math.Sin(angle),
                               vec.X * (float)Math.Sin(angle) + vec.Y * (float)Math.Cos(angle),
                               vec.Z);
        }
        #endregion

        // Make sure a value is within min-max, wrapping to the other end
        public static int Wrap(int value, int min, int max)
        {
            // This is not modular: any value below min jumps to max, so Wrap(-3, 0, 9) gives 9 and
            // not 7. It suits stepping by one.
            if (value < min)
                value = max;
            else if (value > max )
                value = min;
            return value;
        }

        public static float ModPI(float a)
        {
            // Angles already strictly inside (-π, π) are returned unchanged. C# % keeps the sign
            // of the dividend, so the remainder lies in (-2π, 2π) and one 2π shift brings it into
            // range; 3π/2 becomes -π/2.
            if (a <= -PI || a >= PI)
            {
                a %= MathHelper.TwoPi;

                // Reduce angle to within (-180,180) degrees
                if (a >= PI)
                    a -= MathHelper.TwoPi;
                else if (a <= -PI)
                    a += MathHelper.TwoPi;
            }
            return a;
        }

        public static float Mod2PI(float a)
        {
            // Example: -π/2 % 2π stays -π/2 and then gets +2π, giving 3π/2. Likewise 7.0 reduces
            // to about 0.717.
            if (a < 0 || a >= MathHelper.TwoPi)
            {
                a %= MathHelper.TwoPi;

                // Reduce angle to within [0,360) degrees
                if (a < 0)
                    a += MathHelper.TwoPi;
            }
            return a;
        }

        /// <summary>
        /// Returns the signed shortest turn from a to b, within [-π, π]. For a=350° and b=10° (in
        /// radians), the raw diff is -340°, so a is moved to -10° and the result is +20°.
        /// </summary>
        public static float MinAngle(float a, float b)
        {
            a = Mod2PI(a);
            b = Mod2PI(b);

            float diff = b - a;
            if (diff < -PI)
                diff = b - (a - MathHelper.TwoPi);
            else if (diff > PI)
                diff = b - (a + MathHelper.TwoPi);

            return diff;
        }

        public static float ApplyFriction(float velocity, float rate)
        {
            // velocity/length is the sign, so the magnitude drops by rate but never past zero. -5
            // with rate 2 gives -3, and with rate 10 gives 0. Values within Epsilon of zero come
            // back unchanged.
            float length = Math.Abs(velocity);
            if (length > Epsilon)
            {
                velocity /= length;
                length -= Math.Min(rate, length);
                return velocity * length;
            }
            return velocity;
        }

        public static Vector2 ApplyFriction(Vector2 velocity, float rate)
        {
            // The direction is kept and only the length shrinks: (3,4) with rate 1 has length 5
            // cut to 4, giving (2.4,3.2).
            float length = velocity.Length();
            if (length > Epsilon)
            {
                velocity /= length;
                length -= Math.Min(rate, length);
                return velocity * length;
            }
            return velocity;
        }

        public static Vector3 ApplyFriction(Vector3 velocity, float rate)
        {
            // Same as the Vector2 form. A vector within Epsilon of zero length is returned
            // untouched.
            float length = velocity.Length();
            if (length > Epsilon)
            {
                velocity /= length;
                length -= Math.Min(rate, length);
                return velocity * length;
            }
            return velocity;
        }

        // Make sure a value is within the Lo-Hi limits
        public static int Limit(int value, int lowLimit, int highLimit)
        {
            // The low limit is checked first, so when lowLimit > highLimit a value below lowLimit
            // returns lowLimit.
            if (value < lowLimit)
                return lowLimit;
            if (value > highLimit)
                return highLimit;
            return value;
        }

        public static float Limit(float value, float lowLimit, float highLimit)
        {
            if (value < lowLimit)
                return lowLimit;
            if (value > highLimit)
                return highLimit;
            return value;
        }

        // Move towards 0 by at most delta
        public static float ToZero(float value, float delta)
        {
            // Expects a non-negative delta. The second test is not an else, but a positive value
            // that overshoots has already been clamped to 0, so it cannot also be pushed back up:
            // 0.3 with delta 0.5 gives 0.
            if (value > 0)
            {
                value -= delta;
                if (value < 0)
                    value = 0;
            }
            if (value < 0)
            {
                value += delta;
                if (value > 0)
                    value = 0;
            }
            return value;
        }

        // Move towards 0 by at most delta
        public static Vector3 ToZero(Vector3 value, float delta)
        {
            // Vector3 is a struct passed by value, so changing its fields here leaves the caller's
            // vector alone.
            value.X = ToZero(value.X, delta);
            value.Y = ToZero(value.Y, delta);
            value.Z = ToZero(value.Z, delta);
            return value;
        }

        // Add 2d with limits
        public static Vector2 AddLimit(Vector2 value, Vector2 delta, Vector2 limit)
        {
            // Which side is clamped depends on each axis's delta sign: a positive delta caps the
            // sum from above, a negative one from below, and a zero delta leaves that axis
            // unchecked. X of 8 plus 3 with limit 10 gives 10.
            value += delta;
            if (delta.X > 0 && value.X > limit.X)
                value.X = limit.X;
            if (delta.X < 0 && value.X < limit.X)
                value.X = limit.X;

            if (delta.Y > 0 && value.Y > limit.Y)
                value.Y = limit.Y;
            if (delta.Y < 0 && value.Y < limit.Y)
                value.Y = limit.Y;
            return value;
        }

        // Interpolate towards a destination value
        public static float Interp(float a, float b, float t)
        {
            // The early returns clamp t to [0, 1], so there is no extrapolation. With a=2, b=10
            // and t=0.25 the result is 4.
            if (t <= 0)
                return a;
            if (t >= 1)
                return b;
            return a + (b - a) * t;
        }

        // Interpolate towards a destination value
        public static Vector3 Interp(Vector3 a, Vector3 b, float t)
        {
            if (t <= 0)
                return a;
            if (t >= 1)
                return b;
            return a + (b - a) * t;
        }

        // Interpolate towards a destination value
        public static Vector3 Interp(Vector3 a, Vector3 b, Vector3 t)
        {
            // Each axis is clamped on its own, and the Vector3 product is taken per component, so
            // each axis can move a different fraction of the way.
            t.X = Limit(t.X, 0, 1);
            t.Y = Limit(t.Y, 0, 1);
            t.Z = Limit(t.Z, 0, 1);
            return a + (b - a) * t;
        }
        // Interpolate towards a destination value
        public static float Blend(float a, float b, float step)
        {
            // Moves a toward b by at most step, which should be non-negative. With a=0, b=10 and
            // step=3 the result is 3; with a=9 it lands exactly on 10.
            float diff = b - a;
            if (diff > step)
                diff = step;

            if (diff < -step)
                diff = -step;

            return a + diff;
        }

        // Interpolate towards a destination value
        public static Vector3 Blend(Vector3 a, Vector3 b, float step)
        {
            // Axes are limited separately, so a diagonal move can have a length of up to step
            // times √3.
            Vector3 diff = b - a;
            if (diff.X > step)
                diff.X = step;

            if (diff.X < -step)
                diff.X = -step;

            if (diff.Y > step)
                diff.Y = step;

            if (diff.Y < -step)
                diff.Y = -step;

            if (diff.Z > step)
                diff.Z = step;

            if (diff.Z < -step)
                diff.Z = -step;

            return a + diff;
        }

        // Interpolate towards a destination value
        public static float InterpAngle(float a, float b, float t)
        {
            // At the t limits a or b comes back unreduced. Otherwise both are put in [0, 2π) and a
            // is shifted by 2π so the two lie within π of each other, and the blend goes the short
            // way. With a=350°, b=10° and t=0.5, a becomes -10° and the result is 0°.
            if (t <= 0)
                return a;
            if (t >= 1)
                return b;
            a = Mod2PI(a);
            b = Mod2PI(b);
            if (b - a < -PI)
                a -= MathHelper.TwoPi;
            else if (b - a > PI)
                a += MathHelper.TwoPi;
            return Mod2PI(a + (b - a) * t);
        }

        // Interpolate towards a destination value
        public static float BlendAngle(float a, float b, float step)
        {
            // Takes the shortest signed difference, the same way as MinAngle, caps it at ±step and
            // wraps the result into [0, 2π). With a=350°, b=10° and step=5°, the diff of 20° is
            // capped to 5°, giving 355°.
            a = Mod2PI(a);
            b = Mod2PI(b);

            float diff = b - a;
            if (diff < -PI)
                diff = b - (a - MathHelper.TwoPi);
            else if (diff > PI)
                diff = b - (a + MathHelper.TwoPi);

            if (diff > step)
                diff = step;
            else if (diff < -step)
                diff = -step;

            return Mod2PI(a + diff);
        }

        // Set the LookAt matrix - position the camera looking at lookAt, and transform by matrix 
        public static void SetLookAt(Vector3 pos, Vector3 lookAt, Vector3 up, out Matrix matrix)
        {
            // Builds a view matrix. dir points from lookAt back to pos, right = up × dir and upOut
            // = dir × right. The axes fill the columns, and the bottom row holds minus each axis
            // dotted with pos, so pos maps to the origin. pos must differ from lookAt, and up must
            // not be parallel to their difference, or the cross product is zero.
            Vector3 right, upOut;
            Vector3 dir = pos - lookAt;
            dir.Normalize();
            Vector3.Cross(ref up, ref dir, out right);
            Vector3.Cross(ref dir, ref right, out upOut);
            right.Normalize();
            upOut.Normalize();
            matrix = new Matrix(right.X, upOut.X, dir.X, 0,
                                right.Y, upOut.Y, dir.Y, 0,
                                right.Z, upOut.Z, dir.Z, 0,
                                -(right.X * pos.X) - (right.Y * pos.Y) - (right.Z * pos.Z),
                                -(upOut.X * pos.X) - (upOut.Y * pos.Y) - (upOut.Z * pos.Z),
                                -(dir.X * pos.X) - (dir.Y * pos.Y) - (dir.Z * pos.Z),
                                1);
        }

        // Set the matrix using yaw, pitch and roll
        public static void SetYawPitchRoll(Vector3 rotation, out Microsoft.Xna.Framework.Matrix matrix)
        {
            // The components are swapped: cos.X and sin.X hold rotation.Y, and cos.Y and sin.Y
            // hold rotation.X. With only rotation.X set, M11=M33=cos and M31=-M13=sin, a turn
            // about the Y axis. With only rotation.Y set, M22=M33=cos, M23=sin and M32=-sin, a
            // turn about the X axis. rotation.Z turns about Z, and all zeros give the identity.
            Vector3 cos = new Vector3((float)Math.Cos(rotation.Y),
                                      (float)Math.Cos(rotation.X),
                                      (float)Math.Cos(rotation.Z));
            Vector3 sin = new Vector3((float)Math.Sin(rotation.Y),
                                      (float)Math.Sin(rotation.X),
                                      (float)Math.Sin(rotation.Z));

            matrix = new Microsoft.Xna.Framework.Matrix();
            matrix.M11 = cos.Y * cos.Z + sin.X * sin.Z * sin.Y;
            matrix.M12 = cos.X * sin.Z;
            matrix.M13 = sin.X * sin.Z * cos.Y - sin.Y * cos.Z;
            matrix.M14 = 0;

            matrix.M21 = sin.X * cos.Z * sin.Y - cos.Y * sin.Z;
            matrix.M22 = cos.X * cos.Z;
            matrix.M23 = sin.X * cos.Z * cos.Y + sin.Y * sin.Z;
            matrix.M24 = 0;

            matrix.M31 = sin.Y * cos.X;
            matrix.M32 = -sin.X;
            matrix.M33 = cos.Y * cos.X;
            matrix.M34 = 0;

            matrix.M41 = matrix.M42 = matrix.M43 = 0;
            matrix.M44 = 1;
        }

        // Set a matrix using position, yaw, pitch, roll and scale values
        public static void SetPosYawPitchRollScale(Vector3 position, Vector3 rotation, Vector3 scale, out Matrix matrix)
        {
            // Same rotation as SetYawPitchRoll. Column 1 is multiplied by scale.X, column 2 by
            // scale.Y and column 3 by scale.Z, so scaling acts on the rotated result (rotation ×
            // scale). Position goes in M41-M43.
            Vector3 cos = new Vector3((float)Math.Cos(rotation.Y),
                                      (float)Math.Cos(rotation.X),
                                      (float)Math.Cos(rotation.Z));
            Vector3 sin = new Vector3((float)Math.Sin(rotation.Y),
                                      (float)Math.Sin(rotation.X),
                                      (float)Math.Sin(rotation.Z));

            matrix = new Matrix();
            matrix.M11 = (cos.Y * cos.Z + sin.X * sin.Z * sin.Y) * scale.X;
            matrix.M12 = cos.X * sin.Z * scale.Y;
            matrix.M13 = (sin.X * sin.Z * cos.Y - sin.Y * cos.Z) * scale.Z;
            matrix.M14 = 0;

            matrix.M21 = (sin.X * cos.Z * sin.Y - cos.Y * sin.Z) * scale.X;
            matrix.M22 = cos.X * cos.Z * scale.Y;
            matrix.M23 = (sin.X * cos.Z * cos.Y + sin.Y * sin.Z) * scale.Z;
            matrix.M24 = 0;

            matrix.M31 = sin.Y * cos.X * scale.X;
            matrix.M32 = -sin.X * scale.Y;
            matrix.M33 = cos.Y * cos.X * scale.Z;
            matrix.M34 = 0;

            matrix.M41 = position.X;
            matrix.M42 = position.Y;
            matrix.M43 = position.Z;
            matrix.M44 = 1;
        }

        // Set a matrix using position, yaw, pitch, roll and scale values and rotation around a pivot
        public static void SetPosYawPitchRollScalePivot(Vector3 pos, Vector3 rotation, Vector3 scale, Vector3 pivot, out Matrix matrix)
        {
            // Here scale multiplies the rows (M11 by X, M21 by Y, M31 by Z, and so on), so it
            // applies before rotation, unlike SetPosYawPitchRollScale. The translation row is
            // pivot × (scale·rotation) + pos, so a vertex v ends at (v + pivot)·SR + pos. With no
            // rotation, unit scale, pos 0 and pivot (1,0,0), the local origin lands at (1,0,0).
            Vector3 cos = new Vector3((float)Math.Cos(rotation.Y),
                                      (float)Math.Cos(rotation.X),
                                      (float)Math.Cos(rotation.Z));
            Vector3 sin = new Vector3((float)Math.Sin(rotation.Y),
                                      (float)Math.Sin(rotation.X),
                                      (float)Math.Sin(rotation.Z));

            matrix = new Microsoft.Xna.Framework.Matrix();
            float m11 = matrix.M11 = (cos.Y * cos.Z + sin.X * sin.Z * sin.Y) * scale.X;
            float m21 = matrix.M21 = (sin.X * cos.Z * sin.Y - cos.Y * sin.Z) * scale.Y;
            float m31 = matrix.M31 = sin.Y * cos.X * scale.Z;
            matrix.M41 = pivot.X * m11 + pivot.Y * m21 + pivot.Z * m31 + pos.X;

            float m12 = matrix.M12 = cos.X * sin.Z * scale.X;
            float m22 = matrix.M22 = cos.X * cos.Z * scale.Y;
            float m32 = matrix.M32 = -sin.X * scale.Z;
            matrix.M42 = pivot.X * m12 + pivot.Y * m22 + pivot.Z * m32 + pos.Y;

            float m13 = matrix.M13 = (sin.X * sin.Z * cos.Y - sin.Y * cos.Z) * scale.X;
            float m23 = matrix.M23 = (sin.X * cos.Z * cos.Y + sin.Y * sin.Z) * scale.Y;
            float m33 = matrix.M33 = cos.Y * cos.X * scale.Z;
            matrix.M43 = pivot.X * m13 + pivot.Y * m23 + pivot.Z * m33 + pos.Z;

            matrix.M14 = matrix.M24 = matrix.M34 = 0;
            matrix.M44 = 1;
        }

        public static void BoundingPoints(BoundingBox box, Vector3[] points)
        {
            // points needs at least 8 entries. Entries 0-3 go round the Min.Z face and 4-7 go
            // round the Max.Z face in the same order, so points i and i+4 share an X,Y edge.
            points[0].X = box.Min.X;
            points[0].Y = box.Min.Y;
            points[0].Z = box.Min.Z;
            points[1].X = box.Min.X;
            points[1].Y = box.Max.Y;
            points[1].Z = box.Min.Z;
            points[2].X = box.Max.X;
            points[2].Y = box.Max.Y;
            points[2].Z = box.Min.Z;
            points[3].X = box.Max.X;
            points[3].Y = box.Min.Y;
            points[3].Z = box.Min.Z;
            points[4].X = box.Min.X;
            points[4].Y = box.Min.Y;
            points[4].Z = box.Max.Z;
            points[5].X = box.Min.X;
            points[5].Y = box.Max.Y;
            points[5].Z = box.Max.Z;
            points[6].X = box.Max.X;
            points[6].Y = box.Max.Y;
            points[6].Z = box.Max.Z;
            points[7].X = box.Max.X;
            points[7].Y = box.Min.Y;
            points[7].Z = box.Max.Z;
        }

        public static bool PointInCircle(Vector2 point, Vector2 centre, float radius)
        {
            // Compares squared lengths to avoid a square root. The test is strict, so a point
            // exactly on the radius counts as outside.
            float dist = (point - centre).LengthSquared();
            return (dist < radius * radius);
        }

        public static bool PointInCircle(Vector3 point, Vector3 centre, float radius)
        {
            float dist = (point - centre).LengthSquared();
            return (dist < radius * radius);
        }

        public static bool PointInCircle(Vector3 point, Vector2 centre, float radius, float low, float high)
        {
            // The height band is [low, high): Y equal to high is rejected. The horizontal test
            // uses X and Z against centre.X and centre.Y.
            if (point.Y < low || point.Y >= high)
                return false;
            return PointInCircle(new Vector2(point.X, point.Z), centre, radius);
        }

        public static bool PointInZone(float x, float y, Vector2[] zonepoints)
        {
            // Even-odd crossing test. j trails i, so every edge is visited, including the closing
            // one from the last point back to the first. An empty array never enters the loop and
            // returns false.
            bool oddNodes = false;
            int j = zonepoints.Length - 1;

            for (int i = 0; i < zonepoints.Length; i++)
            {
                bool jsval = zonepoints[j].Y >= y;
                bool isval = zonepoints[i].Y >= y;

                // An edge only counts when its ends lie on opposite sides of the horizontal line
                // through y. The cross-product comparison, matched against isval, then tells
                // whether the edge crosses on the side of the point along X that is being counted,
                // and each counted crossing toggles inside and outside.
                if (jsval != isval && ((zonepoints[i].Y - y) * (zonepoints[j].X - zonepoints[i].X) >= (zonepoints[i].X - x) * (zonepoints[j].Y - zonepoints[i].Y)) == isval)
                    oddNodes = !oddNodes;

                j = i;
            }

            return oddNodes;
        }

        public static bool PointInZone(Vector3 point, Vector2[] zonepoints, float low, float high)
        {
            if (point.Y < low || point.Y >= high)
                return false;
            // The zone's Vector2.Y values are matched against the point's Z.
            return PointInZone(point.X, point.Z, zonepoints);
        }

        public static bool LineToLine(Vector2 line1Start, Vector2 line1End, Vector2 line2Start, Vector2 line2End, out Vector2 point)
        {
            // The denominator is the 2D cross product of the two direction vectors. Near zero
            // means the lines are parallel or collinear, and that returns false even for
            // overlapping collinear segments.
            float denominator = (line1End.X - line1Start.X) * (line2End.Y - line2Start.Y) - (line1End.Y - line1Start.Y) * (line2End.X - line2Start.X);
            if (Math.Abs(denominator) < Epsilon)
            {
                point = Vector2.Zero;
                return false;
            }

            // ua and ub are the fractions along each segment where the lines meet. Both must lie
            // in [0, 1], ends included. For (0,0)-(2,0) against (1,-1)-(1,1), the denominator is
            // 4, ua = ub = 0.5, and the point is (1,0).
            float ua = ((line1Start.Y - line2Start.Y) * (line2End.X - line2Start.X) - (line1Start.X - line2Start.X) * (line2End.Y - line2Start.Y)) / denominator;
            float ub = ((line1Start.Y - line2Start.Y) * (line1End.X - line1Start.X) - (line1Start.X - line2Start.X) * (line1End.Y - line1Start.Y)) / denominator;
            if (ua < 0 || ua > 1 || ub < 0 || ub > 1)
            {
                point = Vector2.Zero;
                return false;
            }

            point = new Vector2(line1Start.X + ua * (line1End.X - line1Start.X), line1Start.Y + ua * (line1End.Y - line1Start.Y));
            return true;
        }

        // Find the distance between a point and a line 
        public static bool PointDistToLine(Vector2 point, Vector2 lineStart, Vector2 lineEnd, out float dist)
        {
            Vector2 v = lineEnd - lineStart;
            float len2 = v.LengthSquared();
            float r;
            // r is the projection of the point onto the segment as a fraction of its length. A
            // zero-length segment gives r=0, so the distance is to lineStart. For (0,0)-(10,0) and
            // point (3,4), r=0.3, the foot is (3,0) and dist is 4.
            if (len2 > Epsilon)
                r = ((point.X - lineStart.X) * (lineEnd.X-lineStart.X) + (point.Y - lineStart.Y) * (lineEnd.Y-lineStart.Y)) / len2;
            else
                r = 0;
            
            // When the foot falls past either end (point (12,1) gives r=1.2), the method returns
            // false with LargeValue instead of the distance to the nearer endpoint.
            if (r < 0 || r > 1)
            {
                dist = Helper.LargeValue;
                return false;
            }

            Vector2 pointOnLine = lineStart + r * v;
            dist = (point - pointOnLine).Length();
            return true;
        }

        // Find the distance between a point and a line 
        public static bool PointDistToLine(Vector2 point, Vector2 lineStart, Vector2 lineEnd, out float dist, out Vector2 pointOnLine)
        {
            Vector2 v = lineEnd - lineStart;
            float len2 = v.LengthSquared();
            float r;
            // Same projection as the overload above. On failure it also returns pointOnLine as
            // Vector2.Zero.
            if (len2 > Epsilon)
                r = ((point.X - lineStart.X) * (lineEnd.X-lineStart.X) + (point.Y - lineStart.Y) * (lineEnd.Y-lineStart.Y)) / len2;
            else
                r = 0;
            
            if (r < 0 || r > 1)
            {
                dist = Helper.LargeValue;
                pointOnLine = Vector2.Zero;
                return false;
            }

            pointOnLine = lineStart + r * v;
            dist = (point - pointOnLine).Length();
            return true;
        }

        // Ray distance to sphere
        public static float RayDistToSphere(Vector3 origin, Vector3 dirNormal,Vector3 centre, float radius)
        {
            // Solves |origin + t·dir - centre|² = radius² using b = dot(origin-centre, dir) and c
            // = |origin-centre|² - r², so that t = -b ± √(b² - c). dirNormal must be unit length
            // because dot(dir, dir) is taken as 1.
            Vector3 diffSphereRayOrigin = origin - centre;
            float c = diffSphereRayOrigin.LengthSquared() - radius*radius;
            float t = Vector3.Dot(diffSphereRayOrigin,dirNormal);
            float t2 = t * t - c;
            // A negative discriminant means a miss and returns -1. Otherwise the nearer root is
            // returned: origin (0,0,-10) heading +Z at a sphere of radius 2 at the origin gives t
            // = -(-10) - 2 = 8. The root is negative when the origin is inside or past the sphere.
            if (t2 >= 0)
            {
                float t1 = Helper.Sqrt(t2);
                return -t-t1;// Distance first hit - ignore the rest!
            }
            return -1;
        }

        // Ray distance to axis aligned box
        public static bool RayDistToAABox(Vector3 origin, Vector3 dirNormal,Vector3 boundMin,Vector3 boundMax, out float dist)
        {
            // Separate ray direction into per axis values
            float txmin = -100000, txmax = Helper.LargeValue, tymin = -100000, tymax = Helper.LargeValue, tzmin = -100000, tzmax = Helper.LargeValue;
            // Slab method. The minimums start at -100000 and the maximums at LargeValue, so an
            // axis the ray runs parallel to does not constrain the entry or exit.
            dist = 0;

            float t1, t2;

            // X Axis
            if (Math.Abs(dirNormal.X) < Helper.Epsilon)
            {
                // A ray parallel to this slab can only hit when the origin already lies between
                // its planes.
                if (origin.X < boundMin.X || origin.X > boundMax.X)
                    return false;
            }
            else
            {
                // These are the distances to the two planes on this axis, ordered into entry and
                // exit. An exit behind the origin means the whole box is behind the ray.
                t1 = (boundMin.X - origin.X) / dirNormal.X;
                t2 = (boundMax.X - origin.X) / dirNormal.X;

                txmin = t1 < t2 ? t1 : t2;
                txmax = t1 < t2 ? t2 : t1;
                if (txmax < 0)
                    return false;
            }

            // Y Axis
            if (Math.Abs(dirNormal.Y) < Helper.Epsilon)
            {
                if (origin.Y < boundMin.Y || origin.Y > boundMax.Y)
                    return false;
            }
            else
            {
                t1 = (boundMin.Y - origin.Y) / dirNormal.Y;
                t2 = (boundMax.Y - origin.Y) / dirNormal.Y;

                tymin = t1 < t2 ? t1 : t2;
                tymax = t1 < t2 ? t2 : t1;
                if (tymax < 0)
                    return false;
            }

            // Z Axis
            if (Math.Abs(dirNormal.Z) < Helper.Epsilon)
            {
                if (origin.Z < boundMin.Z || origin.Z > boundMax.Z)
                    return false;
            }
            else
            {
                t1 = (boundMin.Z - origin.Z) / dirNormal.Z;
                t2 = (boundMax.Z - origin.Z) / dirNormal.Z;

                tzmin = t1 < t2 ? t1 : t2;
                tzmax = t1 < t2 ? t2 : t1;
                if (tzmax < 0)
                    return false;
            }

            // Calc dist to first intersection
            if (txmin > tymin)
                t1 = txmin > tzmin ? txmin : tzmin;
            else
                t1 = tymin > tzmin ? tymin : tzmin;
                
            // Calc dist to last intersection
            if (txmax < tymax)
                t2 = txmax < tzmax ? txmax : tzmax;
            else
                t2 = tymax < tzmax ? tymax : tzmax;

            // Entry is the largest of the three axis entries and exit the smallest of the exits.
            // If entry comes after exit, the slabs never overlap. Origin (0,0,-10) heading +Z into
            // a box spanning ±1 gives entry 9, exit 11 and dist 9. dist is negative when the
            // origin is inside the box.
            if (t1 > t2)
                return false;

            dist = t1;// Distance first hit - ignore the rest!
            return true;
        }

        // Return head tracking matrix, given a forward direction and up vector
        public static bool CalcHeadTrackMatrix(Vector3 dir, Vector3 up, out Matrix matrix)
        {
            // Both inputs are normalised first, so the dot test below compares unit vectors.
            dir.Normalize();
            up.Normalize();

            // Can't if direction and up are the same
            if (Math.Abs(Vector3.Dot(dir, up)) > 0.99999f)
            {
                // When the two vectors are nearly parallel, the cross product has no usable
                // direction, so the method returns the identity matrix and false.
                matrix = Matrix.Identity;
                return false;
            }

            // Calc right vector
            Vector3 right = Vector3.Cross(dir, up);
            // right = dir × up. Up is then rebuilt as right × dir so the three axes are orthogonal
            // even if up was tilted toward dir.
            right.Normalize();

            // Re-calc up vector
            up = Vector3.Cross(right, dir);
            up.Normalize();

            // Use 3 axis vectors to make a head track matrix
            matrix = new Microsoft.Xna.Framework.Matrix(
                dir.X, dir.Y, dir.Z, 0,
                up.X, up.Y, up.Z, 0,
                right.X, right.Y, right.Z, 0,
                0, 0, 0, 1);

            return true;
        }

        // Limit a direction vector to within a cone angle
        public static Vector3 LimitToCone(Vector3 vec, Vector3 cone, float normalisedLimit)
        {
            // Works on the chord between unit vectors, not the angle: normalisedLimit caps |vec -
            // cone|. A chord of 1 is about 60°. For cone (0,0,1) and vec (1,0,0), the offset
            // length 1.414 exceeds 1, so the result is (0.707,0,0.293). A clamped result is not
            // unit length, while one within the limit comes back normalised.
            vec.Normalize();
            cone.Normalize();
            Vector3 offset = vec - cone;
            if (offset.Length() > normalisedLimit)
            {
                offset.Normalize();
                vec = cone + offset * normalisedLimit;
            }
            return vec;
        }
    }
}
