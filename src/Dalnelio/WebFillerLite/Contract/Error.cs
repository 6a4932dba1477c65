namespace Dalnelio.WebFillerLite.Contract
{
    /// <summary>
    /// A fatal error as shown to the user and written to Error.xml.
    /// </summary>
    public class Error
    {
        public string Description { get; set; }
        public string Detail { get; set; }
    }
}
