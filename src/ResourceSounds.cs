/*
 * Holds every sound effect and music track in one array indexed by the Assets enum, and plays them
 * through one SoundPool per asset. LoadSplash fills the array through Load, which gives each asset
 * a fixed number of instances; Play, Stop and the static helpers then look up slots by enum value,
 * so an asset must be loaded before it is used. Music works with two slots: PlayMusic queues a
 * track in musicNextAsset, and each Update call cross-fades it against musicAsset and then
 * promotes it. Update also lowers music during pauses, updates every loaded pool and ducks the
 * player engine loops, while PlayHitSound limits collision sounds with its own counters.
 */
#region Using Directives

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

#endregion

namespace SelteRa
{
    /// <summary>
    /// ResourceSounds.
    /// </summary>
    public class ResourceSounds
    {
        #region Constant Declarations

        // Important.
        public const float PitchLow = -1.0f + 0.00001f;
        /// <summary>
        /// Together with PitchLow, this stays a hair inside XNA's pitch range of -1 to 1 rather
        /// than sitting on its ends.
        /// </summary>
        public const float PitchHigh = 1.0f - 0.00001f;

        // Music.
        public const Assets TitleMusicTrack = Assets.Track4;
        /// <summary>
        /// GetInGameMusic picks among the three in-game constants below, while the title and
        /// frontend each use a fixed track.
        /// </summary>
        public const Assets FrontendMusicTrack = Assets.Track5;
        public const Assets InGameMusicTrack1 = Assets.Track1;
        public const Assets InGameMusicTrack2 = Assets.Track2;
        public const Assets InGameMusicTrack3 = Assets.Track3;

        // Frontend.
        public const Assets PressStart = Assets.DingHigh;
        public const float PressStartVolume = 0.8f;

        public const Assets MenuClick = Assets.Click2;
        public const float MenuClickVolume = 0.3f;

        public const Assets MenuSelect = Assets.Click3;
        public const float MenuSelectVolume = 0.6f;

        /// <summary>
        /// MenuSelect and MenuBack share the same Click3 sound; MenuBack differs only by the
        /// lowered pitch that PlayMenuBack passes with it.
        /// </summary>
        public const Assets MenuBack = Assets.Click3;
        public const float MenuBackVolume = 0.6f;
        public const float MenuBackPitch = -0.2f;

        public const Assets MenuChange = Assets.Click2;
        public const float MenuChangeVolume = 0.6f;

        public const Assets Locked = Assets.Locked;
        public const float LockedVolume = 0.6f;

        public const Assets ResultDing = Assets.Ding;
        public const float ResultDingVolume = 0.6f;

        public const Assets ResultDingHigh = Assets.DingHigh;
        public const float ResultDingHighVolume = 1.0f;

        public const Assets Ready = Assets.Ready;
        public const float ReadyVolume = 0.8f;
        public const float ReadyPitch = -0.3f;

        public const Assets ReadyGo = Assets.ReadyGo;
        public const float ReadyGoVolume = 1.0f;

        public const Assets Pickup = Assets.Pickup;
        public const float PickupVolume = 0.6f;

        public const Assets Shoot = Assets.Shoot;
        public const float ShootVolume = 1.0f;

        public const Assets ShootHit = Assets.ShootHit;
        public const float ShootHitVolume = 0.8f;

        public const Assets Count = Assets.Count;
        public const float CountVolume = 1.0f;

        public const Assets NotComplete = Assets.NotComplete;
        public const float NotCompleteVolume = 0.8f;

        public const Assets AllPickups = Assets.AllPickups;
        public const float AllPickupsVolume = 0.6f;
        public const float AllPickupsDelay = 0.3f;

        public const Assets Scrape = Assets.Scrape;
        public const float ScrapeVolume = 1.0f;

        // Collision.
        public const Assets HitHard = Assets.HitHard;
        public const Assets HitSoft = Assets.HitSoft;
        /// <summary>
        /// Used for both hit sounds after PlayHitSound limits the volume to 0.2 to 1, so a hit
        /// plays at a level between 0.14 and 0.7.
        /// </summary>
        public const float HitVolume = 0.7f;

