/*
 * Shows the license text in a read-only, scrolling box, with an OK button and a check box that
 * decides whether the dialog appears when the program starts. The check box starts from the
 * ShowOnStartUp user setting. Whatever state the box has when the form closes is written back and
 * saved, whichever way the form is closed, not only by OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SCOMMaintenanceToolGUI
{
    /// <summary>
    /// The License Agreement dialog; its check box sets whether it shows when the program starts.
    /// </summary>
    public class Eula : Form
    {
        private TextBox agreementText;
        private CheckBox showOnStartUp;
        private Button okButton;

        public Eula()
        {
            agreementText = new TextBox();
            agreementText.Multiline = true;
            agreementText.ReadOnly = true;
            agreementText.ScrollBars = ScrollBars.Vertical;
            agreementText.Location = new Point(12, 12);
            agreementText.Size = new Size(460, 200);
            agreementText.Text = "SCOM Scheduling Manager" + Environment.NewLine + Environment.NewLine +
                "This software is provided \"as is\", without warranty of any kind. You use it at your own risk: " +
                "the authors are not liable for any damage that comes from its use, including changes that it makes " +
                "to the overrides of your management group.";
            showOnStartUp = new CheckBox();
            showOnStartUp.Location = new Point(12, 222);
            showOnStartUp.Size = new Size(300, 24);
            showOnStartUp.Text = "Show this agreement on start up";
            // Starting from the saved value means that opening the dialog from the Help menu and
            // closing it leaves the setting as it was, unless the user toggles the box.
            showOnStartUp.Checked = Properties.Settings.Default.ShowOnStartUp;
            okButton = new Button();
            okButton.Location = new Point(397, 222);
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            this.Controls.Add(agreementText);
            this.Controls.Add(showOnStartUp);
            this.Controls.Add(okButton);
            this.AcceptButton = okButton;
            this.ClientSize = new Size(484, 258);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "License Agreement";
            this.FormClosed += new FormClosedEventHandler(Eula_FormClosed);
        }

        /// <summary>
        /// Keeps the user's choice for the next start.
        /// </summary>
        private void Eula_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosed fires for OK, Enter and the title bar's close button alike, so every way
            // out records the box's state.
            Properties.Settings.Default.ShowOnStartUp = showOnStartUp.Checked;
            // Save persists the setting for later runs; without it the change would last only
            // until the program exits.
            Properties.Settings.Default.Save();
        }
    }
}
