namespace PokerNight
{
    /// <summary>
    /// Placeholder for a seat's avatar control; Player declares a field of it that nothing uses.
    /// </summary>
    public class AvatarController { }
}
