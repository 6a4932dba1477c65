using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dalnelio.WebFillerLite.Contract
{
    /// <summary>
    /// The request file that the starting program hands over; lists absent from the file stay null.
    /// </summary>
    public class Request
    {
        public string BrandingTitle { get; set; }
        public string EntryPoint { get; set; }
        public string ClientReference { get; set; }
        public string RetailerReference { get; set; }
        public List<PropertyDetail> PropertyDetails { get; set; }
        public List<string> Individuals { get; set; }
        public List<string> Organisations { get; set; }
        public List<string> BatchTitleReferences { get; set; }

        /// <summary>
        /// The file the request was read from, and is written back to.
        /// </summary>
        [XmlIgnore]
        public string FilePath { get; set; }
    }

    public class PropertyDetail
    {
        public string TitleReference { get; set; }
        public string Address { get; set; }
        public List<string> Vendors { get; set; }
        public List<string> Purchasers { get; set; }
        public List<string> Proprietors { get; set; }
    }
}
