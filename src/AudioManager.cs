using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace PokerNight
{
    /// <summary>
    /// Plays sound effects from Content\Audio and one looping music track from Content\Music.
    /// The content manager loads each sound on first use and keeps it.
    /// </summary>
    public class AudioManager : GameComponent, IAudioInterface
    {
        /// <summary> Sounds waiting to play, each with the clock time it is due at. </summary>
        private List<KeyValuePair<string, long>> delayedSounds;
        private Stopwatch clock;
        private SoundEffectInstance music;
        private bool muted;

        public AudioManager(Game game)
            : base(game)
        {
            delayedSounds = new List<KeyValuePair<string, long>>();
            clock = Stopwatch.StartNew();
        }

        /// <summary>
        /// Plays and drops every delayed sound that is due, in the order they were queued.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            delayedSounds.RemoveAll(delayed =>
            {
                if (delayed.Value > clock.ElapsedMilliseconds)
                    return false;
                PlaySound(delayed.Key);
                return true;
            });
            base.Update(gameTime);
        }

        public void PlaySound(string soundName)
        {
            Game.Content.Load<SoundEffect>("Audio\\" + soundName).Play();
        }

        public void PlayDelayedSound(string soundName, int delay)
        {
            delayedSounds.Add(new KeyValuePair<string, long>(soundName, clock.ElapsedMilliseconds + delay));
        }

        public void ClearDelayedSounds()
        {
            delayedSounds.Clear();
        }

        /// <summary>
        /// Replaces the current track with this one, looping; a muted track starts silent.
        /// </summary>
        public void PlayMusic(string musicName)
        {
            StopMusic();
            music = Game.Content.Load<SoundEffect>("Music\\" + musicName).CreateInstance();
            music.IsLooped = true;
            music.Volume = muted ? 0f : 1f;
            music.Play();
        }

        public void StopMusic()
        {
            if (music != null)
                music.Dispose();
            music = null;
        }

        /// <summary>
        /// Mutes or unmutes the music; the mute also holds for later tracks.
        /// </summary>
        public void ToggleMusic()
        {
            muted = !muted;
            if (music != null)
                music.Volume = muted ? 0f : 1f;
        }
    }
}
