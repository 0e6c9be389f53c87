/*
 * Stores a spaceship CustomizationSet in PlayerPrefs under one key as URL-encoded data, keyed by
 * each enum's type name with the chosen value's name, and rebuilds it on load. Saving and loading
 * must agree on those keys, since loading parses each of the four enums back through its type
 * name.
 */
using VelvaVo;
using UnityEngine;
using System;
using System.Collections.Generic;

public class CustomizationSaverLoader {

	static string currentCustomizationKey = "currentCustomization";
	public static void SaveCurrentCustomization(CustomizationSet customizationSet)
	{
		Dictionary<string,string> mainDictionaryToSave = new Dictionary<string, string>();
		
		// Keys come from typeof(...).ToString(), so renaming or moving an enum changes its key and
		// older saves no longer have it, which makes loading throw.
		mainDictionaryToSave.Add(typeof(SpaceshipTopType).ToString() , customizationSet.spaceshipTopType.ToString());
		mainDictionaryToSave.Add(typeof(SpaceshipPatternType).ToString() , customizationSet.spaceshipPatternType.ToString());
		mainDictionaryToSave.Add(typeof(SpaceshipParticleType).ToString() , customizationSet.spaceshipParticleType.ToString());
		mainDictionaryToSave.Add(typeof(SpaceshipHeadType).ToString() , customizationSet.spaceshipHeadType.ToString());
		DeploymentURLEncodedData urlToSave = new DeploymentURLEncodedData();
		urlToSave.SetFromDictionary(mainDictionaryToSave);
		PlayerPrefs.SetString(currentCustomizationKey,urlToSave.ToString());
		PlayerPrefs.Save();
	}
	public static bool LoadSavedCustomizations(out CustomizationSet customizationSet)
	{
		bool returnValue;
		DeploymentURLEncodedData urlToLoad = new DeploymentURLEncodedData();
		urlToLoad.Load(PlayerPrefs.GetString(currentCustomizationKey));

		// Empty encoded data means nothing was saved: the out value is null and false is returned,
		// so callers must check the result before using the set.
		if(string.IsNullOrEmpty(urlToLoad.ToString()))
		{
			//if string is empty it meant that there is no current customisations !
			customizationSet = null;
			returnValue = false;
		}
		else 
		{
			Dictionary<string , string> mainDictonary = urlToLoad.ToDictionary();
		customizationSet = new CustomizationSet(GetEnumFromDictionary<SpaceshipTopType>(mainDictonary),
		                                                            GetEnumFromDictionary<SpaceshipPatternType>(mainDictonary),
		                                                            GetEnumFromDictionary<SpaceshipParticleType>(mainDictonary),
		                                                            GetEnumFromDictionary<SpaceshipHeadType>(mainDictonary)); 			
			returnValue = true;
		}
		return returnValue;
}

	static T GetEnumFromDictionary<T>(Dictionary<string , string> aDictionary)
	{
		//without parsing string to enum, we cant get the enum from dictionary directcly so here is the a way to do that
		return (T)Enum.Parse(typeof(T), aDictionary[typeof(T).ToString()]);
	}


}
