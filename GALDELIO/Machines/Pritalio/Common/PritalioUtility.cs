/*
 * The helpers share no static state; each one works only on its arguments, the system clock, the
 * file system or the controller passed in. The two Transform overloads adapt Point2D and
 * CAADataPoint to the builder's four-ref-argument call. ConvertStringToMachineConfig and
 * ConvertMachineConfigToText are paired encode and decode steps. The trace helpers and
 * ShowDebugMessage carry Conditional("DEBUG"), so calls to them disappear from other builds.
 * NoInlining keeps each helper in its own stack frame, which the frame-index lookups in the trace
 * code depend on.
 */
namespace GALDELIO.Machines.Pritalio.Common
{
    /// <summary>
    /// Static helpers for the Pritalio control software: coordinate transforms, debug traces, date
    /// strings, calendar weeks, line fitting, configuration text escaping, spindle defaults,
    /// cover-open retries and file pruning.
    /// </summary>
    public static class PritalioUtility
    {
        /// <summary>
        /// Selects the format pattern used by GetCurrentDateTime_Short. Every pattern separates its
        /// parts with hyphens or underscores instead of colons or spaces.
        /// </summary>
        public enum DateTimeStringMode
        {
            FullDateAndTime,
            DateHourMinute,
            Date,
            Time,
            DetailedTime
        }

        #region Members

        #endregion

