namespace ScannerDataViewer.Properties {
    
    internal sealed partial class Settings {
        
        public Settings() {
            // Mono saves a user setting that still holds its default value as an empty value, which
            // reads back as the type's empty value (a colour with nothing in it). Setting each one
            // to its own value before saving makes Mono write the value out.
            this.SettingsSaving += delegate {
                foreach (global::System.Configuration.SettingsProperty property in this.Properties) {
                    if (property.Attributes[typeof(global::System.Configuration.UserScopedSettingAttribute)] != null) {
                        this[property.Name] = this[property.Name];
                    }
                }
            };
        }
    }
}
