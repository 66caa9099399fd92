/*
 * Shows the program's name, version and copyright, with an OK button that closes the dialog.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Geoids
{
    public class AboutBox : Form
    {
        /// <summary>
        /// Every control is built in code with fixed pixel bounds inside the 324 by 129 client
        /// area, so moving or widening a control means changing its SetBounds numbers and
        /// ClientSize together.
        /// </summary>
        public AboutBox()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));

            Label labelProduct = new Label();
            labelProduct.Name = "labelProduct";
            labelProduct.Text = Application.ProductName;
            // The bold font is derived from the form's own font, so it follows whatever font the
            // form has.
            labelProduct.Font = new Font(this.Font, FontStyle.Bold);
            labelProduct.SetBounds(12, 12, 300, 20);

            Label labelVersion = new Label();
            labelVersion.Name = "labelVersion";
            // The text comes from the assembly name's version, not from a file or product version
            // attribute.
            labelVersion.Text = "Version " + assembly.GetName().Version;
            labelVersion.SetBounds(12, 36, 300, 20);

            Label labelCopyright = new Label();
            labelCopyright.Name = "labelCopyright";
            labelCopyright.Text = copyright != null ? copyright.Copyright : string.Empty;
            labelCopyright.SetBounds(12, 60, 300, 20);

            Button okButton = new Button();
            okButton.Name = "okButton";
            okButton.Text = "OK";
            // A button with a DialogResult closes a modal dialog by itself and returns that
            // result, so no Click handler is needed.
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(237, 92, 75, 25);

            this.Text = "About " + Application.ProductName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(324, 129);
            // Making the same button both AcceptButton and CancelButton lets Enter and Escape both
            // close the dialog with OK.
            this.AcceptButton = okButton;
            this.CancelButton = okButton;
            this.Controls.AddRange(new Control[] { labelProduct, labelVersion, labelCopyright, okButton });
        }
    }
}
