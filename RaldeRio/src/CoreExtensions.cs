using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace RaldeRio
{
    /// <summary>
    /// Null-safe extension helpers; every ConvertTo method returns null rather than throwing when
    /// the value is null or its text does not parse.
    /// </summary>
    public static class CoreExtensions
    {
        #region Object Extensions

        /// <summary>
        /// Checks if object not null
        /// </summary>
        public static bool NotNull(this Object obj)
        {
            // Uses the == operator, so a type that overloads == against null can change the
            // result.
            return !(obj == null);
        }

        public static bool IsNull(this Object obj)
        {
            return obj == null;
        }

        /// <summary>
        /// Checks if string is empty or null
        /// </summary>
        public static bool IsEmpty(this String obj)
        {
            // A whitespace-only string such as " " has length 1 and counts as not empty.
            return obj == null || obj.Length == 0;
        }

        /// <summary>
        /// Checks if string is not empty or null
        /// </summary>
        public static bool NotEmpty(this String obj)
        {
            return obj != null && obj.Length > 0;
        }

        /// <summary>
        /// Converts Object to int if it is an int
        /// </summary>
        public static int? ConvertToInt32(this Object obj)
        {
            int? value = null;
            int check;
            // Parsing goes through ToString(), so a boxed 3.0 gives "3" and converts, while text
            // like "3.5" or a value outside the int range gives null.
            if (NotNull(obj) && int.TryParse(obj.ToString(), out check))
            {
                value = int.Parse(obj.ToString());
            }
            return value;
        }

        /// <summary>
        /// Converts Object to double if it is double
        /// </summary>
        public static double? ConvertToDouble(this Object obj)
        {
            double? value = null;
            if (NotNull(obj))
            {
                double check;
                if (double.TryParse(obj.ToString(), out check))
                {
                    value = double.Parse(obj.ToString());
                }
            }
            return value;
        }

        /// <summary>
        /// Converts Object to string and if object null and flagged returns empty string
        /// </summary>
        public static string ConvertToString(this Object obj, bool empty = false)
        {
            // Without the flag a null input stays null, so callers must not assume a non-null
            // result.
            string value = null;
            if (empty && IsNull(obj)) value = string.Empty;
            if (NotNull(obj)) value = obj.ToString();
            return value;
        }

        /// <summary>
        /// Converts Object to float if it is float
        /// </summary>
        public static float? ConvertToFloat(this Object obj)
        {
            float? value = null;
            if (NotNull(obj))
            {
                float check;
                if (float.TryParse(obj.ToString(), out check))
                {
                    value = float.Parse(obj.ToString());
                }
            }
            return value;
        }

        /// <summary>
        /// Converts Object to decimal if it is decimal
        /// </summary>
        public static decimal? ConvertToDecimal(this Object obj)
        {
            decimal? value = null;
            if (NotNull(obj))
            {
                decimal check;
                // Parsing uses the current culture, so "1,5" may give 1.5 or 15 depending on the
                // machine's settings.
                if (decimal.TryParse(obj.ToString(), out check))
                {
                    value = decimal.Parse(obj.ToString());
                }
            }
            return value;
        }

        /// <summary>
        /// Converts Object to DateTime if it is DateTime
        /// </summary>
        public static DateTime? ConvertToDateTime(this Object obj)
        {
            DateTime? value = null;
            if (NotNull(obj))
            {
                DateTime check;
                // Culture-dependent: "03/04/2020" parses as March or April depending on the
                // current culture.
                if (DateTime.TryParse(obj.ToString(), out check))
                {
                    value = DateTime.Parse(obj.ToString());
                }
            }
            return value;
        }

        #endregion Object Extensions
    }
}
