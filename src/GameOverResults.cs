/*
 * A static store of the opponent's remaining and maximum HP, readable from anywhere. The maximum
 * starts at 100 and the remaining HP at 0.
 */
using UnityEngine;


public static class GameOverResults {
	static int _opponentHPLeft;
	static int _maxOpponentHP = 100;

	public static int MaxOpponenetHP
	{
		set{
			_maxOpponentHP = value;
		}
		get{
			return(_maxOpponentHP);
		}
	}

	public static int OpponentHPLeft
	{
		set{
			_opponentHPLeft = value;
		}
		get{
			return(_opponentHPLeft);
		}
	}
}
