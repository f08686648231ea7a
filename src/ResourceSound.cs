/*
 * Pairs a SoundEffect with a SoundPool in a holder with no logic. Both start null until set.
 */
using Microsoft.Xna.Framework.Audio;

namespace SelteRa
{
	public class ResourceSound
	{
		//variables
		private SoundEffect				soundEffect;
		private SoundPool				soundPool;

		//getsets
		public SoundEffect SoundEffect
		{
			get { return soundEffect; }
			set { soundEffect = value; }
		}
		public SoundPool SoundPool
		{
			get { return soundPool; }
			set { soundPool = value; }
		}

		//constructor
		public ResourceSound()
		{
		}
	}
}//namespace
