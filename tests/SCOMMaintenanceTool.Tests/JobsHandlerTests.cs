/*
 * Runs the JobsHandler service in-process against the files that the window helpers write. It then
 * waits on Maintenance.xml, ManagementGroup.xml and the log for the worker's results. The service
 * is started and stopped by invoking ServiceBase's protected OnStart and OnStop through
 * reflection, and Dispose always stops it and waits out its last pass. The worker runs on its own
 * thread and rewrites files, so tests poll with WaitFor or SpinWait instead of assuming timings.
 * Some tests edit the files while the service runs, to feed the worker new, moved or broken input.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Xml;
using SCOMMaintenanceToolGUI;
using Xunit;

/// <summary>
/// The service runs on the files that the window wrote, as mono-service runs it: OnStart, then
/// OnStop.
/// </summary>
public class JobsHandlerTests : ToolTestBase
{
    /// <summary>
    /// These are the ids of the HTTP Check monitor and the web02 object, the same values that the
    /// window writes into a job's MonitorId and MonitorObjectId.
    /// </summary>
    private const string HttpCheckId = "f6b752ac-b07b-4824-acf8-045f286f134f";
    private const string Web02Id = "05bb58c5-8423-4d59-b2fb-b125e331bf09";
    /// <summary>
    /// xUnit builds a new test class instance for each test, so every test gets its own service
    /// object, which Dispose stops.
    /// </summary>
    private JobsHandler.Program.Service m_Service = new JobsHandler.Program.Service();

    public override void Dispose()
    {
        // Stopping first and then waiting longer than one pass means the worker has finished with
        // the files before the test's own cleanup runs.
        StopService();
        // The worker ends after its pass, which takes a second.
        Thread.Sleep(1500);
        base.Dispose();
    }

    private void StartService()
    {
        // MethodInfo.Invoke on a virtual method dispatches to the override, so ServiceBase's
        // method info runs JobsHandler's own OnStart, here with an empty argument list.
        typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_Service, new object[] { new string[0] });
    }

    private void StopService()
    {
        // OnStop takes no parameters, so the argument array is null.
        typeof(ServiceBase).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_Service, null);
    }

    /// <summary>
    /// Logs in through the window and adds a job for web02 with the monitor, from start to end.
    /// </summary>
    private static void AddJobInWindow(string monitorName, DateTime start, DateTime end)
    {
        // The window is closed after the job is added, so only its files, JHdetails.xml and
        // Maintenance.xml, are left for the service.
        Form1 window = PickMonitor("Lab Web Server", monitorName);
        AddJob(window, "web02.lab.local", start, "False", end, "True");
        window.Close();
    }

    /// <summary>
    /// Rereads the file until the condition holds, for at most 20 seconds.
    /// </summary>
    private static XmlDocument WaitFor(string file, Func<XmlDocument, bool> condition)
    {
        XmlDocument doc = new XmlDocument();
        // The loop sleeps 100 ms between reads, so it makes at most about 200 attempts in the 20
        // seconds.
        for (DateTime end = DateTime.Now.AddSeconds(20); DateTime.Now < end; Thread.Sleep(100))
        {
            try
            {
                doc.Load(file);
                if (condition(doc))
                {
                    return doc;
                }
            }
            catch (Exception)
            {
                // The service is writing the file.
            }
        }
        // The message carries the last eight log lines, newest first, to show where the worker
        // stopped.
        throw new System.TimeoutException(file + " never reached the state: " + string.Join(" | ", LogMessages().Reverse().Take(8)));
    }

    private static string Active(XmlDocument jobs)
    {
        // This reads the first job only, and throws a NullReferenceException when there is no job
        // or the job has no Active element.
        return jobs.SelectSingleNode("/SCOMMaintenance/job/Active").InnerText;
    }

    private static XmlElement[] Overrides(XmlDocument group)
    {
        return group.SelectNodes("/ManagementGroup/Overrides/Override").Cast<XmlElement>().ToArray();
    }

    /// <summary>
    /// This does a whole-file read, edit and save. The tests call it before StartService, so it
    /// cannot race with the worker.
    /// </summary>
    private static void EditJobs(Action<XmlDocument> edit)
    {
        XmlDocument jobs = new XmlDocument();
        jobs.Load("Maintenance.xml");
        edit(jobs);
        jobs.Save("Maintenance.xml");
    }

    [Fact]
    public void Start_ConnectsWithDetailsThatTheWindowWrote()
    {
        LogIn("localhost").Close();

        StartService();

        // The service reads the details file that the window wrote and connects with them.
        Assert.Contains("successufly connect to scom", LogMessages());
        Assert.True(JobsHandler.GlobalVariables.ServiceRunning);
        Assert.True(JobsHandler.GlobalVariables.MainMG.IsConnected);
    }

    [Fact]
    public void Start_WithoutDetailsFileOrReachableServerLogsErrorAndShutsDown()
    {
        // No details file exists yet, so the start fails on reading it.
        StartService();

        Assert.Contains(LogMessages(), m => m.Contains("FileNotFoundException") && m.Contains("JHdetails.xml"));
        // The shutdown line comes last, so a failed start ends the service instead of leaving the
        // worker running.
        Assert.Equal("Service Shutdown", LogMessages().Last());
        Assert.False(JobsHandler.GlobalVariables.ServiceRunning);

        // The server named in the details can no longer be reached.
        LogIn("localhost").Close();
        // Only the server element's text changes; the other details stay valid.
        File.WriteAllText("JHdetails.xml", File.ReadAllText("JHdetails.xml").Replace(">localhost<", ">scom01<"));

        StartService();

        Assert.Contains(LogMessages(), m => m.Contains("ServerDisconnectedException") && m.Contains("scom01"));
        Assert.Equal("Service Shutdown", LogMessages().Last());
        Assert.False(JobsHandler.GlobalVariables.ServiceRunning);
    }

    [Fact]
    public void Worker_WritesStartValueInsideWindowAndEndValueAfterIt()
    {
        DateTime today = DateTime.Today;
        // This window runs from midnight to 23:59, so it holds the current time.
        AddJobInWindow("HTTP Check", today, today.AddHours(23).AddMinutes(59));
        // A window whose end comes before its start runs past midnight, and holds now.
        AddJobInWindow("Computer Ping", DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(-10));
        StartService();

        // Both jobs' Active become "Yes" once the worker sees them inside their windows.
        WaitFor("Maintenance.xml", jobs => jobs.SelectNodes("/SCOMMaintenance/job/Active").Cast<XmlNode>().All(a => a.InnerText == "Yes"));
        XmlElement[] inside = Overrides(WaitFor("ManagementGroup.xml", group => Overrides(group).Length == 2));
        // HTTP Check's override goes into its own pack. The sealed Computer Ping monitor's
        // override goes into Scom.MaintenanceMode.MP, the pack that
        // Worker_TriesFailingJobOnceASecond removes to make that job fail.
        Assert.Equal(new[] { "Lab.Web.Monitoring", "Scom.MaintenanceMode.MP" }, inside.Select(o => o.GetAttribute("ManagementPack")));
        // Inside the window, the start time's property value, False, is written.
        Assert.All(inside, o => Assert.Equal("False", o.GetAttribute("Value")));
        Assert.Equal(HttpCheckId, inside[0].GetAttribute("TargetId"));
        Assert.Equal(Web02Id, inside[0].GetAttribute("ContextObjectId"));

        // The window moves away from now through a pending copy of the file.
        XmlDocument moved = new XmlDocument();
        moved.Load("Maintenance.xml");
        // The half-hour window is placed about twelve hours from now: at 10:xx it becomes 13:00 to
        // 13:30, and at 15:xx it becomes 01:00 to 01:30, so now is outside either way.
        string hour = (DateTime.Now.Hour < 12 ? "13" : "01");
        foreach (XmlNode job in moved.SelectNodes("/SCOMMaintenance/job"))
        {
            job.SelectSingleNode("StartTime/Value").InnerText = hour + ":00";
            job.SelectSingleNode("EndTime/Value").InnerText = hour + ":30";
        }
        moved.Save("Maintenance.xml.part");
        // Saving under .part and then renaming means Maintenance.xml.tmp never exists half
        // written. The worker takes up the .tmp file in place of Maintenance.xml.
        File.Move("Maintenance.xml.part", "Maintenance.xml.tmp");

        WaitFor("Maintenance.xml", jobs => jobs.SelectNodes("/SCOMMaintenance/job/Active").Cast<XmlNode>().All(a => a.InnerText == "No"));
        // The worker consumes the .tmp file once it has adopted it.
        Assert.False(File.Exists("Maintenance.xml.tmp"));
        // Outside the window, the end time's property value, True, is written.
        XmlElement[] after = Overrides(WaitFor("ManagementGroup.xml", group => Overrides(group).All(o => o.GetAttribute("Value") == "True")));
        // The same override names carry the new values, so the worker updates the existing
        // overrides instead of adding new ones.
        Assert.Equal(inside.Select(o => o.GetAttribute("Name")), after.Select(o => o.GetAttribute("Name")));
    }

    [Fact]
    public void Worker_RemovesJobWhoseObjectIsGone()
    {
        AddJobInWindow("HTTP Check", DateTime.Today, DateTime.Today.AddHours(23).AddMinutes(59));
        // A random id names no object of the group, so the job points at an object that is gone.
        EditJobs(jobs => jobs.SelectSingleNode("//MonitorObjectId").InnerText = Guid.NewGuid().ToString());

        StartService();

        WaitFor("Maintenance.xml", jobs => jobs.SelectNodes("/SCOMMaintenance/job").Count == 0);
        Assert.Contains("The job has been removed.", LogMessages());
        // The removed job leaves no override behind.
        Assert.Empty(Overrides(WaitFor("ManagementGroup.xml", group => true)));
    }

    [Fact]
    public void Worker_TakesIdOfDuplicateOverrideAndPassesOverOtherKinds()
    {
        XmlDocument group = new XmlDocument();
        group.Load("ManagementGroup.xml");
        // The monitor also holds a configuration override for web02.
        XmlElement configuration = group.CreateElement("Override");
        configuration.SetAttribute("Name", "Web02HttpCheckTimeout");
        configuration.SetAttribute("ManagementPack", "Lab.Web.Monitoring");
        configuration.SetAttribute("TargetId", HttpCheckId);
        configuration.SetAttribute("ContextObjectId", Web02Id);
        configuration.SetAttribute("Parameter", "TimeoutSeconds");
        group.SelectSingleNode("/ManagementGroup/Overrides").AppendChild(configuration);
        // This is an existing property override of the same monitor, object and Enabled property
        // under its own name. The configuration override above has no Property attribute and must
        // be passed over.
        XmlElement existing = group.CreateElement("Override");
        existing.SetAttribute("Name", "Web02HttpCheckOff");
        existing.SetAttribute("ManagementPack", "Lab.Web.Monitoring");
        existing.SetAttribute("TargetId", HttpCheckId);
        existing.SetAttribute("ContextObjectId", Web02Id);
        existing.SetAttribute("Context", "3bbc76bc-a738-49f5-8d14-053bdf8b7cc2");
        existing.SetAttribute("Property", "Enabled");
        existing.SetAttribute("Value", "True");
        existing.SetAttribute("DisplayName", "web02.lab.local");
        group.SelectSingleNode("/ManagementGroup/Overrides").AppendChild(existing);
        group.Save("ManagementGroup.xml");
        AddJobInWindow("HTTP Check", DateTime.Today, DateTime.Today.AddHours(23).AddMinutes(59));
        // A job whose Property doesn't name the existing override's property doesn't find it, so
        // its own id makes a second override of the same monitor, object and property.
        EditJobs(jobs => jobs.SelectSingleNode("/SCOMMaintenance/job/Property").InnerText = "");

        StartService();

        XmlDocument taken = WaitFor("Maintenance.xml", jobs => Active(jobs) == "Yes");
        // The stub's Verify rejects the second override and names the existing one in its
        // ExceptionParameters. The job ends up holding that existing override's name.
        Assert.Equal("Web02HttpCheckOff", taken.SelectSingleNode("/SCOMMaintenance/job/OverrideIdentifier").InnerText);
        Assert.Contains(LogMessages(), m => m.StartsWith("Trying to create an override with id 'ManualOverrideForMonitorObject"));
        XmlElement stored = Overrides(WaitFor("ManagementGroup.xml", g => true)).Single(o => o.HasAttribute("Property"));
        // Only one property override exists afterwards, and it now holds the start value False, so
        // the existing override was changed and no second one was stored.
        Assert.Equal("False", stored.GetAttribute("Value"));
    }

    [Fact]
    public void Worker_WaitsOutHalfWrittenOrUnreadableJobsFile()
    {
        AddJobInWindow("HTTP Check", DateTime.Today, DateTime.Today.AddHours(23).AddMinutes(59));
        string whole = File.ReadAllText("Maintenance.xml");
        // The window has begun to save the file.
        File.WriteAllText("Maintenance.xml", "");
        // Counting the matching log lines beforehand means only messages from this run satisfy the
        // wait below.
        int before = LogMessages().Count(m => m.Contains("Root element is missing."));

        StartService();
        // The result is not asserted here; the empty file only has to be met at least once before
        // it is replaced.
        SpinWait.SpinUntil(() => LogMessages().Count(m => m.Contains("Root element is missing.")) > before, 20000);
        // Then the file holds a job without its Active element.
        before = LogMessages().Count(m => m.Contains("NullReferenceException"));
        // Removing the Active element makes the worker's pass fail with a NullReferenceException,
        // which is logged while the service keeps running.
        File.WriteAllText("Maintenance.xml", whole.Replace("<Active>Enabled</Active>", ""));
        Assert.True(SpinWait.SpinUntil(() => LogMessages().Count(m => m.Contains("NullReferenceException")) > before, 20000));
        File.WriteAllText("Maintenance.xml", whole);

        // Once the whole file is back, the same service takes up the job, so the earlier failures
        // did not stop the worker.
        WaitFor("Maintenance.xml", jobs => Active(jobs) == "Yes");
    }

    [Fact]
    public void Worker_TriesFailingJobOnceASecond()
    {
        // The sealed monitor's override needs a pack that this group lacks.
        XmlDocument group = new XmlDocument();
        group.Load("ManagementGroup.xml");
        XmlNode pack = group.SelectSingleNode("//ManagementPack[@Name='Scom.MaintenanceMode.MP']");
        // Removing Scom.MaintenanceMode.MP leaves the sealed monitor's override with no pack to go
        // into.
        pack.ParentNode.RemoveChild(pack);
        group.Save("ManagementGroup.xml");
        AddJobInWindow("Computer Ping", DateTime.Today, DateTime.Today.AddHours(23).AddMinutes(59));
        // This counts only the failure lines for this object and monitor.
        Func<int> failures = () => LogMessages().Count(m => m.StartsWith("Problem for Object:'web02.lab.local' Monitor:'Computer Ping'"));

        StartService();
        SpinWait.SpinUntil(() => failures() > 0, 20000);
        // Waiting a further 1.5 seconds lets about one or two more passes run.
        Thread.Sleep(1500);

        // One to three failures in that time means the job is retried on each pass, about once a
        // second, and not in a tight loop.
        Assert.InRange(failures(), 1, 3);
        // A job that keeps failing is never marked "Yes" and keeps its "Enabled" value.
        Assert.Equal("Enabled", Active(WaitFor("Maintenance.xml", jobs => true)));
    }

    [Fact]
    public void Stop_EndsWorkerAfterItsPass()
    {
        AddJobInWindow("HTTP Check", DateTime.Today, DateTime.Today.AddHours(23).AddMinutes(59));
        StartService();
        WaitFor("Maintenance.xml", jobs => Active(jobs) == "Yes");

        StopService();
        Thread.Sleep(500);
        // The pending file is placed after the stop, so a worker that was still running would
        // consume it.
        File.Copy("Maintenance.xml", "Maintenance.xml.tmp");
        Thread.Sleep(1500);

        Assert.Equal("Service Shutdown", LogMessages().Last());
        // The .tmp file is still there after more than a pass's time, so no pass ran after the
        // stop.
        Assert.True(File.Exists("Maintenance.xml.tmp"));
    }
}
