/*
 * Makes challenge strings that change once a minute and checks them. Each challenge is
 * Hash.ComputeSha256Hash applied to a fixed seed, or to a caller's salt, followed by the UTC time
 * shifted by an offset and cut to the minute. Validation rebuilds the value for the current and
 * the previous minute and accepts a match with either. Both sides must therefore use the same seed
 * or salt and roughly agree on the clock.
 */
using System;

namespace CropRecordsPCL.Helper
{
	public class Challenge
	{
		public Challenge()
		{
		}

		public static string GenerateTimeBasedChallenge()
		{
			return GenerateTimeBasedChallenge(new TimeSpan(0));
		}

		public static string GenerateTimeBasedChallenge(string salt)
		{
			return GenerateTimeBasedChallenge(new TimeSpan(0), salt);
		}

		public static string GenerateTimeBasedChallengeOneMinuteAgo()
		{
			return GenerateTimeBasedChallenge(new TimeSpan(0, -1, 0));
		}

		public static string GenerateTimeBasedChallengeOneMinuteAgo(string salt)
		{
			return GenerateTimeBasedChallenge(new TimeSpan(0, -1, 0), salt);
		}

		public static string GenerateTimeBasedChallenge(TimeSpan ts)
		{
			string seed = "CHALLENGE_SEED_PLACEHOLDER";

			DateTime utc = DateTime.UtcNow;
			utc = utc.Add(ts);

			// The time part is the year, then month, day, hour and minute as two digits each, so
			// seconds are ignored.
			return Hash.ComputeSha256Hash(seed + utc.Year.ToString() + utc.Month.ToString("00") + utc.Day.ToString("00") + utc.Hour.ToString("00") + utc.Minute.ToString("00"));
		}

		public static string GenerateTimeBasedChallenge(TimeSpan ts, string salt)
		{
			DateTime utc = DateTime.UtcNow;
			utc = utc.Add(ts);

			return Hash.ComputeSha256Hash(salt + utc.Year.ToString() + utc.Month.ToString("00") + utc.Day.ToString("00") + utc.Hour.ToString("00") + utc.Minute.ToString("00"));
		}

		/// <summary>
		/// A challenge made at any moment of one minute is accepted until the end of the next
		/// minute, that is for between one and two minutes.
		/// </summary>
		public static bool isChallengeValid(string challenge)
		{
			string c1 = Challenge.GenerateTimeBasedChallenge();

			if (challenge == c1)
			{
				return true;
			}

			string c2 = Challenge.GenerateTimeBasedChallengeOneMinuteAgo();

			if (challenge == c2)
			{
				return true;
			}

			return false;
		}

		public static bool isChallengeValid(string challenge, string salt)
		{
			string c1 = Challenge.GenerateTimeBasedChallenge(salt);

			if (challenge == c1)
			{
				return true;
			}

			string c2 = Challenge.GenerateTimeBasedChallengeOneMinuteAgo(salt);

			if (challenge == c2)
			{
				return true;
			}

			return false;
		}
	}
}
