/*
 * Extension helpers for stacks, nested token groups and lists.
 */
namespace RtfPipe {
  using System;
  using System.Collections.Generic;

  internal static class Utils {
    public static T PeekOrDefault<T>(this Stack<T> stack) {
      // An empty stack gives the default value instead of the exception Peek would throw.
      if (stack.Count < 1) return default;
      return stack.Peek();
    }

    public static IEnumerable<IToken> Flatten(this Group group, Func<Group, bool> predicate) {
      foreach (var token in group.Contents) {
        if (token is Group subgroup) {
          // A subgroup that fails the predicate is skipped with all its contents; one that passes
          // is flattened recursively, so only non-group tokens come out, in their original order.
          if (!predicate(subgroup)) continue;
          foreach (var flattened in Flatten(subgroup, predicate))
            yield return flattened;
        } else {
          yield return token;
        }
      }
    }

    public static int IndexOf<T>(this IEnumerable<T> items, Func<T, bool> predicate) {
      int i = 0;
      foreach (var item in items) {
        if (predicate(item)) return i;
        i += 1;
      }
      // -1 means no item matched.
      return -1;
    }

    public static void RemoveWhere<T>(this IList<T> items, Func<T, bool> predicate) {
      int i = 0;
      while (i < items.Count) {
        if (predicate(items[i])) {
          items.RemoveAt(i);
          // After RemoveAt the next item moves down into index i, so i is not advanced.
          continue;
        }
        i += 1;
      }
    }
  }
}