        // Player engine.
        public const Assets Startup = Assets.Startup;
        /// <summary>
        /// StartupVolume is also the multiplier Update applies to both music levels while audio is
        /// paused, so paused music plays at a tenth of its level.
        /// </summary>
        public const float StartupVolume = 0.1f;
        public const float StartupPitch = -0.8f;

        public const Assets SpinDown = Assets.SpinDown;
        public const float SpinDownVolume = 0.25f;

        public const Assets BladeBreak1 = Assets.BladeBreak1;
        public const Assets BladeBreak2 = Assets.BladeBreak2;
        public const float BladeBreakVolume = 1.0f;

        #endregion
        #region Constants

        /// <summary>
        /// Counted down once per PlayHitSound call. A hit sets it to 10 and that same call lowers
        /// it to 9, so the next nine calls cannot play a hit, even when the mask check allows one.
        /// </summary>
        public const int DefaultHitClear = 10;

        #endregion
        #region Enumerations

        /// <summary>
        /// None is 0, so the default value of the music fields means no track, and Update's loop
        /// skips slot 0. NumAssets must stay last because it sizes the array. Track1 to Track5 must
        /// stay next to each other, because MusicSafeStop loops over that numeric range.
        /// </summary>
        public enum Assets
        {
            None,

            AllPickups,
            BladeBreak1,
            BladeBreak2,
            Click1,
            Click2,
            Click3,
            Count,
            Ding,
            DingHigh,
            HitHard,
            HitSoft,
            Locked,
            NotComplete,
            Pickup,
            Ready,
            ReadyGo,
            Rotor1,
            Rotor2,
            Rotor3,
            Rotor4,
            Scrape,
            Shoot,
            ShootHit,
            SpinDown,
            Startup,
            Track1,
            Track2,
            Track3,
            Track4,
            Track5,

            NumAssets,
        }
        #endregion
        #region Fields

        // Sounds.
        ResourceSound[] sounds;
        /// <summary>
        /// Returns the live array rather than a copy, so a slot changed through it is what every
        /// method here reads.
        /// </summary>
        public ResourceSound[] Sounds
        {
            get { return sounds; }
        }

        // Master volume control.
        float masterMusicVolume = 1.0f;
        public float MasterMusicVolume
        {
            get { return masterMusicVolume; }
            set { masterMusicVolume = value; }
        }

        // Master volume control.
        float masterSoundEffectVolume = 1.0f;
        public float MasterSoundEffectVolume
        {
            get { return masterSoundEffectVolume; }
            set { masterSoundEffectVolume = value; }
        }

        // Music.
        Assets musicAsset;
        /// <summary>
        /// musicAsset is the current track, musicNextAsset the track fading in (None while no
        /// cross-fade runs), and musicFade the cross-fade progress, which Update raises from 0
        /// until it reaches 1.
        /// </summary>
        Assets musicNextAsset;
        float musicFade;

        // Special sound handling.
        bool hitSound;
        /// <summary>
        /// hitSound blocks new hits until a call brings a collision bit missing from
        /// hitCollisionmask. hitClear is the cooldown, counted in calls. hitVolumeFade scales the
        /// hit volume and also chooses between the hard and soft sound.
        /// </summary>
        int hitClear;
        int hitCollisionmask;
        float hitVolumeFade = 1.0f;

        #endregion
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public ResourceSounds()
        {
            // Every slot starts null, so any method that reaches SoundPool on an unloaded asset
            // throws a NullReferenceException.
            sounds = new ResourceSound[(int)Assets.NumAssets];
        }

        #endregion
        #region Gets setters.

        /// <summary>
        /// Get sound.
        /// </summary>
        public SoundEffect GetSound(Assets asset)
        {
            // Reads the loaded effect itself, not an instance from its pool.
            return sounds[(int)asset].SoundEffect;
        }

        #endregion
        #region Load and Release
   
