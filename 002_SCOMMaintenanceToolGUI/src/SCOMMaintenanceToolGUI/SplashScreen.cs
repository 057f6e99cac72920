using System.Drawing;
using System.Windows.Forms;

namespace SCOMMaintenanceToolGUI
{
    /// <summary>
    /// A small window shown while logging in to the management group.
    /// </summary>
    public class SplashScreen : Form
    {
        private static SplashScreen m_Splash = null;

        public SplashScreen()
        {
            Label message = new Label();
            message.Dock = DockStyle.Fill;
            message.TextAlign = ContentAlignment.MiddleCenter;
            message.Text = "Connecting to the management group, please wait...";
            this.Controls.Add(message);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.Size = new Size(320, 80);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SCOM Scheduling Manager";
        }

        /// <summary>
        /// Shows the window and paints it at once, as the login that follows holds the UI thread.
        /// </summary>
        public static void ShowSplashScreen()
        {
            if (m_Splash == null)
            {
                m_Splash = new SplashScreen();
                m_Splash.Show();
                m_Splash.Refresh();
            }
        }

        /// <summary>
        /// Closes the window if it is shown.
        /// </summary>
        public static void CloseForm()
        {
            if (m_Splash != null)
            {
                m_Splash.Close();
                m_Splash = null;
            }
        }
    }
}
