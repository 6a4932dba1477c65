using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using Dalnelio.OnlineServices.Contract;
using Dalnelio.WebFillerLite.Contract;
using Dalnelio.WebFillerLite.Utilities;

namespace Dalnelio.WebFillerLite.Logic
{
    /// <summary>
    /// Reads the request file and writes a request back to it.
    /// </summary>
    public static class RequestManager
    {
        /// <summary>
        /// A missing file throws FileNotFoundException; bad XML throws the serializer's exception.
        /// </summary>
        public static Request ProcessRequest(string path)
        {
            Trace.WriteLine("Loading request " + path, TraceCategories.Trace);
            Request request;
            using (FileStream stream = File.OpenRead(path))
            {
                request = (Request)new XmlSerializer(typeof(Request)).Deserialize(stream);
            }
            request.FilePath = path;
            return request;
        }

        public static void SaveRequest(Request request)
        {
            Trace.WriteLine("Saving request " + request.FilePath, TraceCategories.Trace);
            File.WriteAllText(request.FilePath, SerializationHelper.Serialize(request));
        }
    }
}