        /// <summary>
        /// Load.
        /// </summary>
        public void Load(ContentManager Content, Assets asset, string assetName, int instanceCount)
        {
            // Loads from the Audio folder of the content manager, so assetName "click1" becomes
            // "Audio/click1".
            ResourceSound rs = new ResourceSound();
            rs.SoundEffect = Content.Load<SoundEffect>("Audio/" + assetName);
            rs.SoundPool = new SoundPool();

            // The pool receives exactly instanceCount instances, all created up front from the
            // same effect.
            SoundEffectInstance[] instances = new SoundEffectInstance[instanceCount];
            for (int i = 0; i < instanceCount; i++)
            {
                instances[i] = rs.SoundEffect.CreateInstance();
            }
            rs.SoundPool.Alloc(instances);

            // Overwrites any earlier entry for this asset, so loading the same asset twice keeps
            // only the newer pool.
            sounds[(int)asset] = rs;
        }

        /// <summary>
        /// Release.
        /// </summary>
        public void Release(Assets asset)
        {
            // Afterwards Update skips this slot, but Play, Stop or GetSound on the asset will
            // throw until it is loaded again.
            sounds[(int)asset] = null;
        }

        /// <summary>
        /// LoadBoot.
        /// </summary>
        public void LoadBoot(ContentManager Content)
        {
        }

        /// <summary>
        /// LoadSplash.
        /// </summary>
        public void LoadSplash(ContentManager Content)
        {
            // The last argument is the number of instances each pool gets: six for Pickup, four
            // each for the hit and shot sounds, and one for every music track and rotor loop.
            Load(Content, Assets.AllPickups, "allpickups", 2);
            Load(Content, Assets.BladeBreak1, "bladebreak1", 2);
            Load(Content, Assets.BladeBreak2, "bladebreak2", 2);
            Load(Content, Assets.Click1, "click1", 2);
            Load(Content, Assets.Click2, "click2", 2);
            Load(Content, Assets.Click3, "click3", 2);
            Load(Content, Assets.Count, "count", 1);
            Load(Content, Assets.Ding, "ding", 1);
            Load(Content, Assets.DingHigh, "dinghigh", 2);
            Load(Content, Assets.HitHard, "hithard", 4);
            Load(Content, Assets.HitSoft, "hitsoft", 4);
            Load(Content, Assets.Locked, "locked", 2);
            Load(Content, Assets.NotComplete, "notcomplete", 1);
            Load(Content, Assets.Pickup, "pickup", 6);
            Load(Content, Assets.Ready, "ready", 2);
            Load(Content, Assets.ReadyGo, "readygo", 1);
            Load(Content, Assets.Rotor1, "rotor1", 1);
            Load(Content, Assets.Rotor2, "rotor2", 1);
            Load(Content, Assets.Rotor3, "rotor3", 1);
            Load(Content, Assets.Rotor4, "rotor4", 1);
            Load(Content, Assets.Scrape, "scrape", 1);
            Load(Content, Assets.Shoot, "shoot", 4);
            Load(Content, Assets.ShootHit, "shoothit", 4);
            Load(Content, Assets.SpinDown, "spindown", 1);
            Load(Content, Assets.Startup, "startup", 1);
            Load(Content, Assets.Track1, "track1", 1);
            Load(Content, Assets.Track2, "track2", 1);
            Load(Content, Assets.Track3, "track3", 1);
            Load(Content, Assets.Track4, "track4", 1);
            Load(Content, Assets.Track5, "track5", 1);
        }

        #endregion
        #region Music

