/// <summary>
/// The screens that BackButtonPress keeps on its stack.
/// </summary>
public enum ScreenTypes
{
	None,
	AgeRestriction,
	Closet,
	DesignStudio,
	DollSelection,
	Eula,
	HelpScreen,
	HomeScreen,
	Privacy,
	Quit,
	ScreenShot,
	Shopping,
	DesignBoard,
	DesignBoardPopups
}
