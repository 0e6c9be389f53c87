/// <summary>
/// Spaceship particle variants; their values run 0 to 2, so Particle02 equals 0.
/// </summary>
public enum SpaceshipParticleType {Particle02, Particle03, Particle04}
