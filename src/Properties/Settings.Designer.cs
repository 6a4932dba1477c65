using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;

namespace Dalnelio.WebFillerLite.UI.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0, 0")]
        public Point DefaultWindowsLocation
        {
            get
            {
                return (Point)this["DefaultWindowsLocation"];
            }
        }

        [ApplicationScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1024, 768")]
        public Size DefaultWindowsSize
        {
            get
            {
                return (Size)this["DefaultWindowsSize"];
            }
        }
    }
}
