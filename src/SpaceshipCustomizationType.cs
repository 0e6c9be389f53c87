/// <summary>
/// Lists the spaceship customization variants; Customization00 is the only one.
/// </summary>
public enum SpaceshipCustomizationType {Customization00}
