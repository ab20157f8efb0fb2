/*
 * Operations a game rule class calls on its host to run a hand. OmahaHoldem and TexasBluff call
 * one of these for each NextState step, in the order their rules need.
 */
namespace PokerNight
{
    //*************************************************************************
    public interface GameInterface
    {
        void Deal(Visibility visible);

        void DealSpitable(Visibility visible, SpitCall spitCall);

        void DealSpit();

        void DealCommunity();

        void PickCard(SelectionType type, int minCount, int maxCount);

        void Ante(AnteType type);

        void Showdown(ShowdownType winType);

        void HandOver();

        void BurnCard();

        void Bet(BetType betType, bool bringIn);

        void PlayerOut(Player player);

        void DealExtra(Player player);

        void SetWilds(params Card[] newWilds);
    }
}
