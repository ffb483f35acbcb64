using System;
using System.Reflection;
using System.Windows.Forms;

namespace RenroDex.Licensing.Util
{
    /// <summary>
    /// Defines methods for substituting fragments in strings and Windows Forms controls.
    /// </summary>
    public class PerformTextSubstitution
    {
        /// <summary>
        /// Performs all known substitutions on the specified text.
        /// </summary>
        /// <param name="text">The text upon which to perform substitution.</param>
        /// <returns>The text with all known substitution applied.</returns>
        public static string On(string text)
        {
            // Null or empty text comes back unchanged and skips reflection.
            if (string.IsNullOrEmpty(text)) return text;
            // Each public static property of Get acts as a placeholder; a property Foo replaces
            // every "$(Foo)" in the text.
            var properties = typeof (Get).GetProperties(BindingFlags.Public | BindingFlags.Static);
            for (var i = 0; i < properties.Length; i++)
            {
                var property = properties[i];
                var target = "$(" + property.Name + ")";
                // Only string properties take part; other property types are skipped.
                if (property.PropertyType != typeof (string)) continue;
                var replacement = (string) property.GetValue(null, null);
                // A null value removes the placeholder instead of leaving "$(Name)" in the text.
                text = text.Replace(target, replacement ?? string.Empty);
            }
            return text;
        }

        /// <summary>
        /// Performs all known substitutions on the text of the specified control.
        /// </summary>
        /// <param name="control">A control on which to process text.</param>
        public static void On(Control control)
        {
            control.Text = On(control.Text);
        }

        /// <summary>
        /// Performs all known substitutions on the specified form and all its
        /// child controls.
        /// </summary>
        /// <param name="form">The form to process.</param>
        public static void On(Form form)
        {
            form.Text = On(form.Text);
            // Only direct children of the form are processed; controls nested inside panels or
            // group boxes keep their placeholders.
            foreach (Control control in form.Controls)
            {
                control.Text = On(control.Text);
            }
        }
    }
}
