/*
 * Static string-to-string dictionaries, one per suffix, plus langList, which maps an int to such a
 * dictionary; all start empty.
 */
using System.Collections.Generic;


[System.Serializable]
public static class btnNamesDef
{
	public static Dictionary<string, string> btnNames_en = new Dictionary<string, string>();
	public static Dictionary<string, string> btnNames_de = new Dictionary<string, string>();
    public static Dictionary<int,Dictionary<string, string> > langList = new Dictionary<int, Dictionary<string, string> >();
}