        /// <summary>
        /// PlayMusic.
        /// </summary>
        public void PlayMusic(Assets asset)
        {
            // Current fade on one track.
            if (musicAsset == asset && musicNextAsset == Assets.None)
            {
                return;
            }
            // Together these two early returns match IsMusicPlaying: asking for the track already
            // playing, or for the one already fading in, leaves any fade as it is.
            if (musicNextAsset == asset)
            {
                return;
            }

            // Currently fading.
            if (musicNextAsset != Assets.None)
            {
                // Returning to previous track, swap back.
                if (musicAsset == asset)
                {
                    // The queued track is stopped and the queue cleared, so Update's else branch
                    // lowers musicFade again and the current track climbs back to full. For
                    // example, if the fade is cancelled at 0.5, the current track rises again from
                    // 0.5.
                    sounds[(int)musicNextAsset].SoundPool.Stop();
                    musicNextAsset = Assets.None;
                }

                // Changing to a new track, stop the next track and start the new one.
                else
                {
                    // musicFade is not reset here, so the new track takes over the fade where the
                    // cancelled one stopped. At 0.5 it enters at 0.625 while the current track
                    // keeps fading out.
                    sounds[(int)musicNextAsset].SoundPool.Stop();
                    musicNextAsset = asset;

                    if (asset != Assets.None)
                    {
                        // Started with 0.0f; from then on Update sets its level on every call
                        // through VolumeMusic.
                        sounds[(int)asset].SoundPool.PlayMusicLoop(0.0f);
                    }
                }
            }

            // No fade, start it.
            else
            {
                // A new cross-fade starts from 0. For the first track musicAsset is still None, so
                // only the incoming track is heard.
                musicFade = 0.0f;
                musicNextAsset = asset;
                if (asset != Assets.None)
                {
                    sounds[(int)asset].SoundPool.PlayMusicLoop(0.0f);
                }
            }
        }

        /// <summary>
        /// IsMusicPlaying.
        /// </summary>
        public bool IsMusicPlaying(Assets asset)
        {
            // Asset is currently playing.
            if (musicAsset == asset && musicNextAsset == Assets.None)
            {
                return true;
            }

            // OR Asset is queued up to play.
            if (musicNextAsset == asset)
            {
                return true;
            }
            // A track that is fading out, because another is queued, counts as not playing.
            return false;
        }

        /// <summary>
        /// Kill any music sounds that may be stuck.
        /// </summary>
        public void MusicSafeStop()
        {
            // All music assets.
            for (int i = (int)Assets.Track1; i <= (int)Assets.Track5; i++)
            {
                // If an asset is not currently playing...
                if (i != (int)musicAsset && i != (int)musicNextAsset && sounds[i].SoundPool.State() == SoundState.Playing)
                {
                    // Stop it.
                    sounds[i].SoundPool.Stop();
                }
            }
        }

        #endregion
        #region Play.

        /// <summary>
        /// Instance.
        /// </summary>
        public SoundEffectInstance Instance(Assets asset)
        {
            // Like every method below, this forwards to the asset's pool and throws a
            // NullReferenceException if the asset was never loaded or has been released.
            return sounds[(int)asset].SoundPool.Instance();
        }

        /// <summary>
        /// Stop.
        /// </summary>
        public void Stop(Assets asset)
        {
            sounds[(int)asset].SoundPool.Stop();
        }

        /// <summary>
        /// Play.
        /// </summary>
        public void Play(Assets asset)
        {
            // Each Play and PlayLoop overload passes its arguments unchanged to the matching
            // SoundPool call.
            sounds[(int)asset].SoundPool.Play();
        }

        /// <summary>
        /// Play.
        /// </summary>
        public void Play(Assets asset, float volume)
        {
            sounds[(int)asset].SoundPool.Play(volume);
        }

        /// <summary>
        /// Play.
        /// </summary>
        public void Play(Assets asset, float volume, float pitch)
        {
            sounds[(int)asset].SoundPool.Play(volume, pitch);
        }

        /// <summary>
        /// Play.
        /// </summary>
        public void Play(Assets asset, float volume, float pitch, float delay)
        {
            sounds[(int)asset].SoundPool.Play(volume, pitch, delay);
        }

        /// <summary>
        /// PlayLoop.
        /// </summary>
        public void PlayLoop(Assets asset)
        {
            sounds[(int)asset].SoundPool.PlayLoop();
        }

        /// <summary>
        /// PlayLoop.
        /// </summary>
        public void PlayLoop(Assets asset, float volume)
        {
            sounds[(int)asset].SoundPool.PlayLoop(volume);
        }

