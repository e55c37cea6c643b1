/*
 * Extension and static helpers for ordering, comparing and summarising lists. Several orderings
 * build a string key for each item so that plain string order follows numeric order: one pads a
 * leading "(n)" number to twelve digits, and another pads every digit run to the longest run in
 * the set. Others sort on the first number found in the text. The comparison helpers treat lists
 * as sets, or as point sets with a tolerance, and the three statistics helpers differ in divisor
 * and in how they handle zero or one values.
 */
using CropRecordsPCL.GIS;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Helper;

public static class ListHelper
{
    private static readonly Random random = new();

    /// <summary>
    /// Fisher–Yates shuffle: as n counts down from the end, each slot swaps with a random index in
    /// 0..n, so every order is equally likely. All calls share one Random instance.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        var n = list.Count;
        while (n > 1)
        {
            n--;
            var k = random.Next(n + 1);
            var value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
    public static void Sort<T>(this List<T> list, string columnName)
    {
        // columnName must name a public instance property of T, and that property's value must not
        // be null, because both are dereferenced in every comparison.
        var propertyInfo = typeof(T).GetProperty(columnName);
        list.Sort((t1, t2) => StringLogicalComparer.Compare(
            propertyInfo.GetValue(t1).ToString(), // value 1
            propertyInfo.GetValue(t2).ToString())); // value 2
    }
    public static IOrderedEnumerable<T> OrderByParenthesizedNumberThenAlphaNumeric<T>(this IEnumerable<T> source, Func<T, string> selector)
    {
        return source.OrderBy<T, string>((x) => ToComparableParenthesizedNumberString(selector(x)));
    }
    /// <summary>
    /// Key example: "(3) Plot B" gives "000000000003 Plot B", while "Plot B", with no leading
    /// number, gives "002147483647 Plot B" from int.MaxValue, so unnumbered items sort after
    /// numbered ones. Padding to 12 digits makes string order match numeric order.
    /// </summary>
    public static string ToComparableParenthesizedNumberString(this string value)
    {
        var v = value.Trim();
        var index = v.CompareWithParenthesizedNumber();
        var comparableParenthesizedNumberString = Regex.Replace("" + index, @"\d+", m => m.Value.PadLeft(12, '0'));
        string text;
        if (index != int.MaxValue)
        {
            text = v[(v.IndexOf(")", StringComparison.Ordinal) + 1)..];
        }
        else
        {
            text = value;
        }
        var comparableString = text;
        return comparableParenthesizedNumberString + " " + comparableString.Trim();
    }
    /// <summary>
    /// Returns the integer between a leading "(" and the first ")", such as 12 for "(12)abc". It
    /// returns int.MaxValue when the text does not start with "(", has no ")", or has no parsable
    /// integer inside, as with "(a)".
    /// </summary>
    public static int CompareWithParenthesizedNumber(this string value)
    {
        var getIndex = value.IndexOf(")", StringComparison.Ordinal);
        if (value.StartsWith("(") && getIndex > 0 && int.TryParse(value[1..getIndex], out int index))
        {
            return index;
        }
        return int.MaxValue;
    }
    public static IOrderedEnumerable<T> OrderByAlphaNumeric<T>(this IEnumerable<T> source, Func<T, string> selector)
    {
        // Every digit run in every item is left-padded to the length of the longest run anywhere
        // in source, so "a2" and "a10" become "a02" and "a10" and sort in numeric order. If no
        // item has digits, Max over an empty sequence of int? gives null and the width is 0.
        // source is enumerated here and again when the result is enumerated.
        int max = source.SelectMany(i => Regex.Matches(selector(i), @"\d+").Cast<Match>().Select(m => (int?)m.Value.Length)).Max() ?? 0;

        return source.OrderBy<T, string>((i) => Regex.Replace(selector(i), @"\d+", m => m.Value.PadLeft(max, '0')));
    }
    public static bool AreListsEqual(List<string> list1, List<string> list2)
    {
        // Compares the lists as sets, ignoring order and repeats, so ["a","a","b"] equals
        // ["b","a"].
        var itemsInList1NotInList2 = list1.Except(list2).ToList();
        var itemsInList2NotInList1 = list2.Except(list1).ToList();

        return !itemsInList1NotInList2.Any() && !itemsInList2NotInList1.Any();
    }
    public static bool AreListsEqual(List<CRPointD2> list1, List<CRPointD2> list2)
    {
        if (list1.Count != list2.Count)
        {
            return false;
        }

        // The counts must match exactly. Both lists are sorted by X then Y before pairing, so
        // their order does not matter, and coordinates within 1e-6 count as equal.
        const double Epsilon = 1e-6;

        var sortedList1 = list1.OrderBy(x => x.X).ThenBy(x => x.Y).ToList();
        var sortedList2 = list2.OrderBy(x => x.X).ThenBy(x => x.Y).ToList();

        for (int i = 0; i < list1.Count; i++)
        {
            CRPointD2 p1 = sortedList1[i];
            CRPointD2 p2 = sortedList2[i];

            if (Math.Abs(p1.X - p2.X) > Epsilon || Math.Abs(p1.Y - p2.Y) > Epsilon)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Welford's running update gives the sample standard deviation, with divisor n - 1, in one
    /// pass. Example {2, 4}: after 2, mean is 2 and sum is 0; after 4, delta is 2, mean is 3 and
    /// sum is 2; the result is √2 ≈ 1.414. Zero or one value gives 0.
    /// </summary>
    public static double StandardDeviation2(this IEnumerable<double> values)
    {
        double mean = 0.0;
        double sum = 0.0;
        int n = 0;

        foreach (var x in values)
        {
            n++;
            var delta = x - mean;
            mean += delta / n;
            sum += delta * (x - mean);
        }

        if (n <= 1) return 0.0;

        return Math.Sqrt(sum / (n - 1));
    }
    /// <summary>
    /// Divides by count, not count - 1; an empty sequence gives 0.
    /// </summary>
    public static double PopulationVariance(this IEnumerable<double> values)
    {
        var list = values.ToList();
        int count = list.Count;
        if (count == 0) return 0;

        var avg = list.Average();
        return list.Sum(d => Math.Pow(d - avg, 2)) / count;
    }
    /// <summary>
    /// Also divides by count, so for {2, 4} it returns 1 where StandardDeviation2 returns about
    /// 1.414. With fewer than two values it returns 0. values may be enumerated up to three times.
    /// </summary>
    public static double StandardDeviation(this IEnumerable<double> values)
    {
        double result = 0;
        int count = values.Count();
        if (count > 1)
        {
            double avg = values.Average();
            double sum = values.Sum(d => (d - avg) * (d - avg));
            result = Math.Sqrt(sum / count);
        }
        return result;
    }
    public static void AddIfNotInList(this List<string> list, string itemToAdd)
    {
        if (list.Contains(itemToAdd) == false)
        {
            list.Add(itemToAdd);
        }
    }
    /// <summary>
    /// Sorts by the first run of digits in each key, parsed as int. Every key must contain such a
    /// run and it must fit in int, or int.Parse throws; because OrderBy is lazy, that happens only
    /// when the result is enumerated.
    /// </summary>
    public static IEnumerable<T> SortByNaturalOrder<T>(this IEnumerable<T> list, Func<T, string> keySelector)
    {
        var regex = new Regex(@"\d+", RegexOptions.Compiled);
        return list.OrderBy(item => int.Parse(regex.Match(keySelector(item)).Value));
    }
    public static void SortObservableCollectionByNaturalOrder<T>(this ObservableCollection<T> collection, Func<T, string> keySelector)
    {
        var regex = new Regex(@"\d+", RegexOptions.Compiled);

        var sortedList = collection
            .OrderBy(item => {
                var match = regex.Match(keySelector(item));
                // The key pairs the first number with its position in the text, so keys with equal
                // numbers are ordered by where the number appears.
                return new Tuple<int, int>(int.Parse(match.Value), match.Index);
            })
            .ToList();

        // Items are moved one at a time into their sorted slots instead of being cleared and
        // re-added, so observers see Move notifications and the same instances stay in the
        // collection. IndexOf finds the first equal item.
        for (int i = 0; i < sortedList.Count; i++)
        {
            collection.Move(collection.IndexOf(sortedList[i]), i);
        }
    }
    /// <summary>
    /// Disposes each item that implements IDisposable, working from a snapshot taken with ToList,
    /// then empties the collection; a null collection is ignored.
    /// </summary>
    public static void ClearCollection<T>(this ICollection<T> listCollection) where T : class
    {
        if (listCollection == null)
        {
            return;
        }
        foreach (var listOfCollection in listCollection.OfType<IDisposable>().ToList())
        {
            listOfCollection.Dispose();
        }
        listCollection.Clear();
    }
}
