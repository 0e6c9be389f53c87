/// <summary>
/// Lists the spaceship pattern variants; Pattern00 is the only one.
/// </summary>
public enum SpaceshipPatternType {Pattern00}
