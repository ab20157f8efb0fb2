/*
 * Plays one hand as a fixed script. Each NextState call advances currentState by one and makes one
 * request of the parent GameInterface. The hand runs: ante, two down cards, four up cards and a
 * last down card, with five betting rounds between them, then a CHICAGO showdown and HandOver.
 */
namespace PokerNight
{
	public class Chicago : BaseGame
	{
		public Chicago(GameInterface newParent, params Card[] wilds)
			: base(newParent)
		{
			parent.SetWilds(wilds);
		}

		public override void NextState()
		{
			// The increment happens before the switch, so case 0 runs only if currentState is -1
			// before the call. Calls after state 14 match no case.
			switch (++currentState)
			{
				case 0:
					parent.Ante(AnteType.ANTE);
					break;
				case 1:
					parent.Deal(Visibility.DOWN);
					break;
				case 2:
					parent.Deal(Visibility.DOWN);
					break;
				case 3:
					parent.Deal(Visibility.UP);
					break;
				case 4:
					parent.Bet(BetType.LOW_HAND, true);
					break;
				case 5:
					parent.Deal(Visibility.UP);
					break;
				case 6:
					parent.Bet(BetType.HIGH_HAND, false);
					break;
				case 7:
					parent.Deal(Visibility.UP);
					break;
				case 8:
					parent.Bet(BetType.HIGH_HAND, false);
					break;
				case 9:
					parent.Deal(Visibility.UP);
					break;
				case 10:
					parent.Bet(BetType.HIGH_HAND, false);
					break;
				case 11:
					parent.Deal(Visibility.DOWN);
					break;
				case 12:
					parent.Bet(BetType.HIGH_HAND, false);
					break;
				case 13:
					parent.Showdown(ShowdownType.CHICAGO);
					break;
				case 14:
					parent.HandOver();
					break;
			}
		}
	}
}
