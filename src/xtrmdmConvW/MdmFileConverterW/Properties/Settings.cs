/*
 * Application-scoped, read-only flags read from the application config, defaulting Ultra and
 * Digital to false and Others to true; Default is the shared instance.
 */
using System.Configuration;

namespace Agilent.B1500.MdmFileConversion.MdmFileConverter.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static readonly Settings Default = new Settings();

        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool OutputForceValueUltra
        {
            get { return (bool)this["OutputForceValueUltra"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("False")]
        public bool OutputForceValueDigital
        {
            get { return (bool)this["OutputForceValueDigital"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("True")]
        public bool OutputForceValueOthers
        {
            get { return (bool)this["OutputForceValueOthers"]; }
        }
    }
}
