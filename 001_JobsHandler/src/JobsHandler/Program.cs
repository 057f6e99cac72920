/*
 * Runs as a Windows service that turns the Enabled property of monitors on and off in a management
 * group, following time windows read from Maintenance.xml. Main either installs or uninstalls the
 * service from a console, or hands control to ServiceBase. OnStart reads connection details from
 * JHdetails.xml, connects through login, stores the group in GlobalVariables, then starts DoWork
 * on its own thread. DoWork makes a pass about once a second while GlobalVariables.ServiceRunning
 * is true, calling handleOverride for each job whose window has just opened or closed. OnStop
 * clears the flag to end the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.ServiceProcess;
using log4net;
using System.Reflection;
using log4net.Config;
using System.Xml;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using System.IO;
using System.Net;
using System.Threading;

namespace JobsHandler
{
    /// <summary>
    /// Static state shared by the service thread and the worker thread: OnStart sets MainMG before
    /// DoWork starts, and ServiceRunning is the worker loop's exit condition, which OnStop clears.
    /// </summary>
    static class GlobalVariables
    {
        private static ManagementGroup m_MainMG;
        private static bool m_ServiceRunning;
        public static ManagementGroup MainMG
        {
            get { return m_MainMG; }
            set { m_MainMG = value; }
        }
        public static bool ServiceRunning
        {
            get { return m_ServiceRunning; }
            set { m_ServiceRunning = value; }
        }
    }

    class Program
    {
        public const String ServiceName = "SMM - Jobs Handler";

        public class Service : ServiceBase
        {
            public Service()
            {
                ServiceName = Program.ServiceName;
            }

            /// <summary>
            /// Start connects synchronously, so the worker only starts once MainMG holds a
            /// connected group; the same group is passed as the thread argument, so DoWork's
            /// activeMG and GlobalVariables.MainMG are one object.
            /// </summary>
            protected override void OnStart(string[] args)
            {
                String state = Start();
                if (state == "ok")
                {
                    GlobalVariables.ServiceRunning = true;
                    Thread t = new Thread(new ParameterizedThreadStart(DoWork));
                    t.Start(GlobalVariables.MainMG);
                }
                // On a failed connection Program.Stop only writes a log line; no worker is started
                // and OnStart returns normally.
                if (state == "bad")
                {
                    Program.Stop();
                }
            }

            /// <summary>
            /// Clearing the flag doesn't interrupt the worker: it finishes its current pass,
            /// including up to a second of sleep, before the while test sees false.
            /// </summary>
            protected override void OnStop()
            {
                GlobalVariables.ServiceRunning = false;
                Program.Stop();
            }
        }

        public static readonly ILog log = LogManager.GetLogger(typeof(Program));

        static void Main(string[] args)
        {
            // Under the service control manager UserInteractive is false, so the console branch
            // only handles install and uninstall.
            if (System.Environment.UserInteractive)
            {
                // The arguments are joined with no separator, so the switch must make up the whole
                // argument text; anything else falls through the switch and Main returns without
                // doing anything.
                string parameter = string.Concat(args);
                switch (parameter)
                {
                    case "--install":
                        // InstallHelper runs this assembly's installers, which picks up Installer1
                        // through its RunInstaller attribute; "/u" runs them in uninstall mode.
                        ManagedInstallerClass.InstallHelper(new string[] { Assembly.GetExecutingAssembly().Location });
                        break;
                    case "--uninstall":
                        ManagedInstallerClass.InstallHelper(new string[] { "/u", Assembly.GetExecutingAssembly().Location });
                        break;
                }
            }
            else
            {
                // ServiceBase.Run blocks until the service stops, and the using then disposes the
                // Service.
                using (var service = new Service())
                    ServiceBase.Run(service);
            }
        }
        /// <summary>
        /// Returns "ok" or "bad" instead of throwing: any failure while loading the details file,
        /// reading its nodes, decrypting or connecting is logged and becomes "bad".
        /// </summary>
        private static String Start()
        {
            // Reads the log4net setup from the application configuration file before the first log
            // call.
            XmlConfigurator.Configure();
            log.Info("Start Jobs Handler");
            XmlDocument doc = new XmlDocument();

            string passphrase = "PASSWORD_PLACEHOLDER";            // the GUI's pair, can be any string
            string initVector = "SALT_PLACEHOLDER";    // must be 16 bytes
            // Decrypt below only recovers the password if it was encrypted with the same
            // passphrase and init vector.
            var rijndael = new RijndaelEnhanced(passphrase, initVector);
            try
            {
                // Paths are built from the executable's folder rather than the process's current
                // directory.
                string workingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                log.Debug("File path: " + workingDirectory + "\\JHdetails.xml");
                doc.Load(workingDirectory + "\\JHdetails.xml");
                // A missing node makes SelectSingleNode return null, so InnerText throws and the
                // catch turns it into "bad".
                String user = doc.SelectSingleNode("/JobsHandler/Username").InnerText;
                String server = doc.SelectSingleNode("/JobsHandler/Server").InnerText;
                String domain = doc.SelectSingleNode("/JobsHandler/Domain").InnerText;
                String pass = rijndael.Decrypt(doc.SelectSingleNode("/JobsHandler/Password").InnerText);
                log.Info("connect with user " + user);
                // login throws instead of returning an unconnected group, so MainMG is only ever
                // assigned a connected one.
                GlobalVariables.MainMG = login(user, pass, server, domain);
                log.Info("successufly connect to scom");
                return "ok";
            }
            catch (Exception e)
            {
                log.Error(e.ToString());
                return "bad";
            }
        }

        /// <summary>
        /// ParameterizedThreadStart takes a single object argument, so the group arrives as object
        /// and each use casts it back to ManagementGroup.
        /// </summary>
        private static void DoWork(Object activeMG)
        {
            try
            {
                string workingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Each pass reloads Maintenance.xml from disk, so edits made to the file between
                // passes are picked up without restarting the service.
                while (GlobalVariables.ServiceRunning)
                {
                    try
                    {
                        Boolean xmlChanged = false;
                        // One timestamp per pass means every job in the pass is compared against
                        // the same moment.
                        DateTime currentTime = System.DateTime.Now;
                        XmlDocument xmlMntFile = new XmlDocument();
                        // A staged copy, when present, replaces Maintenance.xml before loading and
                        // is then deleted. If the copy or delete fails on a locked file, the
                        // IOException handler below waits a second and the pass starts over.
                        if (File.Exists(workingDirectory + "\\Maintenance.xml.tmp"))
                        {
                            File.Copy(workingDirectory + "\\Maintenance.xml.tmp", workingDirectory + "\\Maintenance.xml", true);
                            File.Delete(workingDirectory + "\\Maintenance.xml.tmp");
                        }
                        xmlMntFile.Load(workingDirectory + "\\Maintenance.xml");
                        XmlNodeList mainNodes = xmlMntFile.SelectNodes("/SCOMMaintenance/job");
                        foreach (XmlNode n in mainNodes)
                        {
                            String StartTime = n.SelectSingleNode("StartTime/Value").InnerText;
                            String EndTime = n.SelectSingleNode("EndTime/Value").InnerText;
                            String monitorActive = n.SelectSingleNode("Active").InnerText;
                            try
                            {
                                // A value holding only a time of day is placed on today's date by
                                // Convert.ToDateTime, which is why the overnight case below needs
                                // its adjustment; an unparsable value throws and is logged for
                                // this job only.
                                DateTime windowStart = Convert.ToDateTime(StartTime);
                                DateTime windowEnd = Convert.ToDateTime(EndTime);
                                // A window whose end comes before its start runs past midnight.
                                if (windowEnd < windowStart)
                                {
                                    // Example for 22:00 to 02:00: at 01:00 the start moves to
                                    // yesterday 22:00, so the time is inside; at 23:00 the end
                                    // moves to tomorrow 02:00, so it is inside; at 12:00 the end
                                    // moves to tomorrow, but 12:00 is before 22:00, so it is
                                    // outside.
                                    if (currentTime <= windowEnd)
                                    {
                                        windowStart = windowStart.AddDays(-1);
                                    }
                                    else
                                    {
                                        windowEnd = windowEnd.AddDays(1);
                                    }
                                }

                                // Inside time range            
                                if ((currentTime.CompareTo(windowStart) >= 0 && currentTime.CompareTo(windowEnd) <= 0))
                                {
                                    // handleOverride returns "Yes" here, so the start value is
                                    // written once when the window opens.
                                    if (monitorActive != "Yes")
                                    {
                                        // Active is only updated after handleOverride returns; if
                                        // it throws, the job keeps its old value and the same
                                        // transition is tried again on the next pass.
                                        n.SelectSingleNode("Active").InnerText = handleOverride((ManagementGroup)activeMG, n, true);
                                        xmlChanged = true;
                                    }
                                }
                                // Outside time range
                                if ((currentTime.CompareTo(windowEnd) > 0 || currentTime.CompareTo(windowStart) < 0))
                                {
                                    // handleOverride returns "No" here, so the end value is
                                    // written once when the window closes.
                                    if (monitorActive != "No")
                                    {
                                        // This test is the exact complement of the inside test, so
                                        // each job takes one of the two branches in a pass.
                                        n.SelectSingleNode("Active").InnerText = handleOverride((ManagementGroup)activeMG, n, false);
                                        xmlChanged = true;
                                    }
                                }
                            }
                            catch (Microsoft.EnterpriseManagement.Common.ServerDisconnectedException cpe)
                            {
                                // The group is reconnected and Active is left as it was, so this
                                // job's transition is retried on the next pass.
                                log.Error(cpe);
                                ((ManagementGroup)activeMG).Reconnect();
                            }
                            catch (ManagementPackException mpe)
                            {
                                if (mpe.InnerException is ManagementPackException && (((ManagementPackException)mpe.InnerException).ExceptionCode.ToString() == "VerifyOverrideDuplicate"))
                                {
                                    String OverrideDangId = ((ManagementPackException)mpe.InnerException).ExceptionParameters[0];
                                    String OverrideKeepId = ((ManagementPackException)mpe.InnerException).ExceptionParameters[1];
                                    log.Error("Trying to create an override with id '" + OverrideDangId + "' but there is a duplicate with another override. his ID is '" + OverrideKeepId + "'");
                                    log.Debug("Now override the Manual Id to the one that SCOM created");
                                    // Storing the existing override's id makes the next pass build
                                    // the override with that id instead of the conflicting one;
                                    // Active isn't changed, so the transition is retried then.
                                    n.SelectSingleNode("OverrideIdentifier").InnerText = OverrideKeepId;
                                    xmlChanged = true;
                                }
                                else
                                {
                                    log.Error(mpe);
                                }
                            }
                            catch (ObjectNotFoundException objNF)
                            {
                                log.Error("Problem for Object:'" + n.SelectSingleNode("MonitorObjectName").InnerText + "' Monitor:'" + n.SelectSingleNode("MonitorName").InnerText + "' Class:'" + n.SelectSingleNode("ClassName").InnerText + "'");
                                log.Error(objNF);
                                // Removing the node and setting xmlChanged means the save below
                                // drops the job from Maintenance.xml for good.
                                n.ParentNode.RemoveChild(n);
                                log.Debug("The job has been removed.");
                                xmlChanged = true;
                            }
                            catch (Exception e)
                            {
                                log.Error("Problem for Object:'" + n.SelectSingleNode("MonitorObjectName").InnerText + "' Monitor:'" + n.SelectSingleNode("MonitorName").InnerText + "' Class:'" + n.SelectSingleNode("ClassName").InnerText + "'");
                                log.Error("Set Value for property Enable '" + n.SelectSingleNode("StartTime/Property").InnerText + "'");
                                log.Error(e.ToString());
                            }
                        }
                        // The file is only written when a pass changed Active or
                        // OverrideIdentifier or removed a job, so a pass without changes leaves
                        // Maintenance.xml untouched.
                        if (xmlChanged == true)
                        {
                            xmlMntFile.Save(workingDirectory + "\\Maintenance.xml");
                            xmlChanged = false;
                        }
                        // The windows are set in minutes, so one pass a second is enough.
                        Thread.Sleep(1000);
                    }
                    catch (Microsoft.EnterpriseManagement.Common.ServerDisconnectedException cpe)
                    {
                        // Unlike the other handlers this one doesn't sleep, so the next pass
                        // starts at once on the reconnected group.
                        log.Error(cpe);
                        ((ManagementGroup)activeMG).Reconnect();
                    }
                    catch (System.IO.IOException io)
                    {
                        // Also covers a Maintenance.xml that doesn't exist yet, since a missing
                        // file raises an IOException; the loop waits a second and tries again.
                        log.Error(io.Message);
                        Thread.Sleep(1000);
                    }
                    catch (XmlException xe)
                    {
                        // Maintenance.xml is being written by the window: read it again later.
                        log.Error(xe.Message);
                        Thread.Sleep(1000);
                    }
                    catch (Exception e)
                    {
                        // A job the pass can't read ends only this pass, not the worker.
                        log.Error(e.ToString());
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (Exception e)
            {
                // Reached only when a handler inside the loop throws, for example a failing
                // Reconnect; the worker thread then ends while the service itself keeps running.
                log.Error(e.ToString());
            }
        }

        /// <summary>
        /// Builds an override on the Enabled property of the job's monitor, scoped to the job's
        /// monitoring object, and commits it. The value comes from StartTime/Property when
        /// insideTimeRange is true and from EndTime/Property otherwise. It returns "Yes" or "No" to
        /// match, which DoWork stores in Active. Lookup, verify and commit failures are thrown to
        /// DoWork's per-job handlers.
        /// </summary>
        private static String handleOverride(ManagementGroup activeMG, XmlNode n, Boolean insideTimeRange)
        {
            ManagementPack Mp;
            ManagementPackClass MpClass;
            ManagementPackMonitor Mon;
            ManagementPackMonitorPropertyOverride Dover;
            MonitoringObject MonObj;
            String overrideID = String.Empty;
            // MonitorId, ClassId and MonitorObjectId must hold GUIDs; Guid.Parse throws on
            // anything else, and that happens before any change reaches the management group.
            Mon = GlobalVariables.MainMG.Monitoring.GetMonitor(Guid.Parse(n.SelectSingleNode("MonitorId").InnerText));
            MpClass = GlobalVariables.MainMG.EntityTypes.GetClass(Guid.Parse(n.SelectSingleNode("ClassId").InnerText));
            // Sealed management packs can't be edited, so overrides for their monitors go into the
            // pack named Scom.MaintenanceMode.MP; otherwise the monitor's own pack is used. The
            // [0] index throws if no pack matches the name.
            if (Mon.GetManagementPack().Sealed)
            {
                Mp = activeMG.ManagementPacks.GetManagementPacks(new ManagementPackCriteria("Name='Scom.MaintenanceMode.MP'"))[0];
            }
            else
            {
                Mp = activeMG.ManagementPacks.GetManagementPacks(new ManagementPackCriteria("Name='" + Mon.GetManagementPack().Name + "'"))[0];
            }

            // Looks up existing overrides on this monitor for this object, so their id can be
            // reused instead of adding a second override for the same target.
            ManagementPackOverrideCriteria overrideCriteria = new ManagementPackOverrideCriteria("TargetId = '" + Guid.Parse(n.SelectSingleNode("MonitorId").InnerText).ToString() + "' AND ContextObjectId = '" + Guid.Parse(n.SelectSingleNode("MonitorObjectId").InnerText).ToString() + "'");
            IList<ManagementPackOverride> overrideList = activeMG.Overrides.GetOverrides(overrideCriteria);
            if (overrideList.Count == 0)
            {
                overrideID = n.SelectSingleNode("OverrideIdentifier").InnerText;
            }
            else
            {
                foreach (ManagementPackOverride currOverride in overrideList)
                {
                    // A property override for the same property supplies the id and is written back
                    // to the job node; other kinds of override are passed over. If several match,
                    // the last one wins.
                    if (currOverride is ManagementPackMonitorPropertyOverride && ((ManagementPackMonitorPropertyOverride)currOverride).Property.ToString() == n.SelectSingleNode("Property").InnerText)
                    {
                        overrideID = currOverride.ToString();
                        n.SelectSingleNode("OverrideIdentifier").InnerText = overrideID;
                    }
                }
            }
            if (overrideID == string.Empty)
            {
                // If the Override ID was removed for some reason from ScomJH database through query.
                // so use the id that was in the xml file.
                overrideID = n.SelectSingleNode("OverrideIdentifier").InnerText;
            }
            // Each call builds a new override object under the chosen id; a conflict with another
            // override surfaces from Verify and is handled by DoWork's duplicate branch.
            Dover = new ManagementPackMonitorPropertyOverride(Mp, overrideID);
            MonObj = GlobalVariables.MainMG.GetMonitoringObject(Guid.Parse(n.SelectSingleNode("MonitorObjectId").InnerText));
            Dover.Monitor = Mon;
            // Only Enabled is ever set here; the job's Property node is used just to match
            // existing overrides and in log lines.
            Dover.Property = ManagementPackMonitorProperty.Enabled;
            if (insideTimeRange)
            {
                Dover.Value = n.SelectSingleNode("StartTime/Property").InnerText;
            }
            else
            {
                Dover.Value = n.SelectSingleNode("EndTime/Property").InnerText;
            }
            Dover.Context = MpClass;
            Dover.DisplayName = n.SelectSingleNode("MonitorObjectName").InnerText;
            // Context sets the class the override applies to, and ContextInstance narrows it to
            // the single monitoring object read from MonitorObjectId.
            Dover.ContextInstance = MonObj.Id;
            if (insideTimeRange)
            {
                log.Debug("Process Job Data for inside Time range: '" + n.SelectSingleNode("MonitorObjectName").InnerText + "' Monitor:'" + n.SelectSingleNode("MonitorName").InnerText + "' Class:'" + n.SelectSingleNode("ClassName").InnerText + "'");
                log.Debug("Set Value for property Enable '" + n.SelectSingleNode("StartTime/Property").InnerText + "'");
            }
            else
            {
                log.Debug("Process Job Data for outside Time range: '" + n.SelectSingleNode("MonitorObjectName").InnerText + "' Monitor:'" + n.SelectSingleNode("MonitorName").InnerText + "' Class:'" + n.SelectSingleNode("ClassName").InnerText + "'");
                log.Debug("Set property '" + n.SelectSingleNode("Property").InnerText + "' with value '" + n.SelectSingleNode("EndTime/Property").InnerText + "'");
            }
            // Verify runs first, so an invalid override, such as a duplicate, throws
            // ManagementPackException before AcceptChanges sends anything to the group.
            Mp.Verify();
            Mp.AcceptChanges();
            log.Debug("All changes have been accepted");
            if (insideTimeRange)
            {
                return "Yes";
            }
            return "No";
        }

        /// <summary>
        /// Only logs; it releases no connection and doesn't stop the worker, which ends through
        /// ServiceRunning once OnStop clears it.
        /// </summary>
        private static void Stop()
        {
            log.Info("Service Shutdown");
        }
        /// <summary>
        /// Returns a connected group, and throws if the connection is not valid or the server
        /// disconnects.
        /// </summary>
        public static ManagementGroup login(string sUsername, string sPassword, string sServer, string sDomain)
        {

            try
            {
                // The plain password is turned into a SecureString through NetworkCredential,
                // because the settings' Password takes that type.
                ManagementGroupConnectionSettings connectionSettings = new ManagementGroupConnectionSettings(sServer);
                connectionSettings.UserName = sUsername;
                connectionSettings.Password = (new NetworkCredential("", sPassword)).SecurePassword;
                connectionSettings.Domain = sDomain;

                ManagementGroup mg = ManagementGroup.Connect(connectionSettings);

                // Make sure the connection is valid
                if (mg.IsConnected == true)
                {
                    return (mg);
                }
                else
                {
                    throw (new System.InvalidOperationException("Not connected to an SDK Service."));
                }
            }
            catch (ServerDisconnectedException)
            {
                // Could be a bad username or password
                throw;
            }
            catch (ServiceNotRunningException e)
            {
                log.Debug(e.Message);

                // Could not connect to SDK service,
                // try to start the service and try connection again

                System.ServiceProcess.ServiceController service;
                // OMSDK is the service name on the target server; an exception from Start here
                // isn't caught and propagates out of login.
                service = new System.ServiceProcess.ServiceController("OMSDK", sServer);
                service.Start();
                // If the service doesn't reach Running within 20 seconds, WaitForStatus throws a
                // TimeoutException that also leaves login.
                service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, new TimeSpan(0, 0, 20));

                if (service.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    // The connection is retried once; a second ServiceNotRunningException from
                    // this Connect isn't caught and propagates to the caller.
                    ManagementGroupConnectionSettings connectionSettings = new ManagementGroupConnectionSettings(sServer);
                    connectionSettings.UserName = sUsername;
                    connectionSettings.Domain = sDomain;
                    connectionSettings.Password = (new NetworkCredential("", sPassword)).SecurePassword;

                    ManagementGroup mg = ManagementGroup.Connect(connectionSettings);

                    // Make sure the connection is valid
                    if (mg.IsConnected == true)
                    {
                        return (mg);
                    }
                    else
                    {
                        throw (new System.InvalidOperationException("Not connected to an SDK Service."));
                    }
                }
                else
                {
                    throw (new System.InvalidOperationException("Unable to restart and connect to the SDK Service."));
                }
            }
        }
    }
}
