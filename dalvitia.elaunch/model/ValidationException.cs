using System;

namespace dalvitia.elaunch.model {
    /// <summary>
    /// Thrown when stored configurations hold a value that cannot be used.
    /// </summary>
    public class ValidationException : Exception {
        /// <summary>
        /// Creates the exception with the specified message.
        /// </summary>
        /// <param name="message">What is wrong</param>
        public ValidationException(string message) : base(message) {
        }
    }
}
