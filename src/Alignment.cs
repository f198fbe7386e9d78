//Corner of the screen where a label is displayed
public enum Alignment {
	Top_Right,
	Top_Left,
	Bottom_Right,
	Bottom_Left
}
