/*
 * Maps UserType enum values to their stored string literals and back through two frozen
 * dictionaries. GetLiteral indexes the literal table and throws KeyNotFoundException for a value
 * it lacks. IsValid answers by a key lookup in the reverse table.
 */
using System.Collections.Frozen;

namespace CropRecordsPCL.Models.Login.UserData;

public static class UserType {
	public enum Values {
		Farmer,
		Consultant,
	}

	static FrozenDictionary<UserType.Values, string> UserTypeLiterals { get; }

	static FrozenDictionary<string, UserType.Values> UserTypeReverseLookup { get; }

	public static bool IsValid(string type) {
		return UserTypeReverseLookup.ContainsKey(type);
	}

	public static string GetLiteral(UserType.Values type) {
		return UserTypeLiterals[type];
	}

	/// <summary>
	/// Each access looks the literal up again rather than caching it.
	/// </summary>
	public static string Farmer    => GetLiteral(UserType.Values.Farmer);
	public static string Consultant => GetLiteral(UserType.Values.Consultant);
}