        #region Methods

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Transform(GALDELIO.CAAManager.CAATransformationBuilder theTransformation, GALDELIO.Core.Utility.Point2D theInput)
        {
            // A null transformation returns false and leaves theInput untouched.
            if (theTransformation == null)
            {
                return false;
            }

            double inputX = theInput.X;
            double inputY = theInput.Y;

            // The output starts as a copy of the input. If the builder leaves outputX or outputY
            // unchanged, the original coordinates are written back.
            double outputX = theInput.X;
            double outputY = theInput.Y;

            bool result = theTransformation.Transform(ref inputX, ref inputY, ref outputX, ref outputY);

            // The output pair is written into theInput whether result is true or false. Changes
            // the builder makes to the input copies stay local.
            theInput.X = outputX;
            theInput.Y = outputY;

            return result;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Transform(GALDELIO.CAAManager.CAATransformationBuilder theTransformation, GALDELIO.CAAManager.CAADataPoint theInput)
        {
            if (theTransformation == null)
            {
                return false;
            }

            // Both coordinate pairs are read from the point and passed by ref. The builder
            // therefore sees the existing XNew_mm and YNew_mm values, and any change it makes to
            // either pair is written back to the point.
            double inputX = theInput.X_mm;
            double inputY = theInput.Y_mm;

            double outputX = theInput.XNew_mm;
            double outputY = theInput.YNew_mm;

            bool result = theTransformation.Transform(ref inputX, ref inputY, ref outputX, ref outputY);

            theInput.X_mm = inputX;
            theInput.Y_mm = inputY;

            theInput.XNew_mm = outputX;
            theInput.YNew_mm = outputY;

            return result;
        }

        /// <summary>
        /// Conditional("DEBUG") removes every call to this method, including evaluation of its
        /// arguments, from builds without DEBUG defined. A string caller returns at once; any other
        /// non-null caller yields its runtime type name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.Diagnostics.Conditional("DEBUG")]
        public static void WriteTraceWithSpecificName(object theCaller, string theCallingFunctionName, string theMessage)
        {
            if (theCaller is string)
            {
                return;
            }

            string caller;

            if (theCaller != null)
            {
                caller = theCaller.GetType().ToString();
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Trace function doesn't need to have this complexity. But unfortunately, the code here has it."), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.Diagnostics.Conditional("DEBUG")]
        internal static void TraceException(object theCaller, System.Exception theException, string theAdditionalMessage, params object[] theObjectsForStringFormat)
        {
            string caller;
            // Only a non-null caller that is not a string yields a type name here. A string passed
            // as caller is ignored.
            if (!(theCaller is string) && theCaller != null)
            {
                caller = theCaller.GetType().ToString();
            }

            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();

            string callingFunction = "";
            // Frame 0 is this method and frame 1 is its caller. The count check avoids calling
            // GetMethod on the null that GetFrame returns for a missing frame.
            if (st.FrameCount > 1)
            {
                callingFunction = st.GetFrame(1).GetMethod().Name;
            }

            string stackTrace = st.ToString();
            // When the exception carries its own stack trace, that trace replaces the current
            // stack, because it shows where the exception was thrown.
            if (theException != null && !string.IsNullOrEmpty(theException.StackTrace))
            {
                stackTrace = theException.StackTrace;
            }

            string exceptionType;
            string exceptionMessage = string.Empty;

            if (theException != null)
            {
                exceptionType = theException.GetType().ToString();
            }

            if (theException != null)
            {
                System.Exception innerException = theException.InnerException;
            }

            // Data entries are visited for the exception and for its direct inner exception only;
            // deeper inner exceptions are not reached.
            if (theException != null && theException.Data != null && theException.Data.Count > 0)
            {
                foreach (System.Collections.DictionaryEntry dictionaryEntry in theException.Data)
                {
                }
            }

            if (theException != null && theException.InnerException != null && theException.InnerException.Data != null && theException.InnerException.Data.Count > 0)
            {
                foreach (System.Collections.DictionaryEntry dictionaryEntry in theException.InnerException.Data)
                {
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.Diagnostics.Conditional("DEBUG")]
        public static void WriteTrace(object theCaller, string theMessage, params object[] theObjectsForStringFormat)
        {
            // The stack trace is built at most once. The null-caller branch builds it for the
            // caller lookup, and the second block reuses it.
            System.Diagnostics.StackTrace st = null;
            string caller = "Source Unknown";

            try
            {
                string theCallerString = theCaller as string;
                // A non-empty string is taken as the caller name, and any other non-null object
                // gives its runtime type name. Null or an empty string falls back to the declaring
                // type of stack frame 1.
                if (!string.IsNullOrEmpty(theCallerString))
                {
                    caller = theCallerString;
                }
                else if (theCaller != null && !(theCaller is string))
                {
                    caller = theCaller.GetType().ToString();
                }
                else
                {
                    st = new System.Diagnostics.StackTrace();

                    if (st.FrameCount > 1)
                    {
                        // Frame 1 is the method that called WriteTrace. That holds only while
                        // NoInlining keeps this method in its own frame.
                        caller = st.GetFrame(1).GetMethod().DeclaringType.ToString();
                    }
                    else
                    {
                        caller = "Source Unknown";
                    }
                }
            }
            catch
            {
                // Any failure while resolving the caller is absorbed here and marked with "(Exc)".
                // One example is a frame whose DeclaringType is null, which makes ToString throw.
                caller = "Source Unknown(Exc)";
            }

            // Shortens the namespace prefix, so
            // "GALDELIO.Machines.Pritalio.Common.PritalioUtility" becomes
            // "LMP.Common.PritalioUtility".
            string callerShorter = caller.Replace("GALDELIO.Machines.Pritalio", "LMP");

            try
            {
                if (st == null)
                {
                    st = new System.Diagnostics.StackTrace();
                }

                string callingFunction = "";
                if (st.FrameCount > 1)
                {
                    callingFunction = st.GetFrame(1).GetMethod().Name;
                }
            }
            catch
            {
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.Diagnostics.Conditional("DEBUG")]
        public static void WriteTraceWithStack(object theCaller, string theMessage, params object[] theObjectsForStringFormat)
        {
            // A null message becomes an empty string so the appends below have text to start from.
            if (string.IsNullOrEmpty(theMessage))
            {
                theMessage = string.Empty;
            }

            theMessage += System.Environment.NewLine + "----Start Of Stack Trace----";
            System.Diagnostics.StackTrace callingFunction = new System.Diagnostics.StackTrace();

            // The index starts at 1 to leave out this method's own frame. Each appended line names
            // only the method, in the form "Stack 1: SomeMethod".
            for (int stackIndex = 1; stackIndex < callingFunction.FrameCount; stackIndex++)
            {
                theMessage += System.Environment.NewLine + "Stack " + stackIndex.ToString() + ": " + callingFunction.GetFrame(stackIndex).GetMethod().Name;
            }

            theMessage += System.Environment.NewLine + "----End Of Stack Trace----";
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.Diagnostics.Conditional("DEBUG")]
        public static void ShowDebugMessage(System.Windows.Forms.Control theControlToInvoke, System.Windows.Forms.IWin32Window theHostWindow, string theCaption, string theMessageString, params object[] theObjectsForStringFormat)
        {
            // The message box runs through InvokeIfRequired with theControlToInvoke. string.Format
            // is evaluated inside the delegate, so a placeholder without a matching argument
            // throws FormatException there.
            Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(theControlToInvoke, () =>
                {
                    System.Windows.Forms.MessageBox.Show(theHostWindow, string.Format(theMessageString, theObjectsForStringFormat), theCaption);
                });
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void GetIso8601CalendarWeekAndYear(System.DateTime theDate, out int theYear, out int theWeek)
        {
            // The invariant culture's calendar keeps the result independent of the machine's
            // regional settings.
            System.Globalization.Calendar calendar = System.Globalization.CultureInfo.InvariantCulture.Calendar;

            // Shift to prevent problems with end of last week/first of next week
            System.DateTime toCheckInput = theDate;
            // Each day moves to the Thursday of its Monday-to-Sunday week: Monday +3, Tuesday +2,
            // Wednesday +1, Friday -1, Saturday -2, Sunday -3. Under ISO 8601 that Thursday
            // decides both the week number and the week's year. A Monday at the very end of a year
            // whose Thursday falls in the next year is therefore reported in week 1 of the next
            // year.
            switch (toCheckInput.DayOfWeek)
            {
                case System.DayOfWeek.Friday:
                    toCheckInput = toCheckInput.AddDays(-1);
                    break;

                case System.DayOfWeek.Monday:
                    toCheckInput = toCheckInput.AddDays(3);
                    break;

                case System.DayOfWeek.Saturday:
                    toCheckInput = toCheckInput.AddDays(-2);
                    break;

                case System.DayOfWeek.Sunday:
                    toCheckInput = toCheckInput.AddDays(-3);
                    break;

                case System.DayOfWeek.Thursday:
                    // do nothing
                    break;

                case System.DayOfWeek.Tuesday:
                    toCheckInput = toCheckInput.AddDays(2);
                    break;

                case System.DayOfWeek.Wednesday:
                    toCheckInput = toCheckInput.AddDays(1);
                    break;

                default:
                    // do nothing
                    break;
            }

            // The year of the shifted Thursday is taken modulo 100, so only two digits from 0 to
            // 99 are returned and the century is dropped.
            theYear = calendar.GetYear(toCheckInput) % 100;

            // For a Thursday, FirstFourDayWeek with Monday as the first day gives the ISO week
            // number. Applied directly to a Monday, Tuesday or Wednesday at the year end, this
            // rule can give 53 where ISO gives 1, and the shift above avoids that.
            theWeek = calendar.GetWeekOfYear(toCheckInput, System.Globalization.CalendarWeekRule.FirstFourDayWeek, System.DayOfWeek.Monday);
        }

        /// <summary>
        /// Returns a line with following form:
        /// 
        /// Y = A * X + B
        ///
        /// A is theLineSlope.
        /// B is theLineIntercept.
        /// 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool GetBestFitLine(System.Collections.Generic.IEnumerable<GALDELIO.Core.Utility.Point2D> thePoints, out double theLineSlope, out double theLineIntercept)
        {
            // The out parameters keep these values, slope 1 and intercept 0, whenever false is
            // returned.
            theLineSlope = 1;
            theLineIntercept = 0;

            int numberOfPoints = 0;
            double sumOfXY, sumOfX, sumOfY, sumOfXSquared;
            bool lineWasCalculated = true;

            try
            {
                sumOfXY = 0;
                sumOfX = 0;
                sumOfY = 0;
                sumOfXSquared = 0;

                // A single pass accumulates n, ΣX, ΣX², ΣXY and ΣY. The sequence is enumerated
                // only once, and a null sequence throws here, which the catch turns into false.
                foreach (var point in thePoints)
                {
                    numberOfPoints++;
                    sumOfX = sumOfX + point.X;
                    sumOfXSquared = sumOfXSquared + (point.X * point.X);
                    sumOfXY = sumOfXY + (point.X * point.Y);
                    sumOfY = sumOfY + point.Y;
                }

                // Fewer than two points cannot define a line, so the defaults stay and false is
                // returned.
                if (numberOfPoints < 2)
                {
                    lineWasCalculated = false;
                }
                else
                {
                    // Uses the least-squares formulas slope = (nΣXY − ΣXΣY) / (nΣX² − (ΣX)²) and
                    // intercept = (ΣY − slope·ΣX) / n. For (0,1), (1,3), (2,5): n=3, ΣX=3, ΣY=9,
                    // ΣXY=13, ΣX²=5, so slope = (39−27)/(15−9) = 2 and intercept = (9−6)/3 = 1.
                    // When every X is equal the denominator is 0, and double division then yields
                    // infinity or NaN instead of throwing, so true is still returned.
                    theLineSlope = ((numberOfPoints * sumOfXY) - (sumOfX * sumOfY)) / ((numberOfPoints * sumOfXSquared) - (sumOfX * sumOfX));
                    theLineIntercept = (sumOfY - (theLineSlope * sumOfX)) / numberOfPoints;

                    lineWasCalculated = true;
                }
            }
            catch
            {
                lineWasCalculated = false;
            }

            return lineWasCalculated;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetCurrentDateTime_Short(DateTimeStringMode theMode)
        {
            // Reads local time from DateTime.Now. For example, DateHourMinute yields the pattern
            // yyyy-MM-dd_HH-mm.
            switch (theMode)
            {
                case DateTimeStringMode.DateHourMinute:
                    return System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm");

                case DateTimeStringMode.Date:
                    return System.DateTime.Now.ToString("yyyy-MM-dd");

                case DateTimeStringMode.FullDateAndTime:
                    return System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");

                case DateTimeStringMode.Time:
                    return System.DateTime.Now.ToString("HH-mm-ss");

                case DateTimeStringMode.DetailedTime:
                    return System.DateTime.Now.ToString("HH-mm-ss-fff");
            }

            // An enum value outside the five named members falls through to an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Checks the string for occurence of the code point, and returns only the part of the string, that is before the code point.
        /// </summary>
        /// <param name="theString">string that possibly contains the code point.</param>
        /// <param name="theUtf32Value">32bit representation of the unicode codepoint</param>
        internal static string CutOffAfter(string theString, int theUtf32Value)
        {
            // Null and empty input both return an empty string, never null.
            if (string.IsNullOrEmpty(theString))
            {
                return string.Empty;
            }

            int IndexOfCodePoint = -1;

            // The loop walks by code point and stops at the first match once IndexOfCodePoint
            // turns non-negative. After a surrogate pair, the extra increment skips the low
            // surrogate so the pair is compared once, as one value.
            for (int IndexOfCharacter = 0; IndexOfCharacter < theString.Length && IndexOfCodePoint < 0; IndexOfCharacter++)
            {
                if (char.ConvertToUtf32(theString, IndexOfCharacter) == theUtf32Value)
                {
                    IndexOfCodePoint = IndexOfCharacter;
                }

                if (char.IsSurrogatePair(theString, IndexOfCharacter))
                {
                    IndexOfCharacter++;
                }
            }

            if (IndexOfCodePoint >= 0)
            {
                // The result is the text before the first match. For example, "ab#c" with the code
                // point of '#' gives "ab", and a match at index 0 gives an empty string.
                return theString.Substring(0, IndexOfCodePoint);
            }

            // When there is no match, the input comes back unchanged.
            return theString;
        }

        internal static bool IsFinite(double theValue)
        {
            // True for every double except NaN and the two infinities.
            return !double.IsNaN(theValue) && !double.IsNegativeInfinity(theValue) && !double.IsPositiveInfinity(theValue);
        }

        /// <summary>
        /// Functions exactly contrary to ConvertMachineConfigToText! 
        /// Converts a string to escaped non-printable,machine configuration conform characters. This affects the chars #,|,!,;,comma,space,tab,newLine, 
        /// </summary>
        /// <param name="theText">The string that hold the text.</param>
        /// <returns></returns>
        internal static string ConvertStringToMachineConfig(string theText)
        {
            string tmp = theText;
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"\|", "||"); // Must be the first method, or will be converted multiple times
            // Runs of spaces collapse to a single space before escaping, so decoding yields one
            // space where several stood.
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"[ ]+", " ");

            // Each special character becomes a two-character escape starting with '|'. For
            // example, "a b#c" becomes "a|wb|qc" and "x|y" becomes "x||y".
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @" ", @"|w");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"[#]", @"|q");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"[!]", @"|a");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"[;]", @"|s");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"[,]", @"|c");
            // "\n" is replaced before "\r\n", so a CRLF first becomes "\r|n" and its "\r" is then
            // removed by the final strip. "a\r\nb" therefore ends as "a|nb".
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"[\n]", @"|n");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"\r\n", @"|n");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"[\t]", @"|t");

