/*
 * Holds a collision mesh as a vertex array plus face and edge index arrays. The parameterless
 * constructor leaves all three null, to be set later through the setters.
 */
using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class CollisionMesh
    {
        public CollisionMesh()
        {
        }

        public CollisionMesh(Vector3[] vertices, UInt16[] faces, UInt16[] edges)
        {
            this.vertices = vertices;
            // Null faces or edges fall back to Program.Game.Collision's arrays, which are then
            // shared by reference between such meshes.
            this.faces = (faces == null) ? Program.Game.Collision.DefaultFaces : faces;
            this.edges = (edges == null) ? Program.Game.Collision.DefaultEdges : edges;
        }


        //
        // Accessors
        // /////////

        public Vector3[] Vertices
        {
            get { return this.vertices; }
            set { this.vertices = value; }
        }

        public UInt16[] Faces
        {
            get { return this.faces; }
            set { this.faces = value; }
        }

        public UInt16[] Edges
        {
            get { return this.edges; }
            set { this.edges = value; }
        }


        //
        // Fields
        // ////// 

        private Vector3[] vertices;
        private UInt16[] faces;
        private UInt16[] edges;
    }

}
