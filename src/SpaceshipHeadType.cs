/// <summary>
/// Lists the spaceship head variants; Head00 is the only one.
/// </summary>
public enum SpaceshipHeadType {Head00}
