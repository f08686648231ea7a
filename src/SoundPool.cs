/*
 * Plays pooled sound effect instances as a ring of slots. Play fills the slot at tail and advances
 * it; it starts the sound at once when that slot is stopped and no delay is asked, and otherwise
 * parks the request in that slot's Wait. Update serves the slot at head, one slot per call. Alloc
 * must run first, since it supplies the instances and builds the matching Waits. State, Stop,
 * Volume, VolumeMusic and Duck take effect only when the pool holds exactly one instance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace SelteRa
{
    public class SoundPool
    {
        private SoundEffectInstance[] soundInstances;
        /// <summary>
        /// Parallel to soundInstances by index: waits[i] holds settings still to be applied to
        /// instance i, and Valid marks that request as pending.
        /// </summary>
        private Wait[] waits;
        /// <summary>
        /// tail is the next slot Play writes and head the next slot Update examines; both wrap
        /// modulo the instance count.
        /// </summary>
        private int tail;
        private int head;


        private class Wait
        {
            public bool Valid;
            public float Volume;
            public float Pitch;
            public float Pan;
            public bool IsLooped;
            public float Delay;

            public Wait()
            {
                Valid = false;
                Volume = 1f;
                Pitch = 0f;
                Pan = 0f;
                IsLooped = false;
                Delay = 0f;
            }
        }

        public void Alloc(SoundEffectInstance[] soundInstances)
        {
            this.soundInstances = soundInstances;
            waits = new Wait[soundInstances.Length];
            for (int n = 0; n < waits.Length; n++) { waits[n] = new Wait(); }
        }

        private float CalculatePan(Vector3 pos)
        {
            // The position is brought into the camera's audio space by AudioMatrix, then X is
            // scaled by 0.2 and clamped, so an X of 2.5 pans to 0.5 and anything beyond ±5 pans
            // fully.
            pos = Vector3.Transform(pos, Program.Game.Camera.AudioMatrix);
            return Helper.Limit(pos.X * 0.2f, -1f, 1f);
        }

        public SoundState State()
        {
            if (soundInstances.Length == 1) { return soundInstances[0].State; }
            else { return SoundState.Stopped; }
        }

        public void Stop()
        {
            if (soundInstances.Length == 1) { soundInstances[0].Stop(); }
        }

        public void Volume(float volume)
        {
            if (soundInstances.Length == 1)
            {
                soundInstances[0].Volume = Helper.Limit(volume * Program.Game.ResourceSounds.MasterSoundEffectVolume, 0f, 1f);
                // Calling Play here means setting the volume also starts a stopped instance; Duck
                // changes the volume without doing so.
                soundInstances[0].Play();
            }
        }

        public void VolumeMusic(float volume)
        {
            if (soundInstances.Length == 1)
            {
                soundInstances[0].Volume = Helper.Limit(volume * Program.Game.ResourceSounds.MasterMusicVolume, 0f, 1f);
                soundInstances[0].Play();
            }
        }

        public void Duck(float volume)
        {
            if (soundInstances != null && soundInstances.Length == 1 && soundInstances[0] != null) { soundInstances[0].Volume = Helper.Limit(volume * Program.Game.ResourceSounds.MasterSoundEffectVolume, 0f, 1f); }
        }

        public SoundEffectInstance Instance()
        {
            if (soundInstances == null) { return null; }
            else { return soundInstances[0]; }
        }

        public void Play()
        {
            // The short overloads fold in the master effect or music volume before delegating, so
            // the full overload receives an already scaled value: 0.8 with a master of 0.5 arrives
            // as 0.4.
            Play(1f * Program.Game.ResourceSounds.MasterSoundEffectVolume, 0f, 0f, false, Vector3.Zero, false);
        }

        public void Play(float volume)
        {
            Play(volume * Program.Game.ResourceSounds.MasterSoundEffectVolume, 0f, 0f, false, Vector3.Zero, false);
        }

        public void Play(float volume, float pitch)
        {
            Play(volume * Program.Game.ResourceSounds.MasterSoundEffectVolume, pitch, 0f, false, Vector3.Zero, false);
        }

        public void Play(float volume, float pitch, float delay)
        {
            Play(volume * Program.Game.ResourceSounds.MasterSoundEffectVolume, pitch, delay, false, Vector3.Zero, false);
        }

        public void PlayLoop()
        {
            Play(1f * Program.Game.ResourceSounds.MasterSoundEffectVolume, 0f, 0f, false, Vector3.Zero, true);
        }

        public void PlayLoop(float volume)
        {
            Play(volume * Program.Game.ResourceSounds.MasterSoundEffectVolume, 0f, 0f, false, Vector3.Zero, true);
        }

        public void PlayMusicLoop()
        {
            Play(1f * Program.Game.ResourceSounds.MasterMusicVolume, 0f, 0f, false, Vector3.Zero, true);
        }

        public void PlayMusicLoop(float volume)
        {
            Play(volume * Program.Game.ResourceSounds.MasterMusicVolume, 0f, 0f, false, Vector3.Zero, true);
        }

        public void Play(float volume, float pitch, float delay, bool panPos, Vector3 pos, bool loop)
        {

            // A single-instance pool plays straight away and ignores any delay. With more slots, a
            // stopped slot and a delay under 0.00001 play now, and any other request is queued.
            if (soundInstances.Length <= 1 || (soundInstances[tail].State == SoundState.Stopped && delay < 0.00001f))
            {
                soundInstances[tail].Volume = Helper.Limit(volume, 0f, 1f);
                soundInstances[tail].Pitch = Helper.Limit(pitch, ResourceSounds.PitchLow, ResourceSounds.PitchHigh);
                soundInstances[tail].Pan = panPos ? CalculatePan(pos) : 0f;
                if (soundInstances[tail].IsLooped != loop) { soundInstances[tail].IsLooped = loop; }
                soundInstances[tail].Play();
                waits[tail].Valid = false;
            }
            else
            {
                // A slot that is still playing is cut off so that Update can restart it with the
                // queued settings once it reports Stopped.
                if (soundInstances[tail].State == SoundState.Playing) { soundInstances[tail].Stop(); }

                // Volume is stored unclamped and clamped on playback, while pan is computed now
                // from the camera as it is at queue time.
                waits[tail].Volume = volume;
                waits[tail].Pitch = pitch;
                waits[tail].Pan = panPos ? CalculatePan(pos) : 0f;
                waits[tail].IsLooped = loop;
                waits[tail].Delay = delay;
                waits[tail].Valid = true;
            }

            tail = (tail + 1) % soundInstances.Length;
        }

        public void Update()
        {
            if (head == tail && !waits[head].Valid) { return; }

            Wait wait = waits[head];
            if (wait.Valid)
            {
                // Only the head slot counts down, so queued delays run one after another: delays
                // of 2 and 3 at a time scale of 1 start their sounds after 2 and 5 updates. The
                // head also waits until its instance has stopped.
                wait.Delay -= Game.updateTimeScale;
                if (wait.Delay <= 0f && soundInstances[head].State == SoundState.Stopped)
                {
                    soundInstances[head].Volume = Helper.Limit(wait.Volume, 0f, 1f);
                    soundInstances[head].Pitch = Helper.Limit(wait.Pitch, ResourceSounds.PitchLow, ResourceSounds.PitchHigh);
                    soundInstances[head].Pan = wait.Pan;
                    if (soundInstances[head].IsLooped != wait.IsLooped) { soundInstances[head].IsLooped = wait.IsLooped; }
                    soundInstances[head].Play();
                    wait.Valid = false;
                    head = (head + 1) % soundInstances.Length;
                }
            }
            else { head = (head + 1) % soundInstances.Length; }
        }
    }
}
