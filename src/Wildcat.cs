/*
 * Plays one hand as a fixed script, one parent request per NextState call. The hand runs: blinds,
 * two down cards and a BLIND_LEFT bet, then a burn, three community cards and a bet. Two rounds
 * follow, each of a burn, one community card and a bet. It ends with a REPLACE pick, a last bet, a
 * HIGH showdown and HandOver.
 */
namespace PokerNight
{
	public class Wildcat : BaseGame
	{
		public Wildcat(GameInterface newParent, params Card[] wilds)
			: base(newParent)
		{
			parent.SetWilds(wilds);
			doneDiscarding = false;
		}

		public override void NextState()
		{
			switch (++currentState)
			{
				case 0:
					parent.Ante(AnteType.BLINDS); 
					break;
				case 1:
					parent.Deal(Visibility.DOWN);
					break;
				case 2:
					parent.Deal(Visibility.DOWN);
					break;
				case 3:
					parent.Bet(BetType.BLIND_LEFT, false);
					break;
				case 4:
					parent.BurnCard();
					break;
				case 5:
					parent.DealCommunity(); 
					break;
				case 6:
					parent.DealCommunity(); 
					break;
				case 7:
					parent.DealCommunity(); 
					break;
				case 8:
					parent.Bet(BetType.DEALER_LEFT, false); 
					break;
				case 9:
					parent.BurnCard();
					break;
				case 10:
					parent.DealCommunity();
					break;
				case 11:
					parent.Bet(BetType.DEALER_LEFT, false);
					break;
				case 12:
					parent.BurnCard();
					break;
				case 13:
					parent.DealCommunity();
					break;
				case 14:
					parent.Bet(BetType.DEALER_LEFT, false);
					break;
				case 15:
					parent.PickCard(SelectionType.REPLACE, 0, 2);
					// doneDiscarding starts false in the constructor and becomes true in the same
					// call that issues the pick request.
					doneDiscarding = true;
					break;
				case 16:
					parent.Bet(BetType.DEALER_LEFT, false);
					break;
				case 17:
					parent.Showdown(ShowdownType.HIGH);
					break;
				case 18:
					parent.HandOver();
					break;
			}
		}
	}
}
