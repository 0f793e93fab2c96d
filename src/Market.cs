/// <summary>
/// Picks between two app stores: Google Play and Amazon.
/// </summary>
public enum Market {
	GooglePlay,
	Amazon
}