        #endregion
        #region Update

        /// <summary>
        /// Update.
        /// </summary>
        public void Update()
        {
            // Pause.
            bool audioPause = false;
            // Audio counts as paused when the guide is shown, when the Paused flag is set, or when
            // the tutorial's game menu shows the tips page.
            if (Program.Game.IsGuideVisible() ||
                (Program.Game.GameState.FlagMask & GameState.FlagMasks.Paused) != 0 ||
                (
                Program.Game.GameDetails.GameType == GameDetails.GameTypes.Tutorial &&
                (Program.Game.GameState.FlagMask & GameState.FlagMasks.GameMenu) != 0 &&
                Program.Game.Menu.MenuPageIndex == Menu.MenuPages.ShowTutorialTips))
            {
                audioPause = true;
            }
            // 1.0f leaves the levels as they are; during a pause, StartupVolume (0.1) scales both
            // music levels.
            float audioPauseVolume = audioPause ? StartupVolume : 1.0f;

            // Handle music volumes.
            float volOut = 1.0f;
            float volIn = 0.0f;
            // While a track is queued, musicFade grows by Game.updateTimeScale on each call. The
            // outgoing level is 1 - fade and the incoming level is fade * 1.25, both limited to
            // 0..1. At fade 0.4 they are 0.6 and 0.5, and the new track reaches full volume at
            // 0.8, before the old one falls silent at 1.0.
            if (musicNextAsset != Assets.None)
            {
                musicFade += Game.updateTimeScale;
                volOut = Helper.Limit(1.0f - (musicFade), 0.0f, 1.0f);
                volIn = Helper.Limit((musicFade) * 1.25f, 0.0f, 1.0f);
            }
            else
            {
                // Start.
                musicFade -= Game.updateTimeScale;
                // With nothing queued, musicFade winds back to 0, so the current track returns to
                // full volume after a fade is cancelled. volIn stays 0 but is not applied, because
                // no next track is set.
                if (musicFade < 0.0f)
                {
                    musicFade = 0.0f;
                }
                volOut = Helper.Limit(1.0f - (musicFade), 0.0f, 1.0f);
            }

            // Pause.
            volOut *= audioPauseVolume;
            // Both levels are scaled last, so pausing lowers the music without upsetting fade
            // progress; a full track drops to 0.1.
            volIn *= audioPauseVolume;

            // Play music.
            if (musicAsset != Assets.None)
            {
                sounds[(int)musicAsset].SoundPool.VolumeMusic(volOut);
            }
            if (musicNextAsset != Assets.None)
            {
                sounds[(int)musicNextAsset].SoundPool.VolumeMusic(volIn);
            }

            // Done fading, reset.
            if (musicNextAsset != Assets.None && musicFade >= 1.0f)
            {
                // When the fade reaches 1, the old track stops and the queued one is promoted.
                // Because musicFade goes back to 0, the else branch then keeps the promoted track
                // at volume 1. After this, MusicSafeStop stops any other track that is still
                // playing, and it expects all five track slots to be loaded.
                if (musicAsset != Assets.None)
                {
                    sounds[(int)musicAsset].SoundPool.Stop();
                }

                musicFade = 0.0f;
                musicAsset = musicNextAsset;
                musicNextAsset = Assets.None;
            }

            // Check music state.
            MusicSafeStop();

            // Update sounds.
            for (int i = 1; i < sounds.Length; i++)
            {
                // Starts at 1 to skip the None slot; slots that were never loaded or have been
                // released are null and are skipped.
                ResourceSound rs = sounds[i];

                // Check if active.
                if (rs != null)
                {
                    rs.SoundPool.Update();
                }
            }

            // Pause ducking.
            if (audioPause)
            {
                // Player sounds are just too much.
                DuckPlayerSounds();
            }
        }

        /// <summary>
        /// Title music.
        /// </summary>
        public static void PlayTitleMusic()
        {
            // These static helpers all act on the single instance held by
            // Program.Game.ResourceSounds.
            Program.Game.ResourceSounds.PlayMusic(ResourceSounds.TitleMusicTrack);
        }

