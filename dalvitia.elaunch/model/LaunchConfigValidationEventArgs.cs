using System;

namespace dalvitia.elaunch.model {
    /// <summary>
    /// Describes one fault found when a launch configuration is validated.
    /// </summary>
    public class LaunchConfigValidationEventArgs : EventArgs {
        private string property;
        private ValidationErrorType error;

        /// <summary>
        /// Creates the event arguments.
        /// </summary>
        /// <param name="property">Name of the faulty property</param>
        /// <param name="error">The kind of fault</param>
        public LaunchConfigValidationEventArgs(string property, ValidationErrorType error) {
            this.property = property;
            this.error = error;
        }

        /// <summary>
        /// Gets the name of the faulty property.
        /// </summary>
        public string Property {
            get { return property; }
        }

        /// <summary>
        /// Gets the kind of fault.
        /// </summary>
        public ValidationErrorType Error {
            get { return error; }
        }
    }
}