            // After the escapes above, the only characters left to remove here are \f, \v and any
            // remaining \r; these are dropped without an escape.
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"[\f\n\r\t\v]", ""); // All reprentations of a New line are converted to |n above.

            return tmp;
        }

        /// <summary>
        /// Functions exactly contrary to ConvertStringToMachineConfig! 
        /// Converts machine configuration conform to printable characters. This affects the chars #,|,!,;,comma,space,tab,newLine, 
        /// </summary>
        /// <param name="theText">The text.</param>
        /// <returns></returns>
        internal static string ConvertMachineConfigToText(string theText)
        {
            string tmp = theText;
            // Escape sequences are restored first and the doubled bar last. "|n" expands to
            // Environment.NewLine, so on Windows an encoded "\n" comes back as "\r\n".
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"\|w", @" ");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"\|q", @"#");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"\|a", @"!");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"\|s", @";");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"\|c", @",");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"\|n", @"" + System.Environment.NewLine + "");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"\|t", @"" + "\t" + "");
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, @"\|\|", @"|");
            // Any trailing underscores are removed after decoding, so "ab__" becomes "ab".
            tmp = tmp.TrimEnd('_');

            return tmp;
        }

        /// <summary>
        /// Gets default rotation for spindle type. Calculates higher rotation for S-milling head.
        /// </summary>
        /// <param name="theSpindleType">Type of the spindle.</param>
        /// <returns>rotation per minute</returns>
        internal static int GetDefaultRotationForSpindleType(GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType theSpindleType)
        {
            // Each spindle type maps to a fixed speed. STANDARD gives 0, and a type not listed in
            // the switch falls to the default of 10000.
            switch (theSpindleType)
            {
                case GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.STANDARD:
                    {
                        return 0;
                    }

                case GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.S_MILLING_30000_RPM:
                    {
                        return 30000;
                    }

                case GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.S_MILLING_40000_RPM:
                    {
                        return 40000;
                    }

                case GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.S_MILLING_60000_RPM:
                    {
                        return 50000;
                    }

                case GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType.S_MILLING_100000_RPM:
                    {
                        return 80000;
                    }

                default:
                    {
                        return 10000;
                    }
            }
        }

        /// <summary>
        /// Gets checksum from current Date and Time in UTC.
        /// From the 1st January 2009 on, every second a new Checksum is returned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ulong GetChecksumFromDateTime()
        {
            System.DateTime currentDateTimeUtc = System.DateTime.UtcNow;    // The "unique" time: 2011-03-02_12_12_22.12345
            System.DateTime startDateTime = new System.DateTime(2009, 1, 1);               // Start with the beginning of 2009

            // Elapsed time is measured in 100-nanosecond ticks from the start instant built above.
            // Dividing by TicksPerSecond (10,000,000) truncates, so every call within the same
            // second returns the same value.
            long ticksDelta = currentDateTimeUtc.Ticks - startDateTime.Ticks;
            if (ticksDelta < 0)
            {
                // If the clock reads earlier than the start instant, the current time's raw tick
                // count is used instead, which gives seconds since DateTime.MinValue.
                if (currentDateTimeUtc.Ticks > 0)
                {
                    ticksDelta = currentDateTimeUtc.Ticks;
                }
                else
                {
                    // Show we have a problem...
                    System.Random r = new System.Random();
                    // This branch is reached only when the clock reads exactly DateTime.MinValue.
                    // It returns a random non-negative int instead of a time-based value.
                    return (ulong)System.Math.Abs(r.Next());
                }
            }

            return (ulong)(ticksDelta / System.TimeSpan.TicksPerSecond);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CreateDirectoryForFile(string theFileName)
        {
            // GetFullPath resolves a relative name against the current working directory before
            // the parent folder is taken.
            string directory = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(theFileName));
            if (!System.IO.Directory.Exists(directory))
            {
                // CreateDirectory also creates every missing parent folder along the path.
                System.IO.Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Calls the function and, while it reports an open cover, asks the user to close the cover and calls it again.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This function is quite long and complex. It is kept together to show the function."), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static GALDELIO.Core.Client.IContracts.Enumerations.Result RepeatWhileCoverOpen(System.Func<GALDELIO.Core.Client.IContracts.Enumerations.Result> theFunction, GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio, System.Windows.Forms.Control theControlToInvokeForMessage, string theMessageText, string theMessageHeader)
        {
            // The fast-stop state is captured before the first call so it can be switched back on
            // after the cover closes and before the function is retried.
            bool wasFastStopActive = thePritalio.Cover.IsFastStopActive;
            GALDELIO.Core.Client.IContracts.Enumerations.Result result = theFunction();
            // This outer loop repeats while the function, on its first call or a retry, reports an
            // open cover. Any other result, success or error, is returned unchanged.
            while (result == GALDELIO.Core.Client.IContracts.Enumerations.Result.ERR_PRO_COVER_OPEN)
            {
                System.IAsyncResult asyncResult = null;
                bool stay = true;
                System.Func<System.Windows.Forms.DialogResult> func = null;
                // Show message until cover is closed:
                while (stay)
                {
                    // wait till cover is closed again...
                    if (func == null)
                    {
                        // The warning is shown through a delegate started with BeginInvoke, so
                        // this thread keeps polling the cover while the dialog is open. A new
                        // dialog is started only after the previous one has been answered and func
                        // has been cleared.
                        func = () =>
                        {
                            System.Windows.Forms.DialogResult showResultLocal = thePritalio.EventsAndMessages.ShowMessage(theControlToInvokeForMessage, theControlToInvokeForMessage, theMessageText, theMessageHeader, System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Warning);
                            return showResultLocal;
                        };

                        asyncResult = func.BeginInvoke(null, (object)null);
                    }

                    // DoEvents together with a 250 ms sleep forms a polling loop that keeps the UI
                    // message queue serviced while waiting.
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(250);

                    bool checkIfCoverIsNowClosed = false;
                    // Once the dialog returns, Cancel ends the whole method with
                    // ERR_PRO_OPERATION_ABORTED_BY_USER. Any other answer clears func, so the
                    // warning appears again on the next pass if the cover stays open.
                    if (asyncResult != null && asyncResult.IsCompleted)
                    {
                        System.Windows.Forms.DialogResult resultFromMessageBox = func.EndInvoke(asyncResult);
                        asyncResult = null;

                        if (resultFromMessageBox == System.Windows.Forms.DialogResult.Cancel)
                        {
                            stay = false;
                            return GALDELIO.Core.Client.IContracts.Enumerations.Result.ERR_PRO_OPERATION_ABORTED_BY_USER;
                        }

                        func = null;

                        if (resultFromMessageBox == System.Windows.Forms.DialogResult.Retry)
                        {
                            // Retry asks for a checked read (second argument true) on this pass
                            // only. All other passes read the state with false.
                            checkIfCoverIsNowClosed = true;
                        }
                    }

                    System.Windows.Forms.Application.DoEvents();
                    CoverState coverState;
                    GALDELIO.Core.Client.IContracts.Enumerations.Result coverStateResult = thePritalio.Cover.GetCoverState(out coverState, checkIfCoverIsNowClosed);

                    // Workaround for BumpFinder Film in with scratch marks is faulty recognized as open.
                    if (checkIfCoverIsNowClosed && coverStateResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.NONE)
                    {
                        // If the checked read returns anything other than NONE, the state is read
                        // again without the check, and that second result decides what happens
                        // next.
                        coverStateResult = thePritalio.Cover.GetCoverState(out coverState, false);
                    }

                    // Set states to continue or not.
                    if (coverStateResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.NONE && coverState == CoverState.CLOSED)
                    {
                        GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.CloseMessage();

                        if (wasFastStopActive)
                        {
                            thePritalio.Cover.SwitchFastStop(true);
                        }

                        result = theFunction();

                        stay = false;
                    }
                    else if (coverStateResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.NONE)
                    {
                        GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.CloseMessage();

                        result = coverStateResult;
                        stay = false;
                    }

                    System.Windows.Forms.Application.DoEvents();

                    // Abort
                    if (stay == false && asyncResult != null)
                    {
                        func.EndInvoke(asyncResult);
                        asyncResult = null;
                        func = null;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the median or math.nan
        /// </summary>
        internal static double GetMedian(double[] theValues)
        {
            // Null or empty input returns NaN rather than throwing.
            if (theValues == null || theValues.Length == 0)
            {
                return double.NaN;
            }

            // The values are copied to a list before sorting, so the caller's array keeps its
            // order.
            System.Collections.Generic.List<double> lst = new System.Collections.Generic.List<double>();
            foreach (double value in theValues)
            {
                lst.Add(value);
            }

            lst.Sort();
            // Index (Count − 1) / 2 picks the middle value for odd counts and the lower of the two
            // middle values for even counts. {3,1,2} gives 2, and {4,1,3,2} sorts to 1,2,3,4,
            // takes index 1 and gives 2.
            return lst[(lst.Count - 1) / 2];
        }

        /// <summary>
        /// Deletes the oldest file in a given folder if the given number of files in there is exceeded. This function does not include subfolders.
        /// </summary>
        /// <param name="thePath">The path to be checked.</param>
        /// <param name="theNumberFilesToKeep">The number of files to stay maximum there.</param>
        internal static void DeleteOldestFiles(string thePath, int theNumberFilesToKeep)
        {
            // A missing folder is not treated as an error; the method returns and nothing is
            // deleted.
            if (!System.IO.Directory.Exists(thePath))
            {
                return;
            }

            // Get all files in log path
            string[] files = System.IO.Directory.GetFiles(thePath);

            // Delete Old files, since all logs are not needed any longer
            if (files.Length > theNumberFilesToKeep)
            {
                // Files are keyed by UTC creation time, so the SortedList orders them oldest
                // first.
                System.Collections.Generic.SortedList<System.DateTime, string> deletionList = new System.Collections.Generic.SortedList<System.DateTime, string>();
                foreach (string filename in files)
                {
                    System.DateTime creationTime = System.IO.File.GetCreationTimeUtc(filename);
                    // SortedList rejects duplicate keys, so an equal creation time is moved
                    // forward one tick at a time until its key is free.
                    while (deletionList.ContainsKey(creationTime))
                    {
                        creationTime += new System.TimeSpan(1);
                    }

                    deletionList.Add(creationTime, filename);
                }

                // The first files.Length − theNumberFilesToKeep entries are the oldest files. With
                // 7 files and 5 to keep, the two oldest are deleted; with 0 to keep, every file is
                // deleted.
                for (int i = 0; i < files.Length - theNumberFilesToKeep; i++)
                {
                    System.IO.File.Delete(deletionList.Values[i]);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Runtime.CompilerServices.MethodImplAttribute.#ctor(System.Runtime.CompilerServices.MethodImplOptions)"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void CallEndInvokeAction(System.IAsyncResult theAsyncResult)
        {
            try
            {
                // Expects the started Action as theAsyncResult.AsyncState. Any other state object
                // makes the cast return null, and EndInvoke is skipped.
                System.Action action = theAsyncResult.AsyncState as System.Action;

                if (action != null)
                {
                    // EndInvoke completes the asynchronous call and rethrows any exception the
                    // action threw, which the catch below absorbs.
                    action.EndInvoke(theAsyncResult);
                }
            }
            catch (System.Exception e)
            {
                e.Equals(e); // Suppress of exceptions shall be observable
            }
        }
        #endregion
    }
}
