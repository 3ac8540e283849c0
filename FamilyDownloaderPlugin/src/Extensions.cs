using System;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Windows.Forms;
using RaldeRio;
using Autodesk.Revit.UI;

namespace FamilyDownloaderPlugin
{
    /// <summary>
    /// Extension helpers for strings, dynamic LINQ ordering and help tooltips on form controls.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Vraci token v UTF8 kodovani
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ConvertToUTF8(this String str)
        {
            // Strings for which NotEmpty is false are returned unchanged. Otherwise the UTF-8
            // round trip returns an equal string, except that lone surrogates come back as U+FFFD.
            if (str.NotEmpty())
            {
                Byte[] utf8 = Encoding.UTF8.GetBytes(str);
                return Encoding.UTF8.GetString(utf8);
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// SortField must name a public property or field of T, or Expression.Property throws
        /// ArgumentException.
        /// </summary>
        public static IQueryable<T> OrderByField<T>(this IQueryable<T> q, string SortField, bool Ascending)
        {
            var param = Expression.Parameter(typeof(T), "p");
            var prop = Expression.Property(param, SortField);
            var exps = Expression.Lambda(prop, param);
            string method = Ascending ? "OrderBy" : "OrderByDescending";
            // These fill the TSource and TKey generic arguments of Queryable.OrderBy or
            // OrderByDescending.
            Type[] types = new Type[] { q.ElementType, exps.Body.Type };
            var mce = Expression.Call(typeof(Queryable), method, types, q.Expression, exps);
            return q.Provider.CreateQuery<T>(mce);
        }

        /// <summary>
        /// Creates a help tooltip connected with the selected control.
        /// </summary>
        /// <param name="ctrl">Control connected with the tooltip.</param>
        /// <param name="resourceKeyTitle">Resource key for a title in the current application resource file.</param>
        /// <param name="resourceKeyContent">Resource key for a text in the current application resource file.</param>
        public static void ShowHelpToolTip(this Control ctrl, string resourceKeyTitle, string resourceKeyContent)
        {
            // Tag marks that a tooltip is already attached, so only the first call per control
            // creates one. Later calls with other keys change nothing.
            if (ctrl.Tag.IsNull())
            {
                ToolTip toolTip = new ToolTip();
                toolTip.ToolTipTitle = ApplicationFamilyDownloaderPlugin.GetResourceString(resourceKeyTitle);
                toolTip.UseFading = true;
                toolTip.UseAnimation = true;
                // Shows the tip even while the form is inactive.
                toolTip.ShowAlways = true;
                // Times are in milliseconds: the tip appears after 2 s and stays for 10 s.
                toolTip.AutoPopDelay = 10000;
                toolTip.InitialDelay = 2000;
                toolTip.ReshowDelay = 2000;
                toolTip.SetToolTip(ctrl, ApplicationFamilyDownloaderPlugin.GetResourceString(resourceKeyContent));

                toolTip.Active = true;
                ctrl.Tag = toolTip;
            }
        }
    }
}
