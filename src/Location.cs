/// <summary>
/// Lists seven places: main menu, garage, preview, pause, mission end, quit and more games.
/// </summary>
public enum Location {
	MainMenu,
	Garage,
	Preview,
	Pause,
	MissionEnd,
	Quit,
	MoreGames
}
