namespace Dalnelio.WebFillerLite.Contract
{
    /// <summary>
    /// The command-line arguments, filled by Parser from /name:value and /name switches.
    /// </summary>
    public class ApplicationArguments
    {
        public string RequestPath { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool Debug { get; set; }
        public bool Test { get; set; }
    }
}
