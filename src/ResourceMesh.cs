/*
 * Holds one model's mesh array and a jagged array of collision mesh sets. Mesh, MeshOutline and
 * MeshShadow read fixed slots 0, 1 and 2 of the mesh array, so that array needs at least three
 * entries before they are read. Collision and CameraCollision read the first two collision sets
 * and return null while no collision array has been assigned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace SelteRa
{
    public class ResourceMesh
    {
        private ModelMesh[] meshes;

        private CollisionMesh[][] collisions; // [0]: player collision and [1]:camera collision

        public ModelMesh[] Meshes
        {
            get
            {
                return(meshes);
            }
            set
            {
                meshes = value;
            }
        }

        public ModelMesh Mesh
        {
            get
            {
                return(meshes[0]);
            }
        }

        public ModelMesh MeshOutline
        {
            get
            {
                return(meshes[1]);
            }
        }

        public ModelMesh MeshShadow
        {
            get
            {
                return(meshes[2]);
            }
        }

        public CollisionMesh[][] Collisions
        {
            get
            {
                return(collisions);
            }
            set
            {
                collisions = value;
            }
        }

        public CollisionMesh[] Collision
        {
            get
            {
                // Only a null outer array is guarded here; an assigned array still needs a second
                // row for CameraCollision to read.
                if (collisions != null)
                {
                    return (collisions[0]);
                }
                else
                {
                    return (null);
                }
            }
        }

        public CollisionMesh[] CameraCollision
        {
            get
            {
                if (collisions != null)
                {
                    return (collisions[1]);
                }
                else
                {
                    return (null);
                }
            }
        }
    }
}
