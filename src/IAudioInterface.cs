/*
 * Sound and music playback. PlayDelayedSound queues a named sound to play after a delay, and
 * ClearDelayedSounds drops the sounds that are queued.
 */
namespace PokerNight
{
    //*************************************************************************
    public interface IAudioInterface
    {
        void ClearDelayedSounds();

        void PlayDelayedSound(string soundName, int delay);

        void PlaySound(string soundName);

        void PlayMusic(string musicName);

        void StopMusic();

        void ToggleMusic();
    }
}
