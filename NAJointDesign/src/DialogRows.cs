/*
 * Builds the dialogs' two-column form tables and converts field text: labels sit in a fixed
 * 220-pixel column, controls fill the rest, and numbers are read and written in invariant culture
 * so the same text works under any locale.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NAJointDesign
{
    /// <summary>Lays the dialogs' labelled fields out in rows of a table.</summary>
    internal static class DialogRows
    {
        public static TableLayoutPanel Table()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 220));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            return table;
        }

        public static T Add<T>(TableLayoutPanel table, string label, T control) where T : Control
        {
            control.Width = 200;
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 3, 3) });
            // The label goes in before the control so that each pair fills one row, because the
            // panel fills its two columns in order.
            table.Controls.Add(control);
            return control;
        }

        public static ComboBox Choices(params string[] items)
        {
            var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            combo.Items.AddRange(items);
            return combo;
        }

        public static double Number(string text, double fallback)
        {
            // Text that fails to parse, including empty text, gives the fallback instead of
            // throwing.
            return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value) ? value : fallback;
        }

        public static string Text(double value)
        {
            // At most three decimals are kept, so 0.12345 becomes "0.123".
            return value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
