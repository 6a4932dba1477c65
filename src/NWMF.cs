/*
 * Bit flags: each member is a distinct power of two, so several can be combined in one value.
 */
namespace Dalnelio.WebFillerLite.UI
{
    public enum NWMF
    {
        NWMF_UNLOADING = 1,
        NWMF_USERINITED = 2,
        NWMF_FIRST_USERINITED = 4,
        NWMF_OVERRIDEKEY = 8,
        NWMF_SHOWHELP = 16,
        NWMF_HTMLDIALOG = 32,
        NWMF_FROMPROXY = 64
    }
}
