using System.ComponentModel;
using System.Configuration;

namespace ModernView.Properties
{
    internal sealed partial class Settings
    {
        public Settings()
        {
            this.SettingsSaving += this.SettingsSavingEventHandler;
        }

        /// <summary>
        /// Mono's settings provider writes a value still at its default as an empty element, which
        /// a colour reads back as Color.Empty; assigning the value marks it to be written out.
        /// </summary>
        private void SettingsSavingEventHandler(object sender, CancelEventArgs e)
        {
            foreach (SettingsPropertyValue value in this.PropertyValues)
            {
                object current = value.PropertyValue;
                if (value.UsingDefaultValue)
                    value.PropertyValue = current;
            }
        }
    }
}
