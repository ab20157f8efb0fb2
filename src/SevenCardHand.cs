/*
 * Seven-card hand that inherits everything but comparison, which goes to Compare.SevenCard with
 * its wild cards.
 */
namespace PokerNight
{
    public class SevenCardHand : BaseHand
    {
        public SevenCardHand(byte newID) :
            base(newID){ }

        public override int CompareTo(BaseHand other)
        {
            return Compare.SevenCard(this, other, wilds);
        }
    }
}
