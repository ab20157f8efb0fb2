/*
 * Plain data holder for one pot: public fields only, with no behaviour.
 */
namespace PokerNight
{
    public class Subpot
    {
        public byte ID;
        public bool allIn;
        public long amount;
        public long lastBet;
        public bool[] inHand;
        public long[] commitment;
    }
}
