namespace CropRecordsPCL.Helper
{
    /// <summary>
    /// Natural ordering: digit runs compare by value, letters without case.
    /// </summary>
    public class StringLogicalComparer
    {
        /// <summary>
        ///  Compares two strings in a logical manner (1 before 10)
        /// 
        ///  String.Compare linux and alphabetical
        ///  StringLogicalComparer windows logical and alphabetical
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        public static int Compare(string s1, string s2)
        {
            //handle nulls
            if (s1 == null && s2 == null)
            {
                // Null sorts before empty, and empty sorts before any other string.
                return 0;
            }
            if (s1 == null)
            {
                return -1;
            }
            if (s2 == null)
            {
                return 1;
            }
            if (s1.Equals(string.Empty) && s2.Equals(string.Empty))
            {
                return 0;
            }
            if (s1.Equals(string.Empty))
            {
                return -1;
            }
            if (s2.Equals(string.Empty))
            {
                return 1;
            }

            //simple comparison if one or both strings is not numeric data
            //if number and string or string and number put string first
            bool firstIsLetterOrDigit = char.IsLetterOrDigit(s1, 0);
            bool secondIsLetterOrDigit = char.IsLetterOrDigit(s2, 0);
            // A string that starts with a letter or digit sorts after one that starts with
            // anything else.
            if (firstIsLetterOrDigit && !secondIsLetterOrDigit)
            {
                return 1;
            }
            if (!firstIsLetterOrDigit & secondIsLetterOrDigit)
            {
                return -1;
            }

            //we now have two strings in the form of
            //num, num   OR
            //num, string   OR
            //string, num   OR
            //string, string
            int i1 = 0;
            int i2 = 0;

            //loop thru the strings until we find
            //a difference, then return -1 or 1 if the
            //first is less than the second or vice-versa.
            //if both strings are exact, return 0
            int thisComparison; //used as temp storage

            // Each pass advances both indexes by one; CompareNum moves them to the last digit of a
            // number run first.
            do
            {
                //isNum will determine if we are comparing numeric or string values
                bool isNumFirst = char.IsDigit(s1, i1);
                bool isNumSecond = char.IsDigit(s2, i2);


                //both are strings, just compare letters
                if (!isNumFirst && !isNumSecond)
                {
                    bool firstIsLetter = char.IsLetter(s1, i1);
                    bool secondIsLetter = char.IsLetter(s2, i2);
                    // Two letters compare without case; two non-letters compare ordinally by char
                    // value.
                    if (firstIsLetter & secondIsLetter || !firstIsLetter && !secondIsLetter)
                    {
                        //case-insensitive comparison when both are letters
                        /* Example:  "This One" < "that Two", but with the change "that Two" < "This One" */
                        if (firstIsLetter & secondIsLetter)
                        {
                            thisComparison = char.ToLower(s1[i1]).CompareTo(char.ToLower(s2[i2]));
                        }
                        else
                        {
                            thisComparison = s1[i1].CompareTo(s2[i2]);
                        }

                        if (thisComparison != 0)
                        {
                            return thisComparison;
                        }
                    }
                    else if (!firstIsLetter & secondIsLetter)
                    {
                        return -1;
                    }
                    else if (firstIsLetter && !secondIsLetter)
                    {
                        return 1;
                    }
                }

                //both are numbers, must compare them as numbers
                //Example:  1 < 10 < 100 < 1000, but as strings, 1 < 10 < 100 < 2
                else if (isNumFirst & isNumSecond)
                {
                    thisComparison = CompareNum(s1, ref i1, s2, ref i2);
                    if (thisComparison != 0)
                    {
                        return thisComparison;
                    }
                }

                //whichever is a number is less than the string
                else
                {
                    // A digit sorts before a non-digit at the same position.
                    if (isNumFirst && !isNumSecond)
                    {
                        return -1;
                    }
                    if (isNumSecond && !isNumFirst)
                    {
                        return 1;
                    }
                }

                i1++;
                i2++;

                //if we're at the end of both strings, they are equal
                if (i1 >= s1.Length && i2 >= s2.Length)
                {
                    return 0;
                }
                //first is shorter than second
                if (i1 >= s1.Length)
                {
                    return -1;
                }
                //second is shorter than first
            } while (i2 < s2.Length);

            return 1;
        }

        /// <summary>
        /// Used by Compare to compare numbers in strings and advance the 
        /// index to the end of that number
        /// </summary>
        /// <param name="s1">String 1</param>
        /// <param name="i1">Current position within string 1.  Ref to i1 in Compare</param>
        /// <param name="s2">String 2</param>
        /// <param name="i2">Current position within string 2.  Ref to i2 in Compare</param>
        /// <returns></returns>
        private static int CompareNum(string s1, ref int i1, string s2, ref int i2)
        {
            // Compares digit runs by value, ignoring leading zeros: first by significant length,
            // then digit by digit.
            int nzStart1 = i1;
            int nzStart2 = i2;	// nz1, nz2 represents the starting index of any non-trivial number component.
            int end1 = i1;
            int end2 = i2;

            ScanNumEnd(s1, i1, ref end1, ref nzStart1);
            ScanNumEnd(s2, i2, ref end2, ref nzStart2);

            int start1 = i1;
            // Leaves each index on the last digit so the caller's increment steps past the number.
            i1 = end1 - 1;
            int start2 = i2;
            i2 = end2 - 1;
            int numLen1 = end1 - nzStart1;
            int numLen2 = end2 - nzStart2;
            if (numLen1 < numLen2)
            {
                return -1;
            }
            if (numLen1 > numLen2)
            {
                return 1;
            }

            //we now know that both numbers are the same length
            int j1 = nzStart1;
            int j2 = nzStart2;
            while (j1 <= i1)
            {
                int comp = s1[j1].CompareTo(s2[j2]);
                if (comp != 0)
                {
                    return comp;
                }
                j1++;
                j2++;
            }

            //if we get here then the numbers are the same
            int trivialComp1 = end1 - start1;
            int trivialComp2 = end2 - start2;
            if (trivialComp1 == trivialComp2)
            {
                return 0;
            }
            if (trivialComp1 > trivialComp2)
            {
                return -1;
            }

            return 1;
        }


        /// <summary>
        /// Used by CompareNum to find the end of a number
        /// </summary>
        /// <param name="s">String to be scanned</param>
        /// <param name="start">Starting index</param>
        /// <param name="end">Pass int, returns end</param>
        private static void ScanNumEnd(string s, int start, ref int end, ref int nzStart)
        {
            // nzStart ends on the first non-zero digit; for an all-zero run such as "000" it
            // equals end, giving a length of 0.
            nzStart = start;
            end = start;
            bool countZeros = true;
            while (char.IsDigit(s, end))
            {
                if (countZeros && s[end].Equals('0'))
                {
                    nzStart++;
                }
                else
                {
                    countZeros = false;
                }

                end++;
                if (end >= s.Length)
                {
                    break;
                }
            }
        }

    

}
}
