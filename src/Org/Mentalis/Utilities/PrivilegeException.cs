using System;

namespace Org.Mentalis.Utilities
{
	/// <summary>
	/// The <b>PrivilegeException</b> is thrown when an error occurs while enabling or disabling a privilege.
	/// </summary>
    public class PrivilegeException : System.Exception
    {
        /// <summary>
        /// Initializes a new instance of the <b>PrivilegeException</b> class.
        /// </summary>
        public PrivilegeException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <b>PrivilegeException</b> class.
        /// </summary>
        /// <param name="message">A message that describes the exception.</param>
        public PrivilegeException(string message) : base(message)
		{
        }
	}
}
