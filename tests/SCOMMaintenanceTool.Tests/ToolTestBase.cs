using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using log4net;
using log4net.Appender;
using SCOMMaintenanceToolGUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in the folder where both programs run, from the stand-in's own data and with
/// no jobs or login files; the window's steps are the user's.
/// </summary>
public abstract class ToolTestBase : IDisposable
{
    private Timer m_DialogTimer;
    protected List<string> m_Dialogs = new List<string>();

    protected ToolTestBase()
    {
        File.Copy("ManagementGroup.original.xml", "ManagementGroup.xml", true);
        foreach (string name in new string[] { "Maintenance.xml", "Maintenance.xml.tmp", "JHdetails.xml" })
        {
            File.Delete(name);
        }
        SCOMMaintenanceToolGUI.GlobalVariables.MainMG = null;
        SCOMMaintenanceToolGUI.Properties.Settings.Default.ShowOnStartUp = false;
    }

    public virtual void Dispose()
    {
        if (m_DialogTimer != null)
        {
            m_DialogTimer.Dispose();
        }
        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
        {
            form.Close();
        }
    }

    /// <summary>
    /// From now on each dialog that opens is answered, and its title kept in m_Dialogs.
    /// </summary>
    protected void AnswerDialogs(DialogResult answer)
    {
        m_DialogTimer = new Timer();
        m_DialogTimer.Interval = 100;
        m_DialogTimer.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
            {
                m_Dialogs.Add(form.Text);
                form.DialogResult = answer;
            }
        };
        m_DialogTimer.Start();
    }

    protected static string[] LogMessages()
    {
        return LogManager.GetAllRepositories().SelectMany(r => r.GetAppenders()).OfType<MemoryAppender>()
            .SelectMany(a => a.GetEvents()).Select(e => e.RenderedMessage).ToArray();
    }

    protected static T Get<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true)[0];
    }

    protected static Form1 OpenWindow()
    {
        Form1 window = new Form1();
        window.Show();
        return window;
    }

    /// <summary>
    /// Fills in the login box and clicks Login.
    /// </summary>
    protected static Form1 LogIn(string server)
    {
        Form1 window = OpenWindow();
        Get<TextBox>(window, "Server_textBox").Text = server;
        Get<TextBox>(window, "Username_textbox").Text = "operator";
        Get<TextBox>(window, "Password_textbox").Text = "Secret#1";
        Get<TextBox>(window, "Domain_textBox").Text = "LAB";
        Get<Button>(window, "LoginBtn").PerformClick();
        return window;
    }

    /// <summary>
    /// Logs in and picks a class and a monitor, which fills the grid of objects.
    /// </summary>
    protected static Form1 PickMonitor(string className, string monitorName)
    {
        Form1 window = LogIn("localhost");
        Get<ComboBox>(window, "Class_ComboBox").SelectedItem = className;
        Get<ComboBox>(window, "Monitor_comboBox").SelectedItem = monitorName;
        return window;
    }

    /// <summary>
    /// Selects the object's row and adds a job for the window from start to end.
    /// </summary>
    protected static void AddJob(Form1 window, string objectName, DateTime start, string startValue, DateTime end, string endValue)
    {
        Get<TabControl>(window, "tabControl1").SelectedIndex = 0;
        DataGridView objects = Get<DataGridView>(window, "dataGridView1");
        objects.ClearSelection();
        objects.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == objectName).Selected = true;
        Get<DateTimePicker>(window, "timePickerStart").Value = start;
        Get<DateTimePicker>(window, "timePickerEnd").Value = end;
        Get<ComboBox>(window, "startTimeValue").SelectedItem = startValue;
        Get<ComboBox>(window, "endTimeValue").SelectedItem = endValue;
        Get<Button>(window, "AddJob").PerformClick();
    }

    protected static XmlNodeList Jobs()
    {
        XmlDocument doc = new XmlDocument();
        doc.Load("Maintenance.xml");
        return doc.SelectNodes("/SCOMMaintenance/job");
    }

    protected static string LogBox(Form1 window)
    {
        return Get<TextBox>(window, "LogBox").Text;
    }
}
