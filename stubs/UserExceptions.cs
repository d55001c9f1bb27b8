// Stand-in for the HMI host's BelneVel.UserExceptions assembly.
using System;

namespace BelneVel.UserExceptions
{
	/// <summary>
	/// An error whose message is shown to the operator
	/// </summary>
	public class UserException : Exception
	{
		/// <summary>
		/// Constructor with the message for the operator
		/// </summary>
		public UserException(string message) : base(message)
		{
		}
	}
}
