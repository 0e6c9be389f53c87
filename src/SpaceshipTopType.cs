/// <summary>
/// Lists the spaceship top variants; Top00 is the only one.
/// </summary>
public enum SpaceshipTopType {Top00}
