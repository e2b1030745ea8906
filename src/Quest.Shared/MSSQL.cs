/*
 * Turns SQL Server metadata into answers and text. It checks a collation name for case
 * sensitivity, writes a value as a T-SQL literal chosen by its system type id, and tests whether a
 * number sits at the bound of an integer or decimal type. The converter casts the type id to
 * NativeTypes and switches on it. A sql_variant value is dispatched again through a recursive call
 * that uses a concrete type id picked from the value's CLR type.
 */
using System;
using System.Globalization;
using Quest.Shared.MSSQL.Types;

namespace Quest.Shared.MSSQL.Helper
{
    public static class SQLServerHelper
    {
        /// <summary>True for the collations that compare names case-sensitively (_CS_ and binary collations).</summary>
        public static bool CheckCollationForCaseSensetive(string collation)
        {
            if (string.IsNullOrEmpty(collation))
                return false;
            // Upper-casing first lets the tests match lower-case names too: latin1_general_cs_as
            // becomes LATIN1_GENERAL_CS_AS, which contains _CS. Binary collations need both suffix
            // tests, because a name ending in _BIN2 does not end in _BIN.
            var upper = collation.ToUpperInvariant();
            return upper.Contains("_CS") || upper.EndsWith("_BIN", StringComparison.Ordinal) || upper.EndsWith("_BIN2", StringComparison.Ordinal);
        }

        public static class ValueConverter
        {
            /// <summary>A value of a system type as a T-SQL literal (N'...' for unicode text, 0x... for binary, numbers and dates invariant).</summary>
            public static string SQLValueToString(object value, short systemTypeId)
            {
                // Null and DBNull both become the bare keyword before any type is looked at, so
                // neither ever gets a quoted or hex form.
                if (value == null || value is DBNull)
                    return "NULL";
                switch ((NativeTypes)systemTypeId)
                {
                    case NativeTypes.nchar:
                    case NativeTypes.nvarchar:
                    case NativeTypes.ntext:
                        // Single quotes are doubled inside the literal, so O'Neil becomes
                        // N'O''Neil'.
                        return "N'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
                    case NativeTypes.@char:
                    case NativeTypes.varchar:
                    case NativeTypes.text:
                    case NativeTypes.uniqueidentifier:
                        return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
                    case NativeTypes.date:
                    case NativeTypes.time:
                    case NativeTypes.datetime:
                    case NativeTypes.datetime2:
                    case NativeTypes.smalldatetime:
                    case NativeTypes.datetimeoffset:
                        return "'" + FormatDate(value) + "'";
                    case NativeTypes.binary:
                    case NativeTypes.varbinary:
                    case NativeTypes.image:
                    case NativeTypes.timestamp:
                        var bytes = value as byte[];
                        // A byte array becomes 0x followed by upper-case hex, two digits per byte:
                        // bytes 0A and FF give 0x0AFF, and an empty array gives just 0x. A value
                        // of any other CLR type falls back to invariant text.
                        return bytes != null ? "0x" + Convert.ToHexString(bytes) : Convert.ToString(value, CultureInfo.InvariantCulture);
                    case NativeTypes.bit:
                        return value is bool ? ((bool)value ? "1" : "0") : Convert.ToString(value, CultureInfo.InvariantCulture);
                    case NativeTypes.sql_variant:
                        // The value's own CLR type picks the branch to reuse: text is written as
                        // nvarchar, dates as datetime2, bytes as varbinary and booleans as bit.
                        // Anything else, such as a number, is written as invariant text.
                        if (value is string)
                            return SQLValueToString(value, (short)NativeTypes.nvarchar);
                        if (value is DateTime || value is DateTimeOffset)
                            return SQLValueToString(value, (short)NativeTypes.datetime2);
                        if (value is byte[])
                            return SQLValueToString(value, (short)NativeTypes.varbinary);
                        if (value is bool)
                            return SQLValueToString(value, (short)NativeTypes.bit);
                        return Convert.ToString(value, CultureInfo.InvariantCulture);
                    default:
                        return Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }

            private static string FormatDate(object value)
            {
                // The F specifiers drop trailing zero digits of the fraction, and the dot too when
                // the fraction is zero, so whole seconds print with no fractional part.
                if (value is DateTime)
                    return ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
                if (value is DateTimeOffset)
                    return ((DateTimeOffset)value).ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture);
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}

namespace Quest.Shared.MSSQL.Types
{
    /// <summary>The bounds of the numeric system types (a sequence bound equal to its type's is the default bound).</summary>
    public static class MaxMinTypeHelper
    {
        public static bool IsMinValue(object value, NativeTypes type, byte precision, byte scale)
        {
            // Decimal equality ignores scale, so a value of 255.0 matches the tinyint maximum of
            // 255.
            return Equals(ToDecimal(value), GetBound(type, precision, scale, false));
        }

        public static bool IsMaxValue(object value, NativeTypes type, byte precision, byte scale)
        {
            return Equals(ToDecimal(value), GetBound(type, precision, scale, true));
        }

        private static decimal? ToDecimal(object value)
        {
            if (value == null)
                return null;
            try
            {
                // Only a FormatException is turned into null; any other failure of the conversion
                // reaches the caller.
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static decimal? GetBound(NativeTypes type, byte precision, byte scale, bool max)
        {
            switch (type)
            {
                case NativeTypes.tinyint:
                    return max ? byte.MaxValue : byte.MinValue;
                case NativeTypes.smallint:
                    return max ? short.MaxValue : short.MinValue;
                case NativeTypes.@int:
                    return max ? int.MaxValue : int.MinValue;
                case NativeTypes.bigint:
                    return max ? long.MaxValue : long.MinValue;
                case NativeTypes.@decimal:
                case NativeTypes.numeric:
                    if (precision == 0 || precision > 28)
                        return null;
                    // Precision 5 with scale 2 gives 10^3 minus 10^-2, which is 999.99, so the
                    // bounds are 999.99 and -999.99.
                    var bound = (decimal)Math.Pow(10, precision - scale) - (decimal)Math.Pow(10, -scale);
                    return max ? bound : -bound;
                default:
                    return null;
            }
        }
    }
}
