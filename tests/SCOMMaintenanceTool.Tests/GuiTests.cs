/*
 * Drives the main window, Form1, through its named controls as a user would, and checks what it
 * shows, what it logs and what it writes to JHdetails.xml and Maintenance.xml. Helpers inherited
 * from ToolTestBase open the window, log in, pick a class and monitor, add jobs and answer modal
 * dialogs; the tests read the titles of the dialogs that appeared back from m_Dialogs. Get looks
 * up a control of the window by its name. Several tests depend on files that an earlier step of
 * the same test wrote. One test moves the real mouse with xdotool, so it needs a display and that
 * tool.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using SCOMMaintenanceToolGUI;
using Xunit;

public class GuiTests : ToolTestBase
{
    /// <summary>
    /// Only the hours added to this fixed day matter, because a job keeps just the time of day (see
    /// the 22:00 and 23:30 checks in AddJob_AppendsJobAndShowsMaintenanceTab).
    /// </summary>
    private static readonly DateTime Today = new DateTime(2013, 5, 20);

    /// <summary>
    /// Adds jobs for web01 and web03, in that order.
    /// </summary>
    private static Form1 WindowWithTwoJobs()
    {
        Form1 window = PickMonitor("Lab Web Server", "HTTP Check");
        // Each job sets the monitor's property to False at its start and back to True at its end,
        // one hour later; web03's job starts two hours after web01's.
        AddJob(window, "web01.lab.local", Today.AddHours(1), "False", Today.AddHours(2), "True");
        AddJob(window, "web03.lab.local", Today.AddHours(3), "False", Today.AddHours(4), "True");
        return window;
    }

    [Fact]
    public void OpenWindow_ShowsLicenseAgreementFirst()
    {
        // The setting is forced on so that the test does not depend on a value saved by an earlier
        // run. The answer is queued before OpenWindow because the license dialog appears while the
        // window opens.
        SCOMMaintenanceToolGUI.Properties.Settings.Default.ShowOnStartUp = true;
        AnswerDialogs(DialogResult.OK);

        Form1 window = OpenWindow();

        // Exactly one dialog appears at start, the license agreement, and the About dialog does
        // not.
        Assert.Equal(new[] { "License Agreement" }, m_Dialogs);
        Assert.Equal("SCOM Scheduling Manager", window.Text);
        Assert.Equal(new[] { "Monitors", "Maintenance" }, Get<TabControl>(window, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Text));
    }

    [Fact]
    public void LogIn_WritesEncryptedDetailsAndListsSortedClasses()
    {
        Form1 window = LogIn("localhost");

        Assert.Contains("Connection succeeded.", LogBox(window));
        XmlDocument details = new XmlDocument();
        // The details file is read by a relative name, so it sits in the current directory, where
        // the service tests expect it too.
        details.Load("JHdetails.xml");
        Assert.Equal("operator", details.SelectSingleNode("/JobsHandler/Username").InnerText);
        Assert.Equal("localhost", details.SelectSingleNode("/JobsHandler/Server").InnerText);
        // The password must not be stored as typed; the Load test below shows that the window can
        // still turn it back into the original text.
        Assert.NotEqual("Secret#1", details.SelectSingleNode("/JobsHandler/Password").InnerText);
        // The classes are sorted by the text shown. A class with no display name shows its name
        // instead, which is why System.Entity appears among the display names and sorts last.
        Assert.Equal(new[] { "Lab Computer", "Lab Database", "Lab Web Server", "System.Entity" }, Get<ComboBox>(window, "Class_ComboBox").Items.Cast<string>());
    }

    [Fact]
    public void LogIn_WithEmptyServerFails()
    {
        Form1 window = LogIn("");

        Assert.Contains("An attempt to connect has failed, test your login data.", LogBox(window));
        // A failed connection writes no details file and lists no classes.
        Assert.False(File.Exists("JHdetails.xml"));
        Assert.Empty(Get<ComboBox>(window, "Class_ComboBox").Items);
    }

    [Fact]
    public void Load_FillsLoginFromDetailsFile()
    {
        // The first window writes the details file and is closed; a fresh window starts with empty
        // boxes and fills them only when Load is clicked.
        LogIn("localhost").Close();
        Form1 window = OpenWindow();

        Get<Button>(window, "Load_button").PerformClick();

        Assert.Equal("localhost", Get<TextBox>(window, "Server_textBox").Text);
        Assert.Equal("operator", Get<TextBox>(window, "Username_textbox").Text);
        // The password comes back as typed even though the file holds another text (see the LogIn
        // test), so whatever the file stores can be reversed.
        Assert.Equal("Secret#1", Get<TextBox>(window, "Password_textbox").Text);
        Assert.Equal("LAB", Get<TextBox>(window, "Domain_textBox").Text);
    }

    [Fact]
    public void Load_WithoutDetailsFileSaysSo()
    {
        Form1 window = OpenWindow();

        Get<Button>(window, "Load_button").PerformClick();

        Assert.Contains("The file JHdetails.xml doesn't exist", LogBox(window));
        // A missing file only logs a message and leaves the boxes empty.
        Assert.Equal("", Get<TextBox>(window, "Server_textBox").Text);
    }

    [Fact]
    public void PickClass_ListsUnitMonitorsOfClassAndItsBases()
    {
        Form1 window = LogIn("localhost");

        Get<ComboBox>(window, "Class_ComboBox").SelectedItem = "Lab Web Server";

        // Only unit monitors appear, sorted by display name; the class's aggregate monitor is left
        // out.
        Assert.Equal(new[] { "Application Pool State", "Computer Ping", "HTTP Check" }, Get<ComboBox>(window, "Monitor_comboBox").Items.Cast<string>());

        // A class with no display name is listed, and found, by its name.
        Get<ComboBox>(window, "Class_ComboBox").SelectedItem = "System.Entity";

        // Selecting the displayed text also sets GlobalVariables.SelectedClass, so the lookup from
        // text back to class works by name when there is no display name.
        Assert.Equal("System.Entity", SCOMMaintenanceToolGUI.GlobalVariables.SelectedClass.Name);
        Assert.Empty(Get<ComboBox>(window, "Monitor_comboBox").Items);
    }

    [Fact]
    public void PickMonitor_ListsObjectsOfClassSortedByName()
    {
        // The class also has an aggregate monitor with no display name.
        Form1 window = PickMonitor("Lab Web Server", "HTTP Check");

        DataGridView objects = Get<DataGridView>(window, "dataGridView1");
        // One row per object of the class, sorted by the first column; the second column holds the
        // object's domain-qualified name.
        Assert.Equal(new[] { "web01.lab.local", "web02.lab.local", "web03.lab.local" }, objects.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
        Assert.Equal("LAB\\web01", objects.Rows[0].Cells[1].Value);
    }

    [Fact]
    public void AddJob_AppendsJobAndShowsMaintenanceTab()
    {
        Form1 window = PickMonitor("Lab Web Server", "HTTP Check");

        AddJob(window, "web02.lab.local", Today.AddHours(22), "False", Today.AddHours(23).AddMinutes(30), "True");

        XmlNode job = Jobs().Cast<XmlNode>().Single();
        // Only the time of day is stored, in HH:mm form: the day plus 22 hours gives "22:00", and
        // 23 hours 30 minutes gives "23:30".
        Assert.Equal("22:00", job.SelectSingleNode("StartTime/Value").InnerText);
        Assert.Equal("False", job.SelectSingleNode("StartTime/Property").InnerText);
        Assert.Equal("23:30", job.SelectSingleNode("EndTime/Value").InnerText);
        Assert.Equal("True", job.SelectSingleNode("EndTime/Property").InnerText);
        Assert.Equal("05bb58c5-8423-4d59-b2fb-b125e331bf09", job.SelectSingleNode("MonitorObjectId").InnerText);
        Assert.Equal("web02.lab.local", job.SelectSingleNode("MonitorObjectName").InnerText);
        Assert.Equal("f6b752ac-b07b-4824-acf8-045f286f134f", job.SelectSingleNode("MonitorId").InnerText);
        Assert.Equal("HTTP Check", job.SelectSingleNode("MonitorName").InnerText);
        Assert.Equal("3bbc76bc-a738-49f5-8d14-053bdf8b7cc2", job.SelectSingleNode("ClassId").InnerText);
        Assert.Equal("Enabled", job.SelectSingleNode("Property").InnerText);
        // The identifier joins a fixed prefix, the MonitorObjectId above with its dashes removed,
        // and a dotted element name.
        Assert.Equal("ManualOverrideForMonitorObject05bb58c584234d59b2fbb125e331bf09Lab.WebServer.HttpCheck", job.SelectSingleNode("OverrideIdentifier").InnerText);
        // Index 1 is the Maintenance tab, the second page in the order checked by
        // OpenWindow_ShowsLicenseAgreementFirst.
        Assert.Equal(1, Get<TabControl>(window, "tabControl1").SelectedIndex);
        Assert.Equal("web02.lab.local", Get<DataGridView>(window, "dgvXml").Rows[0].Cells["DisplayName"].Value);
    }

    [Fact]
    public void AddJob_WithoutPropertyAddsNothing()
    {
        Form1 window = PickMonitor("Lab Web Server", "HTTP Check");

        // Passing null leaves the start time's property unselected, while the end's property is
        // set.
        AddJob(window, "web02.lab.local", Today.AddHours(22), null, Today.AddHours(23), "True");

        Assert.Contains("No Property was selected for time", LogBox(window));
        // The job is refused before anything is written, so Maintenance.xml gets no job.
        Assert.Empty(Jobs());
    }

    [Fact]
    public void Refresh_ListsEachJob()
    {
        Form1 window = WindowWithTwoJobs();

        // LoadXml rereads Maintenance.xml into dgvXml, the same table that AddJob already fills.
        Get<Button>(window, "LoadXml").PerformClick();

        DataGridView jobs = Get<DataGridView>(window, "dgvXml");
        Assert.Equal(new[] { "web01.lab.local", "web03.lab.local" }, jobs.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["DisplayName"].Value));
        // ActiveFlag shows the job's Active text, which is "Enabled" for a job just added.
        Assert.Equal("Enabled", jobs.Rows[1].Cells["ActiveFlag"].Value);
    }

    [Fact]
    public void Refresh_WithoutJobsFileLogsAndShowsEmptyTable()
    {
        Form1 window = OpenWindow();
        // The test switches to the Maintenance tab first, as a user would, before it refreshes
        // with no Maintenance.xml present.
        Get<TabControl>(window, "tabControl1").SelectedIndex = 1;

        Get<Button>(window, "LoadXml").PerformClick();

        Assert.Empty(Get<DataGridView>(window, "dgvXml").Rows);
        Assert.Contains("the file Maintenance.xml is not exist and can't load it into jobs table.", LogMessages());
    }

    [Fact]
    public void DeleteJob_RemovesSelectedJobWhenConfirmed()
    {
        Form1 window = WindowWithTwoJobs();
        DataGridView jobs = Get<DataGridView>(window, "dgvXml");
        // The user sorts the table so that web03 comes first, and selects it.
        jobs.Sort(jobs.Columns["DisplayName"], System.ComponentModel.ListSortDirection.Descending);
        jobs.ClearSelection();
        jobs.Rows[0].Selected = true;
        // This answers Yes to the confirmation, which the assertion below expects to be titled
        // "Delete Job".
        AnswerDialogs(DialogResult.Yes);

        Get<Button>(window, "buttonDeleteJob").PerformClick();

        Assert.Equal(new[] { "Delete Job" }, m_Dialogs);
        // The file is left with web01's job. So the row selected in the sorted view is matched to
        // web03's job, the file's second job, and not to the file's job at the same index.
        Assert.Equal("web01.lab.local", Jobs().Cast<XmlNode>().Single().SelectSingleNode("MonitorObjectName").InnerText);
        Assert.Equal("web01.lab.local", jobs.Rows.Cast<DataGridViewRow>().Single().Cells["DisplayName"].Value);
    }

    [Fact]
    public void ResetActiveFlag_EmptiesActiveOfRightClickedJob()
    {
        Form1 window = WindowWithTwoJobs();
        DataGridView jobs = Get<DataGridView>(window, "dgvXml");
        // Sorted by object, the second row is web01, the first job of the file.
        jobs.Sort(jobs.Columns["DisplayName"], System.ComponentModel.ListSortDirection.Descending);
        // This takes the screen point 5 pixels inside the first cell of row 1, which after the
        // descending sort is web01.
        System.Drawing.Rectangle cell = jobs.GetCellDisplayRectangle(0, 1, false);
        System.Drawing.Point where = jobs.PointToScreen(new System.Drawing.Point(cell.X + 5, cell.Y + 5));

        // The user clicks the second job, right-clicks it and clicks the menu's item.
        Process.Start("xdotool", "mousemove " + where.X + " " + where.Y + " click 1 click 3 sleep 1 mousemove_relative 15 8 click 1");
        // The loop pumps window messages, so the menu and its handler can run, until some row's
        // ActiveFlag becomes empty or 10 seconds pass.
        for (DateTime end = DateTime.Now.AddSeconds(10); DateTime.Now < end && jobs.Rows.Cast<DataGridViewRow>().All(r => r.Cells["ActiveFlag"].Value as string != ""); )
        {
            Application.DoEvents();
        }

        // In file order, web01's Active is emptied and web03's keeps "Enabled", so the action hit
        // the clicked job and not the file's second job.
        Assert.Equal(new[] { "", "Enabled" }, Jobs().Cast<XmlNode>().Select(n => n.SelectSingleNode("Active").InnerText));
        Assert.Equal("", jobs.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["DisplayName"].Value == "web01.lab.local").Cells["ActiveFlag"].Value);
    }

    [Fact]
    public void HelpMenu_OpensAndClosesAboutAndLicenseAgreement()
    {
        Form1 window = OpenWindow();
        AnswerDialogs(DialogResult.OK);
        MenuStrip menu = Get<MenuStrip>(window, "menuStrip1");
        ToolStripMenuItem help = (ToolStripMenuItem)menu.Items["helpToolStripMenuItem"];

        help.DropDownItems["aboutToolStripMenuItem"].PerformClick();
        // Both dialogs are closed by the OK answer queued before the clicks.
        help.DropDownItems["licenseAgreementToolStripMenuItem"].PerformClick();

        Assert.Equal(new[] { "About", "License Agreement" }, m_Dialogs);
        // After both dialogs close, the main window is the only open form.
        Assert.Same(window, Application.OpenForms.Cast<Form>().Single());
    }
}
