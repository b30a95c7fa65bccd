/*
 * XML serialization model for an ad feed: a feed root with image and video provider names plus
 * adProviderEntries/entry items, each holding an id attribute, an integer active flag and fallback
 * names.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlRoot("feed")]
public class AdInfo
{
	[XmlElement("mainImageAdProvider")]
	public string mainImageAdProvider;

	[XmlElement("mainVideoAdProvider")]
	public string mainVideoAdProvider;

	[XmlArray("adProviderEntries")]
	[XmlArrayItem("entry")]
	public List<AdInfoEntry> entrys = new List<AdInfoEntry>();
}

public class AdInfoEntry
{
	[XmlAttribute("id")]
	public string id;

	[XmlElement("active")]
	public int active;
	
	[XmlElement("imageAdFallback")]
	public string imageAdFallback;

	[XmlElement("videoAdFallback")]
	public string videoAdFallback;
}
