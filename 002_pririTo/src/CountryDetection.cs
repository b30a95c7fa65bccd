using System;
using System.Globalization;
using UnityEngine;

// Tells its listeners the country of the device's region settings (two-letter code) on Start.
public class CountryDetection : MonoBehaviour {
	public static event Action<string> countryLoadedEvent;

	void Start () {
		if (countryLoadedEvent != null)
			countryLoadedEvent(RegionInfo.CurrentRegion.TwoLetterISORegionName);
	}
}
