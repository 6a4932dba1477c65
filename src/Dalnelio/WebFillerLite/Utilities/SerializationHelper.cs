using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Dalnelio.WebFillerLite.Utilities
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Returns the object as XML text, declared as UTF-8 since the callers write it to files so.
        /// </summary>
        public static string Serialize(object value)
        {
            using (StringWriter writer = new Utf8StringWriter())
            {
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                return writer.ToString();
            }
        }

        private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }
    }
}
