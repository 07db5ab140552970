/*
 * Exposes three switches from the application's saved settings through IOption, telling readers
 * whether to output force values for the Ultra, Digital and other cases.
 */
using Agilent.B1500.MdmFileConversion.Common;

namespace Agilent.B1500.MdmFileConversion.MdmFileConverter
{
    public class SettingsOption : IOption
    {
        public SettingsOption()
        {
            
        }
        /// <summary>
        /// Each getter reads the setting on every access, so a change to the saved settings shows
        /// up on the next read.
        /// </summary>
        public bool OutputForceValueUltra
        {
            get { return Properties.Settings.Default.OutputForceValueUltra; }
        }

        public bool OutputForceValueDigital
        {
            get { return Properties.Settings.Default.OutputForceValueDigital; }
        }

        public bool OutputForceValueOthers
        {
            get { return Properties.Settings.Default.OutputForceValueOthers; }
        }
    }
}
