/*
 * Combines hash codes by multiplying the running value by 31 and adding the next code.
 */
namespace RtfPipe {
  using System;
  using System.Collections;

  internal static class HashTool {
    public static int AddHashCode(this int hash, object obj) {
      int objHash = obj != null ? obj.GetHashCode() : 0;
      // A running hash of 0 counts as the start, so the object's code is returned unchanged; for
      // example, hash 2 and object code 5 give 5 + 62 = 67.
      if (hash != 0) objHash += hash * 31;
      return objHash;
    }

    public static int AddHashCode(int hash, int objHash) {
      if (hash != 0) objHash += hash * 31;
      return objHash;
    }

    public static int ComputeHashCode(IEnumerable enumerable) {
      int hashCode = 1;
      if (enumerable == null) throw new ArgumentNullException(nameof(enumerable));
      foreach (var item in enumerable)
        hashCode = (hashCode * 31) + (item != null ? item.GetHashCode() : 0);
      return hashCode;
    }
  }
}
