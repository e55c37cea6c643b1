/*
 * Holds one contact card's fields as strings and moves them to and from a simple vCard text file.
 * LoadFromFile parses a file whose first and last lines are exactly BEGIN:VCARD and END:VCARD,
 * filling only the fields whose tags it recognises. Export writes the same tags back. A street
 * with line breaks is written in a quoted-printable form, and LoadFromFile strips its soft-break
 * markers again, so a multi-line street survives a round trip. The name helpers split FullName on
 * spaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CropRecordsPCL.Helper
{
    public class CRVCF
	{
		/// <summary>
		/// Every field starts as an empty string, which Export treats as absent.
		/// </summary>
		public CRVCF()
		{
			FullName = "";
			Company = "";
			Cellular = "";
			HomePhone = "";
			WorkPhone = "";
			Fax = "";
			Street = "";
			City = "";
			Province = "";
			PostalCode = "";
			Country = "";
			Email = "";
		}
		public void LoadFromFile(string filepath)
		{
			List<string> lines = new List<string>();
			using (StreamReader sr = new StreamReader(filepath))
			{
				string line;
				while ((line = sr.ReadLine()) != null)
				{
					lines.Add(line);
				}
			}

			// If those two markers are not the outer lines, nothing is changed and every field
			// keeps its previous value.
			if (lines.Count > 1)
			{
				string bgnTag = lines[0];
				string endTag = lines[lines.Count -1];
				if ((bgnTag == "BEGIN:VCARD") && (endTag == "END:VCARD"))
				{
					for (int i = 1; i < lines.Count -1; i++)
					{
						string lineValue = lines[i];
						// The tag is the text before the first colon. The value is taken by
						// Substring past the tag and its colon, so colons inside the value are
						// kept: FN:A:B gives A:B.
						string[] splitStrings = lineValue.Split(':');
						string Name = splitStrings[0];

						switch (Name)
						{
							case "FN":
								if (splitStrings.Length > 1)
									FullName = lineValue.Substring(3);
								break;
							case "ORG":
								if (splitStrings.Length > 1)
									Company = lineValue.Substring(4);
								break;
							case "TEL;HOME;VOICE":
								if (splitStrings.Length > 1)
									HomePhone = lineValue.Substring(15);
								break;
							case "TEL;CELL;VOICE":
								if (splitStrings.Length > 1)
									Cellular = lineValue.Substring(15);
								break;
							case "TEL;WORK;VOICE":
								if (splitStrings.Length > 1)
									WorkPhone = lineValue.Substring(15);
								break;
							case "TEL;WORK;FAX":
								if (splitStrings.Length > 1)
									Fax = lineValue.Substring(13);
								break;
							case "ADR;WORK;PREF":
								if (splitStrings.Length > 1)
								{
									// Skips ADR;WORK;PREF: and needs exactly seven parts separated
									// by semicolons, the first two ignored. For example, ;;1 Main
									// St;Town;ON;K1A;CA fills Street through Country. Any other
									// part count leaves the address unchanged.
									string[] addrStrings = lineValue.Substring(14).Split(';');
									if (addrStrings.Length == 7)
									{
										Street = addrStrings[2];
										City = addrStrings[3];
										Province = addrStrings[4];
										PostalCode = addrStrings[5];
										Country = addrStrings[6];
									}
								}
								break;
							case "ADR;WORK;PREF;ENCODING=QUOTED-PRINTABLE":
								if (splitStrings.Length > 1)
								{
									string longline = lineValue.Substring(40);
									// A line ending in the soft-break marker continues on the next
									// line, which is joined with Environment.NewLine. Advancing i
									// makes the outer loop skip the consumed lines, and an empty
									// line ends the joining.
									while (longline.EndsWith("=0D=0A="))
									{
										if (i < lines.Count - 1)
										{
											i+=1;
											string nextpart = lines[i];
											if (nextpart != "")
												longline = longline + Environment.NewLine + nextpart;
											else
												break;
										}
										else
											break;
									}
									// Removing the markers leaves the joined newlines inside the
									// street.
									string[] addrStrings = ReverseQuotedPrintable(longline).Split(';');
									if (addrStrings.Length == 7)
									{
										Street = addrStrings[2];
										City = addrStrings[3];
										Province = addrStrings[4];
										PostalCode = addrStrings[5];
										Country = addrStrings[6];
									}
								}
								break;

							case "EMAIL;PREF;INTERNET":
								if (splitStrings.Length > 1)
									Email = lineValue.Substring(20);
								break;


						}
					}
				}
			}

		}

		public void Export(string filepath)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("BEGIN:VCARD");
			sb.AppendLine("VERSION:2.1");
			if (FullName != "")
            {
				string fn = FullName;
				sb.AppendLine(string.Format("FN:{0}", fn));
			}
			if (Company !="")
				sb.AppendLine(string.Format("ORG:{0}", Company));
			if (HomePhone != "")
				sb.AppendLine(string.Format("TEL;HOME;VOICE:{0}", HomePhone));
			if (Cellular != "")
				sb.AppendLine(string.Format("TEL;CELL;VOICE:{0}", Cellular));
			if (WorkPhone != "")
				sb.AppendLine(string.Format("TEL;WORK;VOICE:{0}", WorkPhone));
			if (Fax != "")
				sb.AppendLine(string.Format("TEL;WORK;FAX:{0}", Fax));

			// Only a multi-line Street is encoded, and the address line is written even when every
			// address field is empty.
			if (Street.Contains(Environment.NewLine))
				sb.AppendLine(string.Format("ADR;WORK;PREF;ENCODING=QUOTED-PRINTABLE:;;{0};{1};{2};{3};{4}", QuotedPrintable(Street), City, Province, PostalCode, Country));
			else
				sb.AppendLine(string.Format("ADR;WORK;PREF:;;{0};{1};{2};{3};{4}", Street, City, Province, PostalCode, Country));
			if (Email != "")
				sb.AppendLine(string.Format("EMAIL;PREF;INTERNET:{0}", Email));
			sb.AppendLine("END:VCARD");
			File.WriteAllText(filepath, sb.ToString());
		}
		private string QuotedPrintable(string str)
		{
			// Each newline becomes the marker plus a real line break, which LoadFromFile reads
			// back as separate lines and rejoins.
			return str.Replace(Environment.NewLine, "=0D=0A=\r\n");
		}
		private string ReverseQuotedPrintable(string str)
		{
			return str.Replace("=0D=0A=", "");
		}
		public string GetFirstName()
		{
			string rv= "";
			string[] splitStrings = FullName.Split(' ');
			// Split always returns at least one element, so an empty FullName gives an empty first
			// name.
			if (splitStrings.Length != 0)
				rv = splitStrings[0];
			return rv;
		}
		public string GetLastName()
		{
			string rv = "";
			string[] splitStrings = FullName.Split(' ');
			// Returns everything after the first space-separated word. Ann Lee Smith gives Lee
			// Smith, and a single word gives an empty string.
			if (splitStrings.Length == 2)
				rv = splitStrings[1];
			else if (splitStrings.Length > 2)
            {
				string[] splitNames = new string[splitStrings.Length - 1];
				Array.Copy(splitStrings, 1, splitNames, 0, splitStrings.Length - 1);
				rv = string.Join(" ", splitNames);
				
			}
			return rv;
		}
		public string FullName { get; set; }
        public string Company { get; set; }
        public string Cellular { get; set; }
		public string HomePhone { get; set; }
		public string WorkPhone { get; set; }
		public string Fax { get; set; }

		public string Street { get; set; }
		public string City { get; set; }
		public string Province { get; set; }
		public string PostalCode { get; set; }
		public string Country { get; set; }

		public string Email { get; set; }

	}
}
