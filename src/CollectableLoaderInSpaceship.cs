/*
 * At start, reads the saved status of every Collectable from RewardLoaderSaver and has the shared
 * RewardGeneratorInSpaceship spawn each one. Status 1 goes through GenerateCollectable, zero or
 * below through GenerateCollectableFistTime, and any other value spawns nothing. Keys must be
 * CollectableType names, or Enum.Parse throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectableLoaderInSpaceship : MonoBehaviour
{
    private RewardGeneratorInSpaceship rewardGenerator;
    private Dictionary<string, int> collectableDictionary;

    void Start()
    {
        rewardGenerator = RewardGeneratorInSpaceship.rewardGenerator;
        LoadCollectable();
    }

    private void LoadCollectable()
    {
        collectableDictionary = RewardLoaderSaver.GetInstance().GetRewardDictionary(typeof(Collectable));
        foreach (KeyValuePair<string, int> pair in collectableDictionary)
        {
            if (pair.Value == 1)
            {
                rewardGenerator.
                    GenerateCollectable((CollectableType)Enum.Parse(typeof(CollectableType), pair.Key));
            }
            else if (pair.Value <= 0)
            {
                rewardGenerator.
                    GenerateCollectableFistTime((CollectableType)Enum.Parse(typeof(CollectableType), pair.Key));
            }
        }
    }
}
