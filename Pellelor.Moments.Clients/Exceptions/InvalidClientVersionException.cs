/*
 * Declares an Exception subclass whose three constructors pass any message and inner exception
 * straight to the base class.
 */
using System;

namespace Pellelor.Moments.Clients.Exceptions {
    public class InvalidClientVersionException : Exception {
        public InvalidClientVersionException() {
        }

        public InvalidClientVersionException(String message)
            : base(message) {
        }

        /// <summary>
        /// Keeps the underlying exception as InnerException.
        /// </summary>
        public InvalidClientVersionException(String message, Exception innerException)
            : base(message, innerException) {
        }
    }
}
