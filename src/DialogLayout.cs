using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRen.MP2003.DataServer
{
    /// <summary>
    /// Layout helpers for the small dialogs that set their layout in code.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// Makes the form a fixed dialog of the given client size with OK and Cancel at its bottom
        /// right. Without onOk, OK closes the dialog at once; with it, the handler decides.
        /// </summary>
        internal static void Setup(Form form, string caption, int width, int height, EventHandler onOk)
        {
            form.Text = caption;
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;

            Button ok = Add(form, new Button(), width - 176, height - 34, 80, 25);
            ok.Text = "OK";
            if (onOk == null)
                ok.DialogResult = DialogResult.OK;
            else
                ok.Click += onOk;
            Button cancel = Add(form, new Button(), width - 88, height - 34, 80, 25);
            cancel.Text = "Отмена";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.CausesValidation = false;
            form.AcceptButton = ok;
            form.CancelButton = cancel;
        }

        /// <summary>
        /// Places the control and adds it to the parent; a width or height of 0 keeps the default.
        /// </summary>
        internal static T Add<T>(Control parent, T control, int x, int y, int width, int height) where T : Control
        {
            control.Location = new Point(x, y);
            if (width > 0)
                control.Width = width;
            if (height > 0)
                control.Height = height;
            parent.Controls.Add(control);
            return control;
        }

        internal static Label AddLabel(Control parent, string text, int x, int y)
        {
            Label label = Add(parent, new Label(), x, y + 3, 0, 0);
            label.AutoSize = true;
            label.Text = text;
            return label;
        }

        internal static Button AddButton(Control parent, string text, int x, int y, int width, EventHandler onClick)
        {
            Button button = Add(parent, new Button(), x, y, width, 25);
            button.Text = text;
            button.Click += onClick;
            return button;
        }
    }
}
