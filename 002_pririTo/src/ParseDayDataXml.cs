/*
 * Reads a DayData object out of an XML string using XmlSerializer over an XmlReader.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class ParseDayDataXml{
	public ParseDayDataXml ()
	{
	}
	
	public DayData parseDayData(string xmlString)
	{
		DayData dayData = new DayData();
		
		XmlSerializer serializer = new XmlSerializer(typeof(DayData));
		TextReader tr = new StringReader(xmlString);
		XmlReaderSettings settings = new XmlReaderSettings();
		// With no resolver, external entities and DTDs referenced by the XML are not loaded.
		settings.XmlResolver = null;
		XmlReader reader = XmlReader.Create(tr, settings);

		// Malformed XML makes Deserialize throw InvalidOperationException.
		dayData = serializer.Deserialize( reader ) as DayData;
		
		return dayData;
	}
}
