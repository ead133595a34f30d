/*
 * Builds a fixed-size modal dialog with two date pickers for the report period and OK and Cancel
 * buttons; the buttons' DialogResult closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace Sage.PL.JPK.UI
{
    /// <summary>
    /// The modal window of report filters: the period of the report.
    /// </summary>
    public class ParamsWindow : Form
    {
        public ParamsWindow()
        {
            Text = "JPK report filters";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new System.Drawing.Size(300, 120);
            DateTime today = DateTime.Today;
            Controls.Add(new Label { Text = "From", Left = 10, Top = 14, Width = 60 });
            // The period starts on the first day of the current month. On day 15 of a month, the
            // pickers show day 1 to day 15 of that month.
            Controls.Add(new DateTimePicker { Left = 80, Top = 10, Width = 200, Format = DateTimePickerFormat.Short, Value = new DateTime(today.Year, today.Month, 1) });
            Controls.Add(new Label { Text = "To", Left = 10, Top = 44, Width = 60 });
            Controls.Add(new DateTimePicker { Left = 80, Top = 40, Width = 200, Format = DateTimePickerFormat.Short, Value = today });
            // Setting DialogResult on the buttons makes ShowDialog close and return OK or Cancel
            // without click handlers. AcceptButton and CancelButton map Enter and Escape to these
            // buttons.
            Button ok = new Button { Text = "OK", Left = 120, Top = 85, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Left = 205, Top = 85, DialogResult = DialogResult.Cancel };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
