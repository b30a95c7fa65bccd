using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace pririTo {
    /// <summary>
    /// Easy xml data to binding utility. Parse .xml files directly into c# objects. No need to use twice as much code!
    /// </summary>
    /// <typeparam name="T">Any custom class</typeparam>
    public class ParseXml<T> where T : class, new(){

        /// <summary>
        /// Turns off DTD processing and external resolution so XML input cannot load outside
        /// entities. Malformed XML throws; the result is null if it does not deserialize to T.
        /// </summary>
        public T parse(string xmlString) {
            // This instance is discarded; the return value comes only from Deserialize.
            T tmp = new T();
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(new StringReader(xmlString), settings);
            tmp = serializer.Deserialize(reader) as T;
            return tmp;
        }
    }
}
