/*
 * Builds the About dialog in code: a label with the application's product name and version on two
 * lines, and an OK button. The button's DialogResult closes a modal ShowDialog with OK, and as
 * AcceptButton it also answers Enter. The fixed border keeps the size that ClientSize sets.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SCOMMaintenanceToolGUI
{
    /// <summary>
    /// The About dialog: the product's name and version.
    /// </summary>
    public class About : Form
    {
        private Label productLabel;
        private Button okButton;

        public About()
        {
            productLabel = new Label();
            productLabel.Location = new Point(12, 12);
            productLabel.Size = new Size(260, 40);
            productLabel.Text = Application.ProductName + "\nVersion " + Application.ProductVersion;
            okButton = new Button();
            okButton.Location = new Point(197, 60);
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            this.Controls.Add(productLabel);
            this.Controls.Add(okButton);
            this.AcceptButton = okButton;
            this.ClientSize = new Size(284, 95);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
        }
    }
}
