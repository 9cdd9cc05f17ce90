/*
 * Stateless helpers used across the program: they turn Point and Size into "x,y" text and back,
 * wrap HTML encoding, open a mailto link, fill phone-number templates, do week and leap-year date
 * arithmetic, and normalise typed times to "H:MM" form. The phone formatters form a chain. The
 * seven-argument FormatPhoneNumber and the eight-argument FormatPhoneNumberDynamic fall through to
 * the ten-argument FormatPhoneNumberDynamic. That method replaces the fixed placeholders first and
 * then passes any offset placeholders left over to PhoneNumberDynamicReplace. The placeholder
 * tokens are static readonly fields. DefaultPrivateEchoChar and DefaultFormatString are writable
 * statics, so a change to them is visible to every caller.
 */
namespace EldaNix.Common {
    using System;
    using System.Web;
    using System.Drawing;
    using System.Diagnostics;

    /// <summary>
    /// Holds only static members; because it is abstract, it cannot itself be instantiated.
    /// </summary>
    public abstract class Utilities {
        /// <summary>
        /// Counts only '\n' characters, so "a\nb" gives 1, and a text without a trailing newline
        /// reports one less than its visible lines; a "\r\n" pair counts once, and null throws on
        /// s.Length.
        /// </summary>
        public static int CountRows(string s) {
            int counter = 0;
            for (int i = 0; i < s.Length; i++) {
                if (s[i] == '\n') {
                    counter++;
                }
            }
            return counter;
        }

        /// <summary>
        /// Writes "X,Y" with no spaces, which is the form StringToPoint reads back; negative values
        /// keep their sign, e.g. (3,-4) gives "3,-4".
        /// </summary>
        public static string PointToString(Point pt) {
            return pt.X.ToString() + "," + pt.Y.ToString();
        }

        /// <summary>
        /// Accepts exactly two comma-separated integers. Empty pieces are dropped first, so "3,,4"
        /// still parses as (3,4), while "3", "1,2,3" or a non-number returns Point.Empty. Because
        /// the failure value is (0,0), a genuine "0,0" cannot be told apart from bad input.
        /// </summary>
        public static Point StringToPoint(string ptData) {
            string[] result = ptData.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (result == null || result.Length != 2) {
                return Point.Empty;
            }
            int x = 0;
            int y = 0;
            if (Int32.TryParse(result[0], out x) && Int32.TryParse(result[1], out y)) {
                return new Point(x, y);
            } else {
                return Point.Empty;
            }
        }

        /// <summary>
        /// Uses the same "W,H" text form as PointToString, and StringToSize reads it back.
        /// </summary>
        public static string SizeToString(Size sz) {
            return sz.Width.ToString() + "," + sz.Height.ToString();
        }

        /// <summary>
        /// Follows the same parsing rules as StringToPoint; any input that is not exactly two
        /// integers yields Size.Empty, i.e. 0 by 0.
        /// </summary>
        public static Size StringToSize(string szData) {
            string[] result = szData.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (result == null || result.Length != 2) {
                return Size.Empty;
            }
            int x = 0;
            int y = 0;
            if (Int32.TryParse(result[0], out x) && Int32.TryParse(result[1], out y)) {
                return new Size(x, y);
            } else {
                return Size.Empty;
            }
        }

        public static string HtmlEncode(string s) {
            return HttpUtility.HtmlEncode(s);
        }

        public static string HtmlDecode(string s) {
            return HttpUtility.HtmlDecode(s);
        }

        /// <summary>
        /// Opens a message to one address with no subject or body; the address still has to pass
        /// the filter in the array overload.
        /// </summary>
        public static void SendEmailThrougthDefaultEmailClient(string recipient) {
            SendEmailThrougthDefaultEmailClient(new string[] { recipient }, String.Empty, String.Empty);
        }

