/*
 * Validates an email address: null, empty or whitespace-only input fails at once, otherwise the
 * result is whether the regular expression finds a match.
 */
using System;
using System.Text.RegularExpressions;

namespace Pellelor.Moments.Clients.Validators
{
	public class EmailValidator
	{
		/// <summary>
		/// Validates the of an Email
		/// </summary>
		public static bool IsValid (string email)
		{
			if (String.IsNullOrWhiteSpace (email))
			{
				return false;
			}

			var expression = new Regex (@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\w+");
			return expression.IsMatch (email);
		}
	}
}
