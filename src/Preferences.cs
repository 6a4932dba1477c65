/*
 * Keys for stored user preferences such as credentials, window geometry and state, menu width and
 * version, usable wherever Settings takes an Enum key.
 */
namespace Dalnelio.WebFillerLite.UI
{
    public enum Preferences
    {
        Username,
        Password,
        InstallationDirectory,
        WindowState,
        WindowWidth,
        WindowHeight,
        WindowPositionX,
        WindowPositionY,
        MenuWidth,
        Version,
        LastMatterReference
    }
}