        /// <summary>
        /// Builds a mailto URI and passes it to Process.Start. An empty array returns at once, and
        /// a null array throws on Length.
        /// </summary>
        public static void SendEmailThrougthDefaultEmailClient(string[] recipients, string subject, string body) {
            if (recipients.Length == 0) {
                return;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder("mailto:");
            for (int i = 0; i < recipients.Length; i++) {
                if (recipients[i].Length > 5 && recipients[i].Contains("@") && recipients[i].Contains(".")) {
                    sb.Append(recipients[i]);
                    if (i + 1 != recipients.Length) {
                        sb.Append(";");
                    }
                }
            }
            // Seven is the length of "mailto:", so this catches the case where every address was
            // filtered out and there is no one to send to.
            if (sb.Length == 7) {
                return;
            }
            if (subject.Length > 0) {
                sb.Append("?subject=" + Uri.EscapeDataString(subject));
            }
            if (body.Length > 0) {
                if (subject.Length > 0) {
                    sb.Append("&");
                } else {
                    sb.Append("?");
                }
                sb.Append("body=" + Uri.EscapeDataString(body));
            }
            System.Diagnostics.Process.Start(sb.ToString());
        }

        /// <summary>
        /// Shorthand that always puts a '+' before a non-empty country code and adds nothing around
        /// the number.
        /// </summary>
        public static string FormatPhoneNumber(string formatString, string countryCode, string area1, string area2, string regional, string number, bool isPrivate) {
            return FormatPhoneNumberDynamic(formatString, countryCode, area1, area2, regional, number, isPrivate, true);
        }

        /// <summary>
        /// Each placeholder is replaced in a fixed order. Unlike FormatPhoneNumberDynamic, an empty
        /// number returns "" before the private check, and the '+' goes in front of the whole
        /// result rather than at the {CC} position.
        /// </summary>
        [Obsolete("Use the FormatPhoneNumberDynamic instead since this method doesn't support dynamic NUM and REG parts. Since ( 2007-05-07 ) /Devon")]
        public static string FormatPhoneNumber(string formatString, string countryCode, string area1, string area2, string regional, string number, bool isPrivate, bool addPlusBeforeCountryCode) {
            if (number.Trim().Length <= 0) {
                return "";
            }
            if (isPrivate) {
                return "****";
            }

            // An empty template falls back to a fixed layout, where " - " appears only when
            // regional is non-empty; country "46", area1 "8", no regional and number "123" give
            // "+46 8 123".
            if (formatString.Length <= 0) {
                return (((addPlusBeforeCountryCode && !isPrivate) && (countryCode.Length > 0)) ? "+" : "") + countryCode + " " + area1 + area2 + ((regional.Length > 0) ? " - " : "") + regional + " " + number;
            }
            string workingData = formatString.Replace("*", "");
            if (workingData.Contains(PhoneFormatCountryCode)) {
                workingData = workingData.Replace(PhoneFormatCountryCode, countryCode);
            }
            if (workingData.Contains(PhoneFormatAreaCode1)) {
                workingData = workingData.Replace(PhoneFormatAreaCode1, area1);
            }
            if (workingData.Contains(PhoneFormatAreaCode2)) {
                workingData = workingData.Replace(PhoneFormatAreaCode2, area2);
            }
            if (workingData.Contains(PhoneFormatRegional)) {
                workingData = workingData.Replace(PhoneFormatRegional, regional);
            }
            if (workingData.Contains(PhoneFormatNumber)) {
                workingData = workingData.Replace(PhoneFormatNumber, number);
            }
            if ((countryCode.Length > 0) & addPlusBeforeCountryCode) {
                return "+" + workingData;
            }
            return workingData;
        }
	
        /// <summary>
        /// Template tokens are matched literally and case-sensitively by string.Replace, which
        /// replaces every occurrence of a token, not just the first.
        /// </summary>
        public static readonly string PhoneFormatCountryCode = "{CC}";
        public static readonly string PhoneFormatAreaCode1 = "{A1}";
        public static readonly string PhoneFormatAreaCode2 = "{A2}";
        public static readonly string PhoneFormatRegional = "{REG}";
        /// <summary>
        /// Prefixes for offset tokens such as "{REG+2}" or "{NUM-1}": the text between the prefix
        /// and the next "}" is parsed as a signed integer and added to the numeric part.
        /// </summary>
        public static readonly string PhoneFormatRegionalDynStart = "{REG";
        public static readonly string PhoneFormatRegionalDynEnd = "}";
        public static readonly string PhoneFormatNumber = "{NUM}";
        public static readonly string PhoneFormatNumberDynStart = "{NUM";
        public static readonly string PhoneFormatNumberDynEnd = "}";

        /// <summary>
        /// Writable statics shared by every caller; FormatPrivateEcho repeats
        /// DefaultPrivateEchoChar once per character.
        /// </summary>
        public static string DefaultPrivateEchoChar = "*";
        public static string DefaultFormatString = "{CC} ({A1}){A2}-{REG} {NUM}";

        /// <summary>
        /// Same as the ten-argument overload, with nothing added before or after the number.
        /// </summary>
        public static string FormatPhoneNumberDynamic(string formatString, string countryCode, string a1, string a2, string regional, string num, bool isPrivate, bool prependPlus) {
            return FormatPhoneNumberDynamic(formatString, countryCode, a1, a2, regional, num, isPrivate, prependPlus, "", "");
        }

        /// <summary>
        /// Fills the template in two passes: fixed tokens via string.Replace, then one "{REG…}" and
        /// one "{NUM…}" offset token via PhoneNumberDynamicReplace. With DefaultFormatString,
        /// country "46", a1 "8", a2 "", regional "123", num "4567" and prependPlus, the result is
        /// "+46 (8)-123 4567".
        /// </summary>
        public static string FormatPhoneNumberDynamic(string formatString, string countryCode, string a1, string a2, string regional, string num,
                                                    bool isPrivate, bool prependPlus, string preNum, string appendNum) {
            // Private numbers are masked before any other check, so even an empty number comes
            // back as "****".
            if (isPrivate) {
                return "****";
            }

            // A blank template or a blank number falls back to the fixed layout, and preNum and
            // appendNum still wrap the number there.
            if ((formatString.Trim().Length <= 0) || (num.Trim().Length <= 0)) {
                return (((prependPlus && !isPrivate) && (countryCode.Length > 0)) ? "+" : "") + countryCode + " " + a1 + a2 + ((regional.Length > 0) ? " - " : "") + regional + " " + preNum + num + appendNum;
            }

            string workingData = formatString.Replace("*", "");

            if (workingData.Contains(PhoneFormatCountryCode)) {
                // The '+' is inserted at the {CC} position, so it stays next to the code wherever
                // the template puts it; an empty country code never gets one.
                workingData = workingData.Replace(PhoneFormatCountryCode, ((prependPlus && (countryCode.Length > 0)) ? "+" + countryCode : countryCode));
            }
            if (workingData.Contains(PhoneFormatAreaCode1)) {
                workingData = workingData.Replace(PhoneFormatAreaCode1, a1);
            }
            if (workingData.Contains(PhoneFormatAreaCode2)) {
                workingData = workingData.Replace(PhoneFormatAreaCode2, a2);
            }
            if (workingData.Contains(PhoneFormatRegional)) {
                workingData = workingData.Replace(PhoneFormatRegional, regional);
            }
            if (workingData.Contains(PhoneFormatNumber)) {
                workingData = workingData.Replace(PhoneFormatNumber, preNum + num + appendNum);
            }

            // Runs after the plain tokens, so "{REG}" and "{NUM}" are already gone and only offset
            // forms like "{NUM+1}" remain. Each call handles only the first offset token of its
            // kind, and the number offset uses num without preNum or appendNum.
            PhoneNumberDynamicReplace(ref workingData, PhoneFormatRegionalDynStart, PhoneFormatRegionalDynEnd, regional);
            PhoneNumberDynamicReplace(ref workingData, PhoneFormatNumberDynStart, PhoneFormatNumberDynEnd, num);

            return workingData;
        }

        /// <summary>
        /// Replaces the first token that begins with start and ends at the next end with part plus
        /// the parsed offset, and returns whether it did. With part "100" and token "{NUM+5}" the
        /// token becomes "105". Nothing changes if the offset text is not an integer, part is not a
        /// positive integer, or no closing end follows; leading zeros in part are lost, since
        /// "0100" also gives "105".
        /// </summary>
        private static bool PhoneNumberDynamicReplace(ref string workingData, string start, string end, string part) {
            int iPhoneFormatRegionalDynStart = workingData.IndexOf(start);
            // Index just past the prefix, where the offset text begins; it is used only once the
            // prefix has been found.
            int iStartSize = iPhoneFormatRegionalDynStart + start.Length;
            int iPhoneFormatRegionalDynEnd = -1;

            if (iPhoneFormatRegionalDynStart >= 0) {
                iPhoneFormatRegionalDynEnd = workingData.IndexOf(end, iPhoneFormatRegionalDynStart);

                if (iPhoneFormatRegionalDynEnd > iPhoneFormatRegionalDynStart) {
                    string iDynamicOffset = workingData.Substring(iStartSize, iPhoneFormatRegionalDynEnd - iStartSize);

                    int iOffsetValue = -1;
                    int iPartValue = -1;

                    if (Int32.TryParse(iDynamicOffset, out iOffsetValue) && Int32.TryParse(part, out iPartValue) && (iPartValue > 0)) {
                        iPartValue += iOffsetValue;
                        // Removes from the '{' through the closing '}' inclusive, hence the +1,
                        // then inserts the computed number at the same index.
                        workingData = workingData.Remove(iPhoneFormatRegionalDynStart,
                                                                (iPhoneFormatRegionalDynEnd - iPhoneFormatRegionalDynStart + 1));
                        workingData = workingData.Insert(iPhoneFormatRegionalDynStart, iPartValue.ToString());
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns length copies of DefaultPrivateEchoChar, e.g. 3 gives "***"; zero or a negative
        /// length gives "".
        /// </summary>
        private static string FormatPrivateEcho(int length) {
            string temp = "";
            for (int i = 0; i < length; i++) {
                temp += DefaultPrivateEchoChar;
            }
            return temp;
        }

        /// <summary>
        /// Applies the Gregorian rule (divisible by 4 but not by 100, or divisible by 400), so 2024
        /// and 2000 are leap years and 1900 is not.
        /// </summary>
        public static bool LeapYear(int year) {
            if ((((year % 4) == 0) && ((year % 100) != 0)) || ((year % 400) == 0)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the Monday of the week holding dt, treating Monday as the first day and keeping
        /// the time of day. DayOfWeek numbers Sunday as 0, so a Sunday steps back 6 days and a
        /// Wednesday (3) steps back 3 - 1 = 2 days.
        /// </summary>
        public static DateTime GetFirstDayFromDate(DateTime dt) {
            if (dt.DayOfWeek == DayOfWeek.Sunday) {
                return dt.AddDays(-6);
            } else {
                return dt.AddDays(-Convert.ToInt32(dt.DayOfWeek) + 1);
            }
        }

        /// <summary>
        /// Returns the Sunday that ends dt's Monday-based week, keeping the time of day; a
        /// Wednesday (3) moves forward 7 - 3 = 4 days, and a Sunday is returned unchanged.
        /// </summary>
        public static DateTime GetLastDayFromDate(DateTime dt) {
            if (dt.DayOfWeek == DayOfWeek.Sunday) {
                return dt;
            } else if (dt.DayOfWeek == DayOfWeek.Monday) {
                return dt.AddDays(6);
            } else {
                return dt.AddDays(7 - Convert.ToInt32(dt.DayOfWeek));
            }
        }

        /// <summary>
        /// Normalises typed times. Null gives "", text with ':' is returned trimmed, and '.' or ','
        /// become ':' ("8.30" gives "8:30"). Otherwise the digits are split by length: one or two
        /// digits become hours ("9" gives "9:00"), three give "0H:MM" ("830" gives "08:30"), four
        /// give "HH:MM" ("1745" gives "17:45"), and any other length gives "".
        /// </summary>
        public static string ParseTime(string time) {
            if (time == null) {
                return "";
            }

            time = time.Trim();
            if (time.Contains(":")) {
                return time;
            }

            if (time.Contains(".")) {
                return time.Replace(".", ":");
            }

            if (time.Contains(",")) {
                return time.Replace(",", ":");
            }

            string t = "";

            // An upper-case AM or PM suffix is split off, the digits before it follow the same
            // length rules, and the suffix is added back after a space, so "830PM" gives "08:30
            // PM".
            if (time.EndsWith("AM") || time.EndsWith("PM")) {
                string amPM = (time.IndexOf("AM") > 0) ? " AM" : ((time.IndexOf("PM") > 0) ? " PM" : " AM");


                if (time.Substring(0, time.Length - 2).Trim().Length > 0) {
                    switch (time.Substring(0, time.Length - 2).Trim().Length) {
                        case 1:
                            t = time.Substring(0, time.Length - 2).Trim() + ":00" + amPM;
                            break;
                        case 2:
                            t = time.Substring(0, time.Length - 2).Trim() + ":00" + amPM;
                            break;
                        case 3:
                            t = ("0" + time[0] + ":" + time[1] + time[2]) + amPM;
                            break;
                        case 4:
                            t = (time.Substring(0, time.Length - 2).Substring(0, 2) + ":" + time.Substring(0, time.Length - 2).Substring(2, 2)) + amPM;
                            break;
                    }
                }
            } else if ((time.Trim().Length > 0)) {
                switch (time.Trim().Length) {
                    case 1:
                        t = (time + ":00");
                        break;
                    case 2:
                        t = (time + ":00");
                        break;
                    case 3:
                        t = ("0" + time[0] + ":" + time[1] + time[2]);
                        break;
                    case 4:
                        t = (time.Trim().Substring(0, 2) + ":" + time.Substring(2, 2));
                        break;
                }
            }
            return t;
        }

        /// <summary>
        /// Days per month, with January at index 0; February holds 28, so leap years need LeapYear
        /// as well.
        /// </summary>
        public static readonly int[] DaysInMonth = new int[] {31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};
    }
}
