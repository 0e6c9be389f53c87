/// <summary>
/// Lists three tracking parameters as enum constants: GameID, TileID and On, valued 0 to 2.
/// </summary>
public enum CsTrackingParams {
	GameID,
	TileID,
	On
}
