/*
 * Codes for judging a player action: Ok accepts it, and each other value names a specific
 * condition about turn, hand, cards or runs.
 */
namespace VelteVio.Scala40
{
	public enum ActionValidity
	{
		/// <summary>
		/// Ok is zero, so a default-initialized ActionValidity reads as accepted.
		/// </summary>
		Ok = 0,
		IncompleteAction = 1,
		NotYourTurn = 2,
		WrongTurnPhase = 3,
		CardNotInYourHand = 4,
		InvalidRun = 5,
		CannotAttach = 6,
		EmptyStock = 7,
		EmptyWaste = 8,
		HandNotEmpty = 9,
		MustDiscardToClose = 10,
		MustIncludeTopWaste = 11,
		NoCardSelected = 12,
		PickWasteNeedsPlay = 13,
		GameStarted = 14,
		MustDrawFirst = 15,
		CannotDiscardMultipleCards = 16,
		CannotDiscardAttachingCard = 17,
		CannotOpen = 18,
		MustOpen = 19,
		PickUpNeedsOpened = 20,
		AttachNeedsOpened = 21,
		CompositeAction = 22,
		CannotCloseFirstTurn = 23,
		NeedsJokerReplacement = 24,
		MustPlayPickedJoker = 25
	}	
}
