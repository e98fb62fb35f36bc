using System;

namespace dalvitia.elaunch.model {
    /// <summary>
    /// Marks a property of Preferences as a stored user preference, with its default value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PreferenceAttribute : Attribute {
        private object defaultValue;

        /// <summary>
        /// Defines a preference.
        /// </summary>
        /// <param name="defaultValue">The value the preference takes when reset</param>
        public PreferenceAttribute(object defaultValue) {
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Gets the value the preference takes when reset.
        /// </summary>
        public object DefaultValue {
            get { return defaultValue; }
        }
    }
}
