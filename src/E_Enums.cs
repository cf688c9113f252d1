/// <summary>
/// What a menu or stage button does; C_Button and C_ButtonMove pass it to C_UIController.ClickAction.
/// Members in the order of that switch.
/// </summary>
public enum E_Enums {
	play,
	mapButton,
	kassaButton,
	printingButton,
	USA,
	Brazil,
	England,
	France,
	Russia,
	Egypt,
	OAE,
	Tanzania,
	China,
	India,
	Japan,
	Australia,
	scaner,
	player0,
	player1,
	player2,
	dradetec,
	rate,
	quit
}
