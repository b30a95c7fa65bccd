/*
 * Deserializes an AdInfo object from an XML string using XmlSerializer over an XmlReader.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class ParseAdInfoXml{
	public ParseAdInfoXml ()
	{
	}
	
	public AdInfo parseAdInfo(string xmlString)
	{
		AdInfo adInfo = new AdInfo();
		
		XmlSerializer serializer = new XmlSerializer(typeof(AdInfo));
		TextReader tr = new StringReader(xmlString);
		XmlReaderSettings settings = new XmlReaderSettings();
		// With no resolver, the reader does not fetch external entities or DTDs that the XML
		// refers to.
		settings.XmlResolver = null;
		XmlReader reader = XmlReader.Create(tr, settings);

		// Malformed XML throws here.
		adInfo = serializer.Deserialize( reader ) as AdInfo;
		
		return adInfo;
	}
}