        /// <summary>
        /// Frontend music.
        /// </summary>
        public static void PlayFrontendMusic()
        {
            // This check matches PlayMusic's own early returns, so re-entering the frontend
            // neither restarts nor re-fades the track.
            if (!Program.Game.ResourceSounds.IsMusicPlaying(ResourceSounds.FrontendMusicTrack))
            {
                Program.Game.ResourceSounds.PlayMusic(ResourceSounds.FrontendMusicTrack);
            }
        }

        /// <summary>
        /// Pick a random track.
        /// </summary>
        public static Assets GetInGameMusic()
        {
            // Values below 33 choose Track1, values from 33 up to below 66 choose Track2, and
            // anything else chooses Track3.
            float rand = Helper.Rand(100);
            if (rand < 33)
            {
                return ResourceSounds.InGameMusicTrack1;
            }
            else if (rand < 66)
            {
                return ResourceSounds.InGameMusicTrack2;
            }

            return ResourceSounds.InGameMusicTrack3;
        }

        /// <summary>
        /// In-game music.
        /// </summary>
        public static void PlayInGameMusic(Assets asset)
        {
            Program.Game.ResourceSounds.PlayMusic(asset);
        }

        /// <summary>
        /// PlayPressStart.
        /// </summary>
        public static void PlayPressStart()
        {
            Program.Game.ResourceSounds.Play(ResourceSounds.PressStart, ResourceSounds.PressStartVolume);
        }

        /// <summary>
        /// PlayMenuClick.
        /// </summary>
        public static void PlayMenuClick()
        {
            Program.Game.ResourceSounds.Play(ResourceSounds.MenuClick, ResourceSounds.MenuClickVolume);
        }

        /// <summary>
        /// PlayMenuSelect.
        /// </summary>
        public static void PlayMenuSelect()
        {
            Program.Game.ResourceSounds.Play(ResourceSounds.MenuSelect, ResourceSounds.MenuSelectVolume);
        }

        /// <summary>
        /// PlayMenuBack.
        /// </summary>
        public static void PlayMenuBack()
        {
            // The same Click3 sound as MenuSelect, played lower through MenuBackPitch.
            Program.Game.ResourceSounds.Play(ResourceSounds.MenuBack, ResourceSounds.MenuBackVolume, MenuBackPitch);
        }

        /// <summary>
        /// PlayMenuChange.
        /// </summary>
        public static void PlayMenuChange()
        {
            Program.Game.ResourceSounds.Play(ResourceSounds.MenuChange, ResourceSounds.MenuChangeVolume);
        }

        /// <summary>
        /// PlayMenuLocked.
        /// </summary>
        public static void PlayMenuLocked()
        {
            Program.Game.ResourceSounds.Play(ResourceSounds.Locked, ResourceSounds.LockedVolume);
        }

        /// <summary>
        /// StopAllPlayerSounds.
        /// </summary>
        public static void StopAllPlayerSounds()
        {
            // Covers the same seven looping engine and scrape sounds that DuckPlayerSounds handles
            // during a pause.
            Program.Game.ResourceSounds.Stop(ResourceSounds.Scrape);
            Program.Game.ResourceSounds.Stop(Assets.Rotor1);
            Program.Game.ResourceSounds.Stop(Assets.Rotor2);
            Program.Game.ResourceSounds.Stop(Assets.Rotor3);
            Program.Game.ResourceSounds.Stop(Assets.Rotor4);
            Program.Game.ResourceSounds.Stop(ResourceSounds.SpinDown);
            Program.Game.ResourceSounds.Stop(ResourceSounds.Startup);
        }

