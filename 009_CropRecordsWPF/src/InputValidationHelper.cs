/*
 * Regex checks for typed input. ValidateInput combines them through flags: empty text is decided
 * by the EmptyString flag alone. Otherwise the int, double and pair checks run for each flag that
 * is set, AllowExtraSpaces picks the variant that permits surrounding whitespace, and the first
 * check that passes accepts the text.
 */
using System;
using System.Text.RegularExpressions;

namespace CropRecordsWPF
{
	public static class InputValidationHelper
	{
		public static bool ValidateInput(string text, InputValidationType inputValidationType)
		{
			if (text == "")
			{
				return inputValidationType.HasFlag(InputValidationType.EmptyString);
			}

			// The flags are independent, so Int | Double accepts either form. For example, "2.5"
			// fails IsInt and then passes IsDouble.
			if (inputValidationType.HasFlag(InputValidationType.Int))
			{
				if (inputValidationType.HasFlag(InputValidationType.AllowExtraSpaces))
				{
					if (IsIntAllowSpaces(text))
					{
						return true;
					}				
				}
				else
				{
					if (IsInt(text))
					{
						return true;
					}
				}
			}

			if (inputValidationType.HasFlag(InputValidationType.Double))
			{
				if (inputValidationType.HasFlag(InputValidationType.AllowExtraSpaces))
				{
					if (IsDoubleAllowSpaces(text))
					{
						return true;
					}
				}
				else
				{
					if (IsDouble(text))
					{
						return true;
					}
				}
			}

			if (inputValidationType.HasFlag(InputValidationType.CommaSeparatedLetterNumberPairs))
			{
				if (inputValidationType.HasFlag(InputValidationType.AllowExtraSpaces))
				{
					if (IsListOfNumberLetterPairsAllowSpaces(text))
					{
						return true;
					}
				}
				else
				{
					if (IsListOfNumberLetterPairs(text))
					{
						return true;
					}
				}
			}

			return false;
		}

		public static bool IsInt(string text)
		{
			return Regex.Match(text, "^(\\+|-)?\\d+$").Success;
		}

		public static bool IsIntAllowSpaces(string text)
		{
			return Regex.Match(text, @"^\s*(\+|-)?\d+\s*$").Success;
		}

		/// <summary>
		/// Only a leading minus is allowed, and any point needs digits on both sides: "-1.5" and
		/// "3" pass, while "+1", ".5" and "1." fail.
		/// </summary>
		public static bool IsDouble(string text)
		{
			return Regex.Match(text, @"^-?\d+(\.\d+)?$").Success;
		}

		public static bool IsDoubleAllowSpaces(string text)
		{
			return Regex.Match(text, @"^\s*-?\d+(\.\d+)?\s*$").Success;
		}

		public static bool IsIntOrDouble(string text)
		{
			return Regex.Match(text, @"^-?\d+(\.\d+)?$").Success;

		}



		public static bool IsListOfNumbers(string text)
		{
			// Accepts an empty string or a lone digit, a single signed number such as ".5" or
			// "3.", or comma-separated numbers with at most one space after each comma, such as
			// "1.5, -2,3".
			return Regex.Match(text, @"^((\d?)|(([-+]?\d+\.?\d*)|([-+]?\d*\.?\d+))|(([-+]?\d+\.?\d*\,\ ?)*([-+]?\d+\.?\d*))|(([-+]?\d*\.?\d+\,\ ?)*([-+]?\d*\.?\d+))|(([-+]?\d+\.?\d*\,\ ?)*([-+]?\d*\.?\d+))|(([-+]?\d*\.?\d+\,\ ?)*([-+]?\d+\.?\d*)))$").Success;
		}

		public static bool IsListOfIntegers(string text)
		{
			return Regex.Match(text, @"^([-+]?\d+(,[-+]?\d+)*)$").Success;
		}

		public static bool IsListOfIntegersAllowSpaces(string text)
		{
			return Regex.Match(text, @"^(\s*[-+]?\d+(,\s*[-+]?\d+\s*)*)$").Success;
		}

		public static bool IsListOfNumberLetterPairs(string text)
		{
			// Each item is one digit followed by any one non-digit character, so "1a,2b" and "3 "
			// pass, while "12a" fails.
			return Regex.Match(text, @"^(\d\D(,\d\D)*)$").Success;
		}

		public static bool IsListOfNumberLetterPairsAllowSpaces(string text)
		{
			return Regex.Match(text, @"^(\s*\d\D(,\s*\d\D\s*)*)$").Success;
		}
	}
}
