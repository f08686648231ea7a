/*
 * Builds a verlet object whose collision is made of fifteen hard-coded shapes, each given as nine
 * vertices, six face triples and twelve edge pairs. The constructor first sets up verlet points
 * and constraints from the base-class defaults. It then wraps each shape's three arrays in a
 * CollisionDynamic stored at the matching index. Finally it fills VerletMap so that each shape
 * index lists a few verlet indices between 0 and 7. StartHeight returns a fixed value that matches
 * the lowest vertex in the shape tables.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SelteRa
{
    /// <summary>
    /// Helicopter verlet object with its collision shapes
    /// </summary>
    public class VerletObjectHeli1 : VerletObject
    {
        /// <summary>
        /// Sizes both CollisionDynamics and VerletMap, and the shape tables are numbered 0 to 14 to
        /// match. Adding a shape means raising this count and adding a CollisionDynamic line and,
        /// where wanted, a VerletMap entry.
        /// </summary>
        const int CollisionObjectCount = 15;

        /// <summary>
        /// Each vertex table holds nine points, and element 0 sits at the midpoint of the other
        /// eight on every axis. Here x is (0.075 + 0.1125) / 2 = 0.09375, y is (-0.05 + -0.068) / 2
        /// = -0.059 and z is (-0.0575 + -0.045) / 2 = -0.05125. Elements 1 to 8 are the corners of
        /// an axis-aligned box.
        /// </summary>
        Vector3[] objectVertices0_ = new Vector3[] {
            new Vector3(0.09375f, -0.059f, -0.05125f),
            new Vector3(0.1125f, -0.05f, -0.0575f),
            new Vector3(0.1125f, -0.05f, -0.045f),
            new Vector3(0.1125f, -0.068f, -0.045f),
            new Vector3(0.1125f, -0.068f, -0.0575f),
            new Vector3(0.075f, -0.05f, -0.0575f),
            new Vector3(0.075f, -0.068f, -0.0575f),
            new Vector3(0.075f, -0.05f, -0.045f),
            new Vector3(0.075f, -0.068f, -0.045f)
        };
        /// <summary>
        /// Face triples and edge pairs only use indices 1 to 8, so the centre point at element 0 is
        /// never part of a face or edge. Each triple picks three corners on one side of the box;
        /// for example, 1, 2 and 3 all have x = 0.1125.
        /// </summary>
        ushort[] objectFaces0_ = new ushort[]
        {
            1, 2, 3,
            5, 1, 4,
            7, 2, 1,
            8, 3, 2,
            6, 4, 3,
            8, 7, 5,
        };
        /// <summary>
        /// Twelve pairs, one per box edge, and each pair joins two corners that differ in just one
        /// coordinate. For example, corners 1 and 2 differ only in z, and corners 5 and 1 differ
        /// only in x.
        /// </summary>
        ushort[] objectEdges0_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            5, 1,
            4, 6,
            6, 5,
            7, 2,
            5, 7,
            8, 3,
            7, 8,
            8, 6,
        };
        /// <summary>
        /// Same box as shape 0 mirrored across z = 0, with every z negated. The corners are listed
        /// in a different order, which is why its face and edge lists differ from shape 0's.
        /// </summary>
        Vector3[] objectVertices1_ = new Vector3[] {
            new Vector3(0.09375f, -0.059f, 0.05125f),
            new Vector3(0.1125f, -0.068f, 0.045f),
            new Vector3(0.1125f, -0.05f, 0.045f),
            new Vector3(0.1125f, -0.05f, 0.0575f),
            new Vector3(0.1125f, -0.068f, 0.0575f),
            new Vector3(0.075f, -0.05f, 0.0575f),
            new Vector3(0.075f, -0.068f, 0.0575f),
            new Vector3(0.075f, -0.05f, 0.045f),
            new Vector3(0.075f, -0.068f, 0.045f)
        };
        /// <summary>
        /// These face and edge lists are identical to those of shapes 2, 4 and 14. Shapes 0, 3, 5
        /// and 9 to 13 share the other pattern. Because the lists index corners by position, the
        /// order of corners in a vertex table decides which pattern fits it.
        /// </summary>
        ushort[] objectFaces1_ = new ushort[]
        {
            1, 2, 3,
            4, 3, 5,
            3, 2, 7,
            2, 1, 8,
            1, 4, 6,
            5, 7, 8,
        };
        ushort[] objectEdges1_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            3, 5,
            5, 6,
            6, 4,
            2, 7,
            7, 5,
            1, 8,
            8, 7,
            6, 8,
        };
        /// <summary>
        /// Box spanning x from -0.03 to 0.075, so its centre is at x = 0.0225. Its y and z ranges
        /// equal shape 0's, and the two boxes share the face at x = 0.075.
        /// </summary>
        Vector3[] objectVertices2_ = new Vector3[] {
            new Vector3(0.0225f, -0.059f, -0.05125f),
            new Vector3(-0.03f, -0.068f, -0.045f),
            new Vector3(-0.03f, -0.05f, -0.045f),
            new Vector3(-0.03f, -0.05f, -0.0575f),
            new Vector3(-0.03f, -0.068f, -0.0575f),
            new Vector3(0.075f, -0.05f, -0.0575f),
            new Vector3(0.075f, -0.068f, -0.0575f),
            new Vector3(0.075f, -0.05f, -0.045f),
            new Vector3(0.075f, -0.068f, -0.045f)
        };
        ushort[] objectFaces2_ = new ushort[]
        {
            1, 2, 3,
            4, 3, 5,
            3, 2, 7,
            2, 1, 8,
            1, 4, 6,
            5, 7, 8,
        };
        ushort[] objectEdges2_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            3, 5,
            5, 6,
            6, 4,
            2, 7,
            7, 5,
            1, 8,
            8, 7,
            6, 8,
        };
        /// <summary>
        /// Mirror of shape 2 across z = 0, and it shares its x = 0.075 face with shape 1.
        /// </summary>
        Vector3[] objectVertices3_ = new Vector3[] {
            new Vector3(0.0225f, -0.059f, 0.05125f),
            new Vector3(-0.03f, -0.05f, 0.0575f),
            new Vector3(-0.03f, -0.05f, 0.045f),
            new Vector3(-0.03f, -0.068f, 0.045f),
            new Vector3(-0.03f, -0.068f, 0.0575f),
            new Vector3(0.075f, -0.05f, 0.0575f),
            new Vector3(0.075f, -0.068f, 0.0575f),
            new Vector3(0.075f, -0.05f, 0.045f),
            new Vector3(0.075f, -0.068f, 0.045f)
        };
        ushort[] objectFaces3_ = new ushort[]
        {
            1, 2, 3,
            5, 1, 4,
            7, 2, 1,
            8, 3, 2,
            6, 4, 3,
            8, 7, 5,
        };
        ushort[] objectEdges3_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            5, 1,
            4, 6,
            6, 5,
            7, 2,
            5, 7,
            8, 3,
            7, 8,
            8, 6,
        };
        /// <summary>
        /// Not a box. The four upper corners sit at y = -0.025 with x from -0.0275 to 0.04 and z
        /// from -0.025 to -0.01. The four lower corners sit at y = -0.05 with x from -0.0175 to
        /// 0.05 and z from -0.055 to -0.04, so the sides slant. The centre is still the per-axis
        /// midpoint, for example z = (-0.055 + -0.01) / 2 = -0.0325.
        /// </summary>
        Vector3[] objectVertices4_ = new Vector3[] {
            new Vector3(0.01125f, -0.0375f, -0.0325f),
            new Vector3(-0.0175f, -0.05f, -0.04f),
            new Vector3(-0.0275f, -0.025f, -0.01f),
            new Vector3(-0.0275f, -0.025f, -0.025f),
            new Vector3(-0.0175f, -0.05f, -0.055f),
            new Vector3(0.04f, -0.025f, -0.025f),
            new Vector3(0.05f, -0.05f, -0.055f),
            new Vector3(0.04f, -0.025f, -0.01f),
            new Vector3(0.05f, -0.05f, -0.04f)
        };
        ushort[] objectFaces4_ = new ushort[]
        {
            1, 2, 3,
            4, 3, 5,
            3, 2, 7,
            2, 1, 8,
            1, 4, 6,
            5, 7, 8,
        };
        ushort[] objectEdges4_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            3, 5,
            5, 6,
            6, 4,
            2, 7,
            7, 5,
            1, 8,
            8, 7,
            6, 8,
        };
        /// <summary>
        /// Mirror of shape 4 across z = 0, so every z is negated.
        /// </summary>
        Vector3[] objectVertices5_ = new Vector3[] {
            new Vector3(0.01125f, -0.0375f, 0.0325f),
            new Vector3(-0.0275f, -0.025f, 0.025f),
            new Vector3(-0.0275f, -0.025f, 0.01f),
            new Vector3(-0.0175f, -0.05f, 0.04f),
            new Vector3(-0.0175f, -0.05f, 0.055f),
            new Vector3(0.04f, -0.025f, 0.025f),
            new Vector3(0.05f, -0.05f, 0.055f),
            new Vector3(0.04f, -0.025f, 0.01f),
            new Vector3(0.05f, -0.05f, 0.04f)
        };
        ushort[] objectFaces5_ = new ushort[]
        {
            1, 2, 3,
            5, 1, 4,
            7, 2, 1,
            8, 3, 2,
            6, 4, 3,
            8, 7, 5,
        };
        ushort[] objectEdges5_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            5, 1,
            4, 6,
            6, 5,
            7, 2,
            5, 7,
            8, 3,
            7, 8,
            8, 6,
        };
        /// <summary>
        /// Wedge whose x = 0.04 end spans y from -0.0375 to 0.0475 and z = ±0.035, while the x =
        /// 0.09 end narrows to y from -0.03 to 0.02 and z = ±0.027. Its face and edge lists appear
        /// in no other shape. Its centre is (0.065, (-0.0375 + 0.0475) / 2 = 0.005, 0).
        /// </summary>
        Vector3[] objectVertices6_ = new Vector3[] {
            new Vector3(0.065f, 0.005f, 0f),
            new Vector3(0.04f, -0.0375f, 0.035f),
            new Vector3(0.04f, 0.0475f, 0.035f),
            new Vector3(0.04f, 0.0475f, -0.035f),
            new Vector3(0.04f, -0.0375f, -0.035f),
            new Vector3(0.09f, 0.02f, -0.027f),
            new Vector3(0.09f, -0.03f, -0.027f),
            new Vector3(0.09f, 0.02f, 0.027f),
            new Vector3(0.09f, -0.03f, 0.027f)
        };
        ushort[] objectFaces6_ = new ushort[]
        {
            1, 2, 3,
            4, 3, 5,
            7, 5, 3,
            4, 6, 8,
            8, 6, 5,
            7, 2, 1,
        };
        ushort[] objectEdges6_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            3, 5,
            5, 6,
            6, 4,
            7, 5,
            2, 7,
            6, 8,
            8, 1,
            7, 8,
        };
        /// <summary>
        /// Box from x = -0.035 to 0.04 whose four x = 0.04 corners coincide with the wide end of
        /// shape 6. The x = -0.035 end is a little shorter in y, from -0.0325 to 0.0425. The centre
        /// y of 0.005 comes from the taller end, (-0.0375 + 0.0475) / 2.
        /// </summary>
        Vector3[] objectVertices7_ = new Vector3[] {
            new Vector3(0.0025f, 0.005f, 0f),
            new Vector3(-0.035f, -0.0325f, 0.035f),
            new Vector3(-0.035f, 0.0425f, 0.035f),
            new Vector3(-0.035f, 0.0425f, -0.035f),
            new Vector3(-0.035f, -0.0325f, -0.035f),
            new Vector3(0.04f, 0.0475f, -0.035f),
            new Vector3(0.04f, -0.0375f, -0.035f),
            new Vector3(0.04f, 0.0475f, 0.035f),
            new Vector3(0.04f, -0.0375f, 0.035f)
        };
        ushort[] objectFaces7_ = new ushort[]
        {
            1, 2, 3,
            4, 3, 5,
            5, 7, 8,
            7, 2, 1,
            5, 3, 2,
            8, 1, 4,
        };
        ushort[] objectEdges7_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            3, 5,
            5, 6,
            6, 4,
            5, 7,
            7, 8,
            8, 6,
            7, 2,
            1, 8,
        };
        /// <summary>
        /// Repeats the four x = -0.035 corners of shape 7 and tapers from them to a small end at x
        /// = -0.095. That end is 0.02 tall (y from -0.005 to 0.015) and 0.025 deep (z = ±0.0125).
        /// </summary>
        Vector3[] objectVertices8_ = new Vector3[] {
            new Vector3(-0.065f, 0.005f, 0f),
            new Vector3(-0.095f, -0.005f, -0.0125f),
            new Vector3(-0.095f, 0.015f, -0.0125f),
            new Vector3(-0.035f, 0.0425f, -0.035f),
            new Vector3(-0.035f, -0.0325f, -0.035f),
            new Vector3(-0.035f, 0.0425f, 0.035f),
            new Vector3(-0.035f, -0.0325f, 0.035f),
            new Vector3(-0.095f, 0.015f, 0.0125f),
            new Vector3(-0.095f, -0.005f, 0.0125f)
        };
        ushort[] objectFaces8_ = new ushort[]
        {
            1, 2, 3,
            3, 5, 6,
            7, 2, 1,
            5, 7, 8,
            2, 7, 5,
            6, 8, 1,
        };
        ushort[] objectEdges8_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            3, 5,
            5, 6,
            6, 4,
            7, 2,
            1, 8,
            8, 7,
            5, 7,
            8, 6,
        };
        /// <summary>
        /// Spans y from 0.0325 to 0.07, with a top narrower in x (-0.02 to 0.0175) than the bottom
        /// (-0.025 to 0.0255). The centre x is (-0.025 + 0.0255) / 2 = 0.00025.
        /// </summary>
        Vector3[] objectVertices9_ = new Vector3[] {
            new Vector3(0.00025f, 0.05125f, 0f),
            new Vector3(-0.02f, 0.07f, 0.0125f),
            new Vector3(-0.02f, 0.07f, -0.0125f),
            new Vector3(-0.025f, 0.0325f, -0.0125f),
            new Vector3(-0.025f, 0.0325f, 0.0125f),
            new Vector3(0.0175f, 0.07f, 0.0125f),
            new Vector3(0.0255f, 0.0325f, 0.0125f),
            new Vector3(0.0175f, 0.07f, -0.0125f),
            new Vector3(0.0255f, 0.0325f, -0.0125f)
        };
        ushort[] objectFaces9_ = new ushort[]
        {
            1, 2, 3,
            5, 1, 4,
            7, 2, 1,
            8, 3, 2,
            6, 4, 3,
            8, 7, 5,
        };
        ushort[] objectEdges9_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            5, 1,
            4, 6,
            6, 5,
            7, 2,
            5, 7,
            8, 3,
            7, 8,
            8, 6,
        };
        /// <summary>
        /// Long tapering shape from x = -0.02 to -0.2225, with its centre at x = (-0.2225 + -0.02)
        /// / 2 = -0.12125. The wide end is 0.05 tall and 0.03 deep, and the narrow end is 0.015 by
        /// 0.015.
        /// </summary>
        Vector3[] objectVertices10_ = new Vector3[] {
            new Vector3(-0.12125f, 0.025f, 0f),
            new Vector3(-0.2225f, 0.0475f, 0.0075f),
            new Vector3(-0.2225f, 0.0475f, -0.0075f),
            new Vector3(-0.2225f, 0.0325f, -0.0075f),
            new Vector3(-0.2225f, 0.0325f, 0.0075f),
            new Vector3(-0.02f, 0.05f, 0.015f),
            new Vector3(-0.02f, 0f, 0.015f),
            new Vector3(-0.02f, 0.05f, -0.015f),
            new Vector3(-0.02f, 0f, -0.015f)
        };
        ushort[] objectFaces10_ = new ushort[]
        {
            1, 2, 3,
            5, 1, 4,
            7, 2, 1,
            8, 3, 2,
            6, 4, 3,
            8, 7, 5,
        };
        ushort[] objectEdges10_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            5, 1,
            4, 6,
            6, 5,
            7, 2,
            5, 7,
            8, 3,
            7, 8,
            8, 6,
        };
        /// <summary>
        /// Shapes 11 and 12 both span z = 0 to 0.0125 and meet at y = 0.04, with 11 above and 12
        /// below. Neither has a mirrored partner, so both sit on the positive z side only.
        /// </summary>
        Vector3[] objectVertices11_ = new Vector3[] {
            new Vector3(-0.21875f, 0.06625f, 0.00625f),
            new Vector3(-0.24f, 0.0925f, 0.0125f),
            new Vector3(-0.24f, 0.0925f, 0f),
            new Vector3(-0.225f, 0.04f, 0f),
            new Vector3(-0.225f, 0.04f, 0.0125f),
            new Vector3(-0.2175f, 0.0925f, 0.0125f),
            new Vector3(-0.1975f, 0.04f, 0.0125f),
            new Vector3(-0.2175f, 0.0925f, 0f),
            new Vector3(-0.1975f, 0.04f, 0f)
        };
        ushort[] objectFaces11_ = new ushort[]
        {
            1, 2, 3,
            5, 1, 4,
            7, 2, 1,
            8, 3, 2,
            6, 4, 3,
            8, 7, 5,
        };
        ushort[] objectEdges11_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            5, 1,
            4, 6,
            6, 5,
            7, 2,
            5, 7,
            8, 3,
            7, 8,
            8, 6,
        };
        /// <summary>
        /// Runs from y = 0 up to the y = 0.04 corners it shares with shape 11. Its bottom spans x
        /// from -0.2275 to -0.21, and its top spans x from -0.225 to -0.1975.
        /// </summary>
        Vector3[] objectVertices12_ = new Vector3[] {
            new Vector3(-0.2125f, 0.02f, 0.00625f),
            new Vector3(-0.225f, 0.04f, 0.0125f),
            new Vector3(-0.225f, 0.04f, 0f),
            new Vector3(-0.2275f, 0f, 0f),
            new Vector3(-0.2275f, 0f, 0.0125f),
            new Vector3(-0.1975f, 0.04f, 0.0125f),
            new Vector3(-0.21f, 0f, 0.0125f),
            new Vector3(-0.1975f, 0.04f, 0f),
            new Vector3(-0.21f, 0f, 0f)
        };
        ushort[] objectFaces12_ = new ushort[]
        {
            1, 2, 3,
            5, 1, 4,
            7, 2, 1,
            8, 3, 2,
            6, 4, 3,
            8, 7, 5,
        };
        ushort[] objectEdges12_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            5, 1,
            4, 6,
            6, 5,
            7, 2,
            5, 7,
            8, 3,
            7, 8,
            8, 6,
        };
        /// <summary>
        /// Thin slab 0.01 thick in y, from 0.0875 to 0.0975, covering z = -0.0425 to 0.005. Shape
        /// 14 continues it from z = 0.005 to 0.0575, so the pair is not centred on z = 0.
        /// </summary>
        Vector3[] objectVertices13_ = new Vector3[] {
            new Vector3(-0.23f, 0.0925f, -0.01875f),
            new Vector3(-0.245f, 0.0975f, 0.005f),
            new Vector3(-0.245f, 0.0975f, -0.0425f),
            new Vector3(-0.245f, 0.0875f, -0.0425f),
            new Vector3(-0.245f, 0.0875f, 0.005f),
            new Vector3(-0.215f, 0.0975f, 0.005f),
            new Vector3(-0.215f, 0.0875f, 0.005f),
            new Vector3(-0.2225f, 0.0975f, -0.0425f),
            new Vector3(-0.2225f, 0.0875f, -0.0425f)
        };
        ushort[] objectFaces13_ = new ushort[]
        {
            1, 2, 3,
            5, 1, 4,
            7, 2, 1,
            8, 3, 2,
            6, 4, 3,
            8, 7, 5,
        };
        ushort[] objectEdges13_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            5, 1,
            4, 6,
            6, 5,
            7, 2,
            5, 7,
            8, 3,
            7, 8,
            8, 6,
        };
        Vector3[] objectVertices14_ = new Vector3[] {
            new Vector3(-0.23f, 0.0925f, 0.03125f),
            new Vector3(-0.245f, 0.0875f, 0.0575f),
            new Vector3(-0.245f, 0.0975f, 0.0575f),
            new Vector3(-0.245f, 0.0975f, 0.005f),
            new Vector3(-0.245f, 0.0875f, 0.005f),
            new Vector3(-0.215f, 0.0975f, 0.005f),
            new Vector3(-0.215f, 0.0875f, 0.005f),
            new Vector3(-0.2225f, 0.0975f, 0.0575f),
            new Vector3(-0.2225f, 0.0875f, 0.0575f)
        };
        ushort[] objectFaces14_ = new ushort[]
        {
            1, 2, 3,
            4, 3, 5,
            3, 2, 7,
            2, 1, 8,
            1, 4, 6,
            5, 7, 8,
        };
        ushort[] objectEdges14_ = new ushort[]
        {
            1, 2,
            2, 3,
            3, 4,
            4, 1,
            3, 5,
            5, 6,
            6, 4,
            2, 7,
            7, 5,
            1, 8,
            8, 7,
            6, 8,
        };

        /// <summary>
        /// The verlet points and constraints come from base-class defaults and take nothing from
        /// the shape tables, so editing vertices here does not move the verlet points.
        /// </summary>
        public VerletObjectHeli1()
        {
            //Verlet
            InitPoints(DefaultVerletPoints);
            InitConstraints(DefaultVerletEdges);

            //All collsion dynamics
            CollisionDynamics = new CollisionDynamic[CollisionObjectCount];
            // Index i always pairs objectVerticesi_, objectFacesi_ and objectEdgesi_, and every
            // shape gets the same (1, 1, 1) vector. The slot number is therefore also the shape
            // number used by VerletMap below.
            CollisionDynamics[0] = new CollisionDynamic(objectVertices0_, new Vector3(1, 1, 1), objectFaces0_, objectEdges0_);
            CollisionDynamics[1] = new CollisionDynamic(objectVertices1_, new Vector3(1, 1, 1), objectFaces1_, objectEdges1_);
            CollisionDynamics[2] = new CollisionDynamic(objectVertices2_, new Vector3(1, 1, 1), objectFaces2_, objectEdges2_);
            CollisionDynamics[3] = new CollisionDynamic(objectVertices3_, new Vector3(1, 1, 1), objectFaces3_, objectEdges3_);
            CollisionDynamics[4] = new CollisionDynamic(objectVertices4_, new Vector3(1, 1, 1), objectFaces4_, objectEdges4_);
            CollisionDynamics[5] = new CollisionDynamic(objectVertices5_, new Vector3(1, 1, 1), objectFaces5_, objectEdges5_);
            CollisionDynamics[6] = new CollisionDynamic(objectVertices6_, new Vector3(1, 1, 1), objectFaces6_, objectEdges6_);
            CollisionDynamics[7] = new CollisionDynamic(objectVertices7_, new Vector3(1, 1, 1), objectFaces7_, objectEdges7_);
            CollisionDynamics[8] = new CollisionDynamic(objectVertices8_, new Vector3(1, 1, 1), objectFaces8_, objectEdges8_);
            CollisionDynamics[9] = new CollisionDynamic(objectVertices9_, new Vector3(1, 1, 1), objectFaces9_, objectEdges9_);
            CollisionDynamics[10] = new CollisionDynamic(objectVertices10_, new Vector3(1, 1, 1), objectFaces10_, objectEdges10_);
            CollisionDynamics[11] = new CollisionDynamic(objectVertices11_, new Vector3(1, 1, 1), objectFaces11_, objectEdges11_);
            CollisionDynamics[12] = new CollisionDynamic(objectVertices12_, new Vector3(1, 1, 1), objectFaces12_, objectEdges12_);
            CollisionDynamics[13] = new CollisionDynamic(objectVertices13_, new Vector3(1, 1, 1), objectFaces13_, objectEdges13_);
            CollisionDynamics[14] = new CollisionDynamic(objectVertices14_, new Vector3(1, 1, 1), objectFaces14_, objectEdges14_);
            
            //Verlet mappings
            VerletMap = new int[CollisionObjectCount][];

            // VerletMap[i] belongs to CollisionDynamics[i]. Shapes 0 to 3 each list one verlet
            // index, 6 to 9 list four, and 10 to 14 list two. Slots 4 and 5 are not assigned, so
            // they keep the null that a new jagged array holds.
            VerletMap[0] = new int[1];
            VerletMap[0][0] = 1;
            VerletMap[1] = new int[1];
            VerletMap[1][0] = 2;
            VerletMap[2] = new int[1];
            VerletMap[2][0] = 0;
            VerletMap[3] = new int[1];
            VerletMap[3][0] = 3;

            // Shapes 7 and 9 list the same four indices, 4, 5, 6 and 7, and shape 8 takes the
            // other four, 0, 3, 4 and 7.
            VerletMap[6] = new int[4];
            VerletMap[6][0] = 1;
            VerletMap[6][1] = 2;
            VerletMap[6][2] = 5;
            VerletMap[6][3] = 6;
            VerletMap[7] = new int[4];
            VerletMap[7][0] = 4;
            VerletMap[7][1] = 5;
            VerletMap[7][2] = 6;
            VerletMap[7][3] = 7;
            VerletMap[8] = new int[4];
            VerletMap[8][0] = 0;
            VerletMap[8][1] = 3;
            VerletMap[8][2] = 4;
            VerletMap[8][3] = 7;
            VerletMap[9] = new int[4];
            VerletMap[9][0] = 4;
            VerletMap[9][1] = 5;
            VerletMap[9][2] = 6;
            VerletMap[9][3] = 7;

            // Shapes 10, 11 and 12 all list the pair 4 and 7. Shape 13 lists 0 and 3, and shape 14
            // lists 3 and 7.
            VerletMap[10] = new int[2];
            VerletMap[10][0] = 4;
            VerletMap[10][1] = 7;
            VerletMap[11] = new int[2];
            VerletMap[11][0] = 4;
            VerletMap[11][1] = 7;
            VerletMap[12] = new int[2];
            VerletMap[12][0] = 4;
            VerletMap[12][1] = 7;
            VerletMap[13] = new int[2];
            VerletMap[13][0] = 0;
            VerletMap[13][1] = 3;
            VerletMap[14] = new int[2];
            VerletMap[14][0] = 3;
            VerletMap[14][1] = 7;
        }

        /// <summary>
        /// Returns the approx height of the verlet object
        /// (class sub classes)
        /// </summary>
        /// <returns></returns>
        public override float StartHeight()
        {
            // Equals the depth of the lowest collision vertices, y = -0.068, found in shapes 0 to
            // 3. No vertex in the tables goes lower.
            return 0.068f;
        }
    }
}