        /// <summary>
        /// DuckPlayerSounds.
        /// </summary>
        public void DuckPlayerSounds()
        {
            // Called from Update on every paused call, so these loops are ducked again on each
            // call for as long as the pause lasts.
            sounds[(int)Assets.Rotor1].SoundPool.Duck(0.0f);
            sounds[(int)Assets.Rotor2].SoundPool.Duck(0.0f);
            sounds[(int)Assets.Rotor3].SoundPool.Duck(0.0f);
            sounds[(int)Assets.Rotor4].SoundPool.Duck(0.0f);
            sounds[(int)ResourceSounds.Scrape].SoundPool.Duck(0.0f);
            sounds[(int)ResourceSounds.SpinDown].SoundPool.Duck(0.0f);
            sounds[(int)ResourceSounds.Startup].SoundPool.Duck(0.0f);
        }

        /// <summary>
        /// PlayHitSound.
        /// </summary>
        public void PlayHitSound(float strength, int collisionMask)
        {
            // Hit sound mask.
            if (hitSound)
            {
                // Need to check every time, becuase the sound may get stopped sometimes, and all hits are skipped.
                for (int i = 0; i < 30; i++)
                {
                    // A bit set in the new collisionMask but missing from the saved mask means a
                    // new contact, so hitSound is cleared and this hit may play; only bits 0 to 29
                    // are checked. For example, a saved 0b01 and a new 0b11 allow a hit, while a
                    // new 0b01 alone stays blocked.
                    if ((hitCollisionmask & (1 << i)) == 0 && (collisionMask & (1 << i)) != 0)
                    {
                        hitSound = false;
                    }
                }
            }

            // Can play a hit.
            if (!hitSound)
            {
                // Save collision mask for this hit.
                hitCollisionmask = collisionMask;

                // Blow up strength.
                float volume = strength * 40.0f;

                // Fade sounds out as you hit again.
                volume *= hitVolumeFade;

                // Play hit.
                if (volume > 0.01f && hitClear <= 0)
                {
                    // Which to play.
                    bool hard = hitVolumeFade > 0.9f;

                    // Add some randomness.
                    volume += 0.2f * Helper.RandFloatSigned();
                    // Example: strength 0.02 at full fade gives volume 0.8. A jitter of +0.1 makes
                    // it 0.9, which stays within 0.2..1, and HitVolume scales it to 0.63.
                    float pitch = -Helper.RandFloat() * 0.5f;
                    if (hard)
                    {
                        // RandFloat of 0.4 gives pitch -0.2 for a soft hit, or -0.7 for a hard
                        // one.
                        pitch -= 0.5f;
                    }

                    // Play it.
                    Program.Game.ResourceSounds.Play(hard ? ResourceSounds.HitHard : ResourceSounds.HitSoft, Helper.Limit(volume, 0.2f, 1.0f) * ResourceSounds.HitVolume, pitch);

                    // Delay stops from too much going on.
                    hitClear = DefaultHitClear;

                    // Only play one hit per frame.
                    hitSound = true;

                    // Start fading.
                    if (hard)
                    {
                        // hitVolumeFade rises above 0.9 again only in ClearHitSound. So after one
                        // hard hit, every later hit is soft, scaled by a fade that starts at 0.6
                        // and sinks toward 0.2.
                        hitVolumeFade = 0.6f;
                    }
                }
            }

            // Wait for sound clear out.
            if (hitClear > 0)
            {
                // This runs on every call, whether or not a hit played, so the cooldown is counted
                // in calls rather than in sounds.
                hitClear--;
            }

            // Volume fade.
            hitVolumeFade -= 0.5f * Game.updateTimeScale;
            // Each call removes half of Game.updateTimeScale, with a floor of 0.2. At that floor,
            // strength 0.02 gives a volume of 0.16 before jitter.
            if (hitVolumeFade < 0.2f)
            {
                hitVolumeFade = 0.2f;
            }
        }

        /// <summary>
        /// ClearHitSound.
        /// </summary>
        public void ClearHitSound()
        {
            // Restores the starting state: the next hit with enough strength plays at once, with
            // no cooldown, and sounds hard at full fade.
            hitSound = false;
            hitClear = 0;
            hitCollisionmask = 0;
            hitVolumeFade = 1.0f;
        }
        #endregion
    }
}
