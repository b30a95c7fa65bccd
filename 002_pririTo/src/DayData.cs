/*
 * The XML shape is <DayData><dayInfo day="..."/></DayData>: one dayInfo element whose day value is
 * an attribute.
 */
using System.Xml.Serialization;

[XmlRootAttribute("DayData")]
public class DayData
{
    [XmlElementAttribute("dayInfo")]
    public DayInfo dayInfo = new DayInfo();
}

public class DayInfo
{
    [XmlAttribute("day")]
    public string day;
}
