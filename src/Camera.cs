/*
 * Holds a camera position and look-at point and turns them into a view matrix on Update. It also
 * reports the horizontal heading toward the target and carries an audio matrix that outside code
 * sets.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SelteRa
{
	public class Camera
	{
		//variables
		private Matrix				cameraMatrix;
		private Matrix				audioMatrix;

		private Vector3				currPos;
		private Vector3				currLookAt;

		//get / sets
		public Matrix CameraMatrix
		{
			get { return cameraMatrix; }
		}

		public Matrix AudioMatrix
		{
			get { return audioMatrix; }
			set { audioMatrix = value; }
		}

		public Vector3 Position
		{
			get { return currPos; }
			set { currPos = value; }
		}

		public Vector3 LookAt
		{
			get { return currLookAt; }
			set { currLookAt = value; }
		}

		//constructor
		public Camera()
		{
			cameraMatrix			= Matrix.Identity;
			audioMatrix				= Matrix.Identity;
			// The default view sits 20 units up and 4 along +Z, looking at the origin.
			currPos					= new Vector3(0, 20, 4);
			currLookAt				= Vector3.Zero;
		}

		//methods
		public float YAngle()
		{
			Vector3 direction = this.currLookAt - this.currPos;
			// Gives the heading on the XZ plane in radians. For the defaults the direction is
			// (0,-20,-4), so Atan2(-4, 0) gives -π/2.
			return (float) Math.Atan2(direction.Z, direction.X);
		} 

		//starting
		public void Update(bool paused)
		{
			// CameraMatrix changes only here, so new Position or LookAt values show only after the
			// next Update.
			Helper.SetLookAt(currPos*1, currLookAt*1, Vector3.Up, out cameraMatrix);
		}
	}
}//namespace
