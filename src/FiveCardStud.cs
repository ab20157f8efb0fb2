/*
 * Plays one hand as a fixed script: each NextState call pre-increments currentState and makes one
 * parent request. The hand runs: ante, one down and one up card, a LOW_HAND bet, then three up
 * cards each followed by a HIGH_HAND bet, then a HIGH showdown and HandOver.
 */
namespace PokerNight
{
	public class FiveCardStud : BaseGame
	{
		public FiveCardStud(GameInterface newParent, params Card[] wilds)
			: base(newParent)
		{
			parent.SetWilds(wilds);
		}

		public override void NextState()
		{
			switch (++currentState)
			{
				case 0:
					parent.Ante(AnteType.ANTE);
					break;
				case 1:
					parent.Deal(Visibility.DOWN);
					break;
				case 2:
					parent.Deal(Visibility.UP);
					break;
				case 3:
					parent.Bet(BetType.LOW_HAND, true);
					break;
				case 4:
					parent.Deal(Visibility.UP);
					break;
				case 5:
					parent.Bet(BetType.HIGH_HAND, false);
					break;
				case 6:
					parent.Deal(Visibility.UP);
					break;
				case 7:
					parent.Bet(BetType.HIGH_HAND, false);
					break;
				case 8:
					parent.Deal(Visibility.UP);
					break;
				case 9:
					parent.Bet(BetType.HIGH_HAND, false);
					break;
				case 10:
					parent.Showdown(ShowdownType.HIGH);
					break;
				case 11:
					parent.HandOver();
					break;
			}
		}
	}
}
