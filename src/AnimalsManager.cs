using System.Collections.Generic;

/// <summary>
/// The baby animals of the spaceship room.
/// </summary>
public class AnimalsManager {
	private List<Animal> animals;

	public AnimalsManager(List<Animal> animals)
	{
		this.animals = animals;
	}

	public List<Animal> GetAllAnimals()
	{
		return animals;
	}

	public Animal GetAnimal(AnimalType animalType)
	{
		return animals.Find(animal => animal.AnimalType == animalType);
	}
}
