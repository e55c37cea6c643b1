/*
 * Holds a price and eleven nutrient amounts as doubles and treats them as a vector. Constructors
 * copy from other nutrient types or an array, and operators add, subtract, scale and divide field
 * by field. Equality (==, != and Equals) needs every field, price included, to be within a fixed
 * 0.00001 tolerance. CompareTo orders by the first field outside that tolerance, while > and <
 * need every field to differ in the same direction. Several text forms render the macro values as
 * a dash-joined N-P-K-S string, with micronutrients appended.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models;

public class SolverNutrients : ISolverNutrients, INutrients, IComparable<SolverNutrients> {
    public const string PriceProperty = "Price";
    /// <summary>
    /// Absolute tolerance for each field, shared by equality, CompareTo and the &lt; and &gt;
    /// operators; a difference must be strictly below it to count as equal.
    /// </summary>
    private const double Epsilon = .00001;
    public SolverNutrients() { }

    /// <summary>
    /// Copies all eleven nutrients, while Price always starts at 0 here.
    /// </summary>
    public SolverNutrients(INutrients source) {
        Price = 0;
        N = source.N;
        P = source.P;
        K = source.K;
        S = source.S;
        Ca = source.Ca;
        Mg = source.Mg;
        Zn = source.Zn;
        Cu = source.Cu;
        B = source.B;
        Mn = source.Mn;
        Fe = source.Fe;
    }

    public SolverNutrients(ISolverNutrients source) {
        Price = source.Price;
        N = source.N;
        P = source.P;
        K = source.K;
        S = source.S;
        Ca = source.Ca;
        Mg = source.Mg;
        Zn = source.Zn;
        Cu = source.Cu;
        B = source.B;
        Mn = source.Mn;
        Fe = source.Fe;
    }

    /// <summary>
    /// Copies the values as stored, with no scaling; Price starts at 0, the same as in the per-acre
    /// overload below.
    /// </summary>
    public SolverNutrients(NPKS_Percent npks) {
        Price = 0;
        N = npks.N;
        P = npks.P;
        K = npks.K;
        S = npks.S;
        Ca = npks.Ca;
        Mg = npks.Mg;
        Zn = npks.Zn;
        Cu = npks.Cu;
        B = npks.B;
        Mn = npks.Mn;
        Fe = npks.Fe;
    }

    public SolverNutrients(NPKS_lbsPerAcre npks) {
        Price = 0;
        N = npks.N;
        P = npks.P;
        K = npks.K;
        S = npks.S;
        Ca = npks.Ca;
        Mg = npks.Mg;
        Zn = npks.Zn;
        Cu = npks.Cu;
        B = npks.B;
        Mn = npks.Mn;
        Fe = npks.Fe;
    }
    /// <summary>
    /// Reads the first eleven elements in the listed order. A shorter array throws
    /// IndexOutOfRangeException, and elements past index 10 are ignored. Example: price 5 with {46,
    /// 0, 0, ...} gives N=46 and Price=5.
    /// </summary>
    public SolverNutrients(double price, double[] npks) {
        //N, P, K, S, Ca, Mg, Zn, Cu, B, Mn, Fe
        Price = price;
        N = npks[0];
        P = npks[1];
        K = npks[2];
        S = npks[3];
        Ca = npks[4];
        Mg = npks[5];
        Zn = npks[6];
        Cu = npks[7];
        B = npks[8];
        Mn = npks[9];
        Fe = npks[10];
    }

    public double Price { get; set; }
    public double N { get; set; }
    public double P { get; set; }
    public double K { get; set; }
    public double S { get; set; }
    public double Ca { get; set; }
    public double Mg { get; set; }
    public double Zn { get; set; }
    public double Cu { get; set; }
    public double B { get; set; }
    public double Mn { get; set; }
    public double Fe { get; set; }

    /// <summary>
    /// Multiplies each macro value by 100 before rounding, so it reads them as fractions: N=0.46,
    /// P=0.05 gives "46-5-0-0". Micronutrients are left out.
    /// </summary>
    public string StandardDescription => $"{(int)Math.Round(N * 100) }-{(int)Math.Round(P * 100)}-{(int)Math.Round(K * 100)}-{(int)Math.Round(S * 100)}";

    /// <summary>
    /// Rounds the raw macro values with Math.Round's default to-even rule, so 2.5 becomes 2 and 3.5
    /// becomes 4. Example: N=10.4, K=60 gives "10-0-60-0".
    /// </summary>
    public string SumDescription => $"{(int)Math.Round(N) }-{(int)Math.Round(P)}-{(int)Math.Round(K)}-{(int)Math.Round(S)}";

    /// <summary>
    /// When no micronutrient is set, this ends in a single trailing space, because the separator is
    /// added before an empty string.
    /// </summary>
    public string FullSumDescription => SumDescription + " " + MicroNutrientsDescription;
    /// <summary>
    /// Lists each nonzero micronutrient as a name and a value with one decimal, in the order Ca,
    /// Mg, Zn, Cu, B, Mn, Fe. Trim drops the leading space, and all zeros give an empty string.
    /// Example: Zn=1, Fe=0.5 gives "Zn: 1.0 Fe: 0.5".
    /// </summary>
    public string MicroNutrientsDescription =>
        (string.Empty + (Ca == 0 ? string.Empty : " Ca: " + Ca.ToString("0.0")) +
        (Mg == 0 ? string.Empty : " Mg: " + Mg.ToString("0.0")) +
        (Zn == 0 ? string.Empty : " Zn: " + Zn.ToString("0.0")) +
        (Cu == 0 ? string.Empty : " Cu: " + Cu.ToString("0.0")) +
        (B == 0 ? string.Empty : " B: " + B.ToString("0.0")) +
        (Mn == 0 ? string.Empty : " Mn: " + Mn.ToString("0.0")) +
        (Fe == 0 ? string.Empty : " Fe: " + Fe.ToString("0.0"))).Trim();

    /// <summary>
    /// Returns the plain rounded N-P-K-S form when the micronutrient values sum to zero. Otherwise
    /// it appends the short micronutrient names, or, when all four macros round to 0, returns the
    /// long names alone.
    /// </summary>
    public override string ToString() {
        var s = $"{(int)Math.Round(N)}-{(int)Math.Round(P)}-{(int)Math.Round(K)}-{(int)Math.Round(S)}";

        if (Cu + B + Zn + Mn + Fe + Mg + Ca == 0)
            return s;


        GetMicroNutrientString(out var sm, out var lm);

        // A value with only micronutrients shows just their long names; s is kept as a fallback
        // when that list is empty.
        if (s == @"0-0-0-0") return lm != "" ? lm : s;
        return $"{s} + {sm}";
    }

    /// <summary>
    /// Collects only the nonzero micronutrients, rounding Mg and Ca before passing them on. It then
    /// sorts them and joins the short names and the long names separately with ", ".
    /// </summary>
    private void GetMicroNutrientString(out string shortMicroNutrientsString, out string longMicroNutrientsString) {
        var microNutrients = new List<MicroNutrient>();
        if (Cu != 0) {
            microNutrients.Add(MicroNutrient.GetMicroNutrient(Cu, "Cu", "Cu"));
        }

        if (B != 0) {
            microNutrients.Add(MicroNutrient.GetMicroNutrient(B, "B", "Boron"));
        }

        if (Zn != 0) {
            microNutrients.Add(MicroNutrient.GetMicroNutrient(Zn, "Zn", "Zn"));
        }

        if (Mn != 0) {
            microNutrients.Add(MicroNutrient.GetMicroNutrient(Mn, "Mn", "Mn"));
        }

        if (Fe != 0) {
            microNutrients.Add(MicroNutrient.GetMicroNutrient(Fe, "Fe", "Fe"));
        }
        if (Mg != 0) {
            microNutrients.Add(MicroNutrient.GetMicroNutrient(Math.Round(Mg), "Mg", "Mg"));
        }
        if (Ca != 0) {
            microNutrients.Add(MicroNutrient.GetMicroNutrient(Math.Round(Ca), "Ca", "Ca"));
        }

        // Sort uses MicroNutrient's own default comparison, so the output order need not follow
        // the Add order above.
        microNutrients.Sort();

        shortMicroNutrientsString = "";
        longMicroNutrientsString = "";
        foreach (var microNutrient in microNutrients) {
            if (shortMicroNutrientsString != "")
                shortMicroNutrientsString = shortMicroNutrientsString + ", ";
            shortMicroNutrientsString = shortMicroNutrientsString + microNutrient.ShortName;
            if (longMicroNutrientsString != "")
                longMicroNutrientsString = longMicroNutrientsString + ", ";
            longMicroNutrientsString = longMicroNutrientsString + microNutrient.LongName;
        }
    }

    /// <summary>
    /// Two references to the same object, or two nulls, are equal, and exactly one null is unequal.
    /// Otherwise all twelve fields are compared within Epsilon.
    /// </summary>
    public static bool operator ==(SolverNutrients? npks1, SolverNutrients? npks2) {
        if (ReferenceEquals(npks1, npks2))
            return true;

        if (ReferenceEquals(npks1, null) || ReferenceEquals(npks2, null))
            return false;

        return AreEqualUsingEpsilon(npks1, npks2, Epsilon);
    }

    /// <summary>
    /// Mirrors == case by case, so the two operators always give opposite answers.
    /// </summary>
    public static bool operator !=(SolverNutrients? npks1, SolverNutrients? npks2) {
        if (ReferenceEquals(npks1, npks2))
            return false;

        if (ReferenceEquals(npks1, null) || ReferenceEquals(npks2, null))
            return true;
        return !AreEqualUsingEpsilon(npks1, npks2, Epsilon);
    }

    /// <summary>
    /// Builds a new object field by field, price included, and leaves both operands unchanged.
    /// Example: 10-0-0-0 at price 2 plus 0-20-0-0 at price 3 gives 10-20-0-0 at price 5.
    /// </summary>
    public static SolverNutrients operator +(SolverNutrients npks1, SolverNutrients npks2) {
        return new SolverNutrients {
            Price = npks1.Price + npks2.Price,
            N = npks1.N + npks2.N,
            P = npks1.P + npks2.P,
            K = npks1.K + npks2.K,
            S = npks1.S + npks2.S,
            Cu = npks1.Cu + npks2.Cu,
            B = npks1.B + npks2.B,
            Zn = npks1.Zn + npks2.Zn,
            Mn = npks1.Mn + npks2.Mn,
            Fe = npks1.Fe + npks2.Fe,
            Mg = npks1.Mg + npks2.Mg,
            Ca = npks1.Ca + npks2.Ca,
        };
    }

    /// <summary>
    /// Field-wise difference, which every tolerance comparison below is built on; results may be
    /// negative.
    /// </summary>
    public static SolverNutrients operator -(SolverNutrients npks1, SolverNutrients npks2) {
        return new SolverNutrients {
            Price = npks1.Price - npks2.Price,
            N = npks1.N - npks2.N,
            P = npks1.P - npks2.P,
            K = npks1.K - npks2.K,
            S = npks1.S - npks2.S,
            Cu = npks1.Cu - npks2.Cu,
            B = npks1.B - npks2.B,
            Zn = npks1.Zn - npks2.Zn,
            Mn = npks1.Mn - npks2.Mn,
            Fe = npks1.Fe - npks2.Fe,
            Mg = npks1.Mg - npks2.Mg,
            Ca = npks1.Ca - npks2.Ca
        };
    }

    /// <summary>
    /// Scales the price along with every nutrient, so doubling a blend also doubles its price.
    /// </summary>
    public static SolverNutrients operator *(SolverNutrients npks, double scale) {
        return new SolverNutrients {
            Price = npks.Price * scale,
            N = npks.N * scale,
            P = npks.P * scale,
            K = npks.K * scale,
            S = npks.S * scale,
            Cu = npks.Cu * scale,
            B = npks.B * scale,
            Zn = npks.Zn * scale,
            Mn = npks.Mn * scale,
            Fe = npks.Fe * scale,
            Mg = npks.Mg * scale,
            Ca = npks.Ca * scale
        };
    }

    /// <summary>
    /// Double division does not throw: a divisor of 0 yields infinities, or NaN for fields that are
    /// 0.
    /// </summary>
    public static SolverNutrients operator /(SolverNutrients npks, double divisor) {
        return new SolverNutrients {
            Price = npks.Price / divisor,
            N = npks.N / divisor,
            P = npks.P / divisor,
            K = npks.K / divisor,
            S = npks.S / divisor,
            Cu = npks.Cu / divisor,
            B = npks.B / divisor,
            Zn = npks.Zn / divisor,
            Mn = npks.Mn / divisor,
            Fe = npks.Fe / divisor,
            Mg = npks.Mg / divisor,
            Ca = npks.Ca / divisor
        };
    }
    /// <summary>
    /// Price stays 0; the four macros get 1 and the seven micronutrients get 0.1.
    /// </summary>
    public static SolverNutrients GetDefaultVariance() =>
        new() {
            N = 1,
            P = 1,
            K = 1,
            S = 1,
            Cu = .1,
            B = .1,
            Zn = .1,
            Mn = .1,
            Fe = .1,
            Mg = .1,
            Ca = .1
        };

    /// <summary>
    /// Subtracts once, then requires every one of the twelve differences to be strictly inside
    /// epsilon. Example: N of 10 against 10.000005 matches, while N of 10 against 10.00002 does
    /// not.
    /// </summary>
    public static bool AreEqualUsingEpsilon(SolverNutrients objA, SolverNutrients objB, double epsilon) {
        var areEqual = false;
        var diff = objA - objB;
        if (Math.Abs(diff.Price) < epsilon &&
            Math.Abs(diff.N) < epsilon &&
            Math.Abs(diff.P) < epsilon &&
            Math.Abs(diff.K) < epsilon &&
            Math.Abs(diff.S) < epsilon &&
            Math.Abs(diff.Cu) < epsilon &&
            Math.Abs(diff.B) < epsilon &&
            Math.Abs(diff.Zn) < epsilon &&
            Math.Abs(diff.Mn) < epsilon &&
            Math.Abs(diff.Fe) < epsilon &&
            Math.Abs(diff.Mg) < epsilon &&
            Math.Abs(diff.Ca) < epsilon
           ) {
            areEqual = true;
        }

        return areEqual;
    }

    /// <summary>
    /// MemberwiseClone is enough for an independent copy, because every property is a double.
    /// </summary>
    public SolverNutrients GetShallowCopy() =>
        (SolverNutrients)MemberwiseClone();

    /// <summary>
    /// Rounds N, P, K and S to whole numbers with no scaling by 100, while micronutrients pass
    /// through unrounded.
    /// </summary>
    public NPKS_Percent ToNPKS_Percent() {
        return new NPKS_Percent {
            P = (int)Math.Round(P),
            N = (int)Math.Round(N),
            K = (int)Math.Round(K),
            S = (int)Math.Round(S),
            Ca = Ca,
            Mg = Mg,
            Zn = Zn,
            Cu = Cu,
            B = B,
            Mn = Mn,
            Fe = Fe
        };
    }
    /// <summary>
    /// Applies the same rounding as ToNPKS_Percent, but produces the per-acre type.
    /// </summary>
    public NPKS_lbsPerAcre ToNPKS_lbsPerAcre() {
        return new NPKS_lbsPerAcre {
            N = (int)Math.Round(N),
            P = (int)Math.Round(P),
            K = (int)Math.Round(K),
            S = (int)Math.Round(S),
            Ca = Ca,
            Mg = Mg,
            Zn = Zn,
            Cu = Cu,
            B = B,
            Mn = Mn,
            Fe = Fe
        };
    }
    #region IComparable, > and <
    /// <summary>
    /// Orders by the first field, price first, whose difference is not within the tolerance; the
    /// sign of that difference gives the result.
    /// </summary>
    public int CompareTo(SolverNutrients other) {
        // Fields that are all within the tolerance give 0 here, as AreEqualUsingEpsilon would.
        return CompareFieldsInOrder(this, other, Epsilon);
    }
    /// <summary>
    /// True only when every field, price included, exceeds the other by more than epsilon, so most
    /// pairs are neither greater nor less. Example: N of 12 against 10 with everything else equal
    /// is not greater, because the equal fields fail the test.
    /// </summary>
    private static bool GreaterThan(SolverNutrients objA, SolverNutrients objB, double epsilon) {
        var areEqual = false;
        var diff = objA - objB;
        if (diff.Price > epsilon &&
            diff.N > epsilon &&
            diff.P > epsilon &&
            diff.K > epsilon &&
            diff.S > epsilon &&
            diff.Cu > epsilon &&
            diff.B > epsilon &&
            diff.Zn > epsilon &&
            diff.Mn > epsilon &&
            diff.Fe > epsilon &&
            diff.Mg > epsilon &&
            diff.Ca > epsilon
           ) {
            areEqual = true;
        }

        return areEqual;
    }

    /// <summary>
    /// Swaps the operands of GreaterThan, so every one of the twelve fields must fall short by more
    /// than epsilon.
    /// </summary>
    private static bool LessThan(SolverNutrients objA, SolverNutrients objB, double epsilon) {
        return GreaterThan(objB, objA, epsilon);
    }

    /// <summary>
    /// Walks the differences in the order Price, N, P, K, S, Cu, B, Zn, Mn, Fe, Mg, Ca and returns
    /// the sign of the first one at or beyond epsilon. Example: with equal prices, N of 10 against
    /// 12 gives -1 whatever the later fields are. So this can return -1 where &lt; is false.
    /// </summary>
    private static int CompareFieldsInOrder(SolverNutrients objA, SolverNutrients objB, double epsilon) {
        var diff = objA - objB;
        foreach (var d in new[] { diff.Price, diff.N, diff.P, diff.K, diff.S, diff.Cu, diff.B, diff.Zn, diff.Mn, diff.Fe, diff.Mg, diff.Ca }) {
            if (Math.Abs(d) >= epsilon) return d > 0 ? 1 : -1;
        }

        return 0;
    }

    /// <summary>
    /// Combines N, P, K, S, Cu, B, Zn, Fe, Mg and Ca with the multiply-by-23 pattern. Price and Mn
    /// are not mixed in, and int overflow wraps in the default unchecked context.
    /// </summary>
    public override int GetHashCode() {
        var hashCode = 17 * 23 + N.GetHashCode();
        hashCode = hashCode * 23 + P.GetHashCode();
        hashCode = hashCode * 23 + K.GetHashCode();
        hashCode = hashCode * 23 + S.GetHashCode();
        hashCode = hashCode * 23 + Cu.GetHashCode();
        hashCode = hashCode * 23 + B.GetHashCode();
        hashCode = hashCode * 23 + Zn.GetHashCode();
        hashCode = hashCode * 23 + Fe.GetHashCode();
        hashCode = hashCode * 23 + Mg.GetHashCode();
        hashCode = hashCode * 23 + Ca.GetHashCode();
        return hashCode;
    }

    /// <summary>
    /// A null left operand is less than any non-null right operand, and not less than null.
    /// </summary>
    public static bool operator <(SolverNutrients left, SolverNutrients right) {
        return left is null ? !ReferenceEquals(right, null) : LessThan(left, right, Epsilon);
    }

    /// <summary>
    /// A null left operand always counts as less-or-equal. Equals here is the static object.Equals,
    /// which reaches the tolerance-based override below for two non-null values.
    /// </summary>
    public static bool operator <=(SolverNutrients left, SolverNutrients right) {
        return left is null || LessThan(left, right, Epsilon) || Equals(left, right);
    }

    /// <summary>
    /// A null left operand is never greater.
    /// </summary>
    public static bool operator >(SolverNutrients left, SolverNutrients right) {
        return left is not null && GreaterThan(left, right, Epsilon);
    }

    /// <summary>
    /// A null left operand is greater-or-equal only to another null.
    /// </summary>
    public static bool operator >=(SolverNutrients? left, SolverNutrients? right) {
        return left is null ? ReferenceEquals(right, null) : GreaterThan(left, right, Epsilon) || Equals(left, right);
    }

    /// <summary>
    /// Applies the same tolerance rule as ==, so collections and object.Equals see the same
    /// equality as the operators.
    /// </summary>
    public override bool Equals(object? obj) {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is null) return false;

        // A non-null object of another type is not equal.
        if (obj is not SolverNutrients other) return false;
        return AreEqualUsingEpsilon(this, other, Epsilon);
    }

    #endregion
}
