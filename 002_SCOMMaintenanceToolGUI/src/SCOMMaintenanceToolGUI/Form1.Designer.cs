using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.ServiceProcess;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Common;
using System.Net;
using System.Xml;
using System.IO;

namespace SCOMMaintenanceToolGUI
{
    public class Form1 : Form
    {
        private System.Windows.Forms.TextBox Username_textbox;
        private System.Windows.Forms.TextBox Password_textbox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button LoginBtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label Server_label;
        private System.Windows.Forms.TextBox Server_textBox;
        private System.Windows.Forms.ComboBox Class_ComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox Monitor_comboBox;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DateTimePicker timePickerStart;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DateTimePicker timePickerEnd;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage MonitorTab;
        private System.Windows.Forms.TabPage MaintenanceTab;
        private System.Windows.Forms.TextBox LogBox;
        private System.Windows.Forms.Button AddJob;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox startTimeValue;
        private System.Windows.Forms.ComboBox endTimeValue;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DataGridView dgvXml;
        private System.Windows.Forms.Button LoadXml;
        private System.Windows.Forms.CheckBox checkBoxWeekly;
        private System.Windows.Forms.CheckBox cbDay1;
        private System.Windows.Forms.CheckBox cbDay2;
        private System.Windows.Forms.CheckBox cbDay3;
        private System.Windows.Forms.CheckBox cbDay4;
        private System.Windows.Forms.CheckBox cbDay5;
        private System.Windows.Forms.CheckBox cbDay6;
        private System.Windows.Forms.CheckBox cbDay7;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Button buttonDeleteJob;
        private System.Windows.Forms.TextBox Domain_textBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button Load_button;
        private System.Windows.Forms.DataGridViewTextBoxColumn ObjectDisplayName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ObjectPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn Class;
        private System.Windows.Forms.DataGridViewTextBoxColumn Monitor;
        private System.Windows.Forms.DataGridViewTextBoxColumn DisplayName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Path;
        private System.Windows.Forms.DataGridViewTextBoxColumn Property;
        private System.Windows.Forms.DataGridViewTextBoxColumn STValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn STProperty;
        private System.Windows.Forms.DataGridViewTextBoxColumn ETValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ETProperty;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActiveFlag;
        private System.Windows.Forms.ToolStripMenuItem licenseAgreementToolStripMenuItem;

        /// <summary>
        /// Designer variable
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// class initialize
        /// </summary>
        public Form1()
        {
            //load logs
            log4net.Config.XmlConfigurator.Configure();
            GlobalVariables.log = log4net.LogManager.GetLogger(typeof(Form1));
            GlobalVariables.log.Debug("Load Application");
            InitializeComponent();

            Server_textBox.Text = "";
            Username_textbox.Text = "";
            Password_textbox.Text = "";
            Domain_textBox.Text = "";

            //Show EULA
            if (Properties.Settings.Default.ShowOnStartUp)
            {
                Eula f2 = new Eula();
                f2.ShowDialog();
            }
        }
        /// <summary>
        /// Login into MG button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginBtn_Click(object sender, EventArgs e)
        {
            try
            {
                //show splash screen
                SplashScreen.ShowSplashScreen();

                //connct to server
                ManagementGroupConnectionSettings connSettings;
                connSettings = new ManagementGroupConnectionSettings(this.Server_textBox.Text);
                connSettings.UserName = this.Username_textbox.Text;
                connSettings.Password = new NetworkCredential("", this.Password_textbox.Text).SecurePassword;
                connSettings.Domain = this.Domain_textBox.Text;
                LogBox.Text = "Connecting to the SDK Service as user: " + connSettings.UserName;
                GlobalVariables.MainMG = ManagementGroup.Connect(connSettings);

                if (GlobalVariables.MainMG.IsConnected == true)
                {
                    LogBox.AppendText(Environment.NewLine + "Connection succeeded.");
                    exportUserDetails();
                }
                else
                {
                    LogBox.AppendText(Environment.NewLine + "Not connected to an SDK Service.");
                }

            }

            catch (ServerDisconnectedException sde)
            {
                LogBox.AppendText(Environment.NewLine + "Connection failed. " + sde.Message);

                if (sde.InnerException != null)
                {
                    LogBox.AppendText(Environment.NewLine + sde.InnerException.Message);
                }

            }
            catch (ServiceNotRunningException snre)
            {
                LogBox.AppendText(Environment.NewLine + snre.Message);

                ServiceController sdkserviceController = new ServiceController("OMSDK", this.Server_textBox.Text);

                LogBox.AppendText(Environment.NewLine + "Attempting to start the SDK Service on " + this.Server_textBox.Text + ".");
                sdkserviceController.Start();
                sdkserviceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 20));

                if (sdkserviceController.Status == ServiceControllerStatus.Running)
                {

                    ManagementGroupConnectionSettings connSettings;
                    connSettings = new ManagementGroupConnectionSettings(this.Server_textBox.Text);
                    connSettings.UserName = this.Username_textbox.Text;
                    connSettings.Domain = this.Domain_textBox.Text;
                    connSettings.Password = new NetworkCredential("", this.Password_textbox.Text).SecurePassword;
                    GlobalVariables.MainMG = ManagementGroup.Connect(connSettings);

                    if (GlobalVariables.MainMG.IsConnected == true)
                    {
                        LogBox.AppendText(Environment.NewLine + "Connection succeeded.");
                    }
                    else
                    {
                        LogBox.AppendText(Environment.NewLine + "Not connected to an SDK Service.");
                    }
                }
                else
                {
                    LogBox.AppendText(Environment.NewLine + "Unable to restart and connect to the SDK Service.");
                }

            }
            catch (Exception ex)
            {
                LogBox.AppendText(Environment.NewLine + ex.Message);
            }

            //If a server entering incorrectly MG will return with out being defined
            if (GlobalVariables.MainMG == null)
            {
                LogBox.AppendText(Environment.NewLine + "An attempt to connect has failed, test your login data.");
                GlobalVariables.log.Error("MainMG is null, check conenction details.");
                SplashScreen.CloseForm();
                return;
            }
           
            //get class list

                GlobalVariables.ClassList = GlobalVariables.MainMG.EntityTypes.GetClasses();
                List<string> Classlist = new List<string>();
                foreach (ManagementPackClass mpc in GlobalVariables.ClassList)
                {
                    if (mpc.DisplayName == null)
                    {
                        Classlist.Add(mpc.ToString());
                    }
                    else
                        Classlist.Add(mpc.DisplayName);
                }
                Classlist.Sort();
                this.Class_ComboBox.Items.Clear();
                this.Class_ComboBox.Items.AddRange(Classlist.ToArray());
                SplashScreen.CloseForm();
                LogBox.AppendText(Environment.NewLine + "Finish loading and sorting class list.");
            

        }
        /// <summary>
        /// Class_ComboBox selection changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Class_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            //Get the class instance from the server
            string ComboItem = "";
            string ComboItemBase = "";
            foreach (ManagementPackClass mpc in GlobalVariables.ClassList)
            {
                if ((mpc.DisplayName ?? mpc.ToString()) == Class_ComboBox.SelectedItem.ToString())
                {
                    ComboItem = mpc.Id.ToString();
                    ComboItemBase = (mpc.Base == null ? "" : mpc.Base.Id.ToString());
                    GlobalVariables.SelectedClass = mpc;
                }
            }
            GlobalVariables.classCriteria = new ManagementPackClassCriteria("Id = '" + ComboItem + "'");
            if (ComboItemBase == "")
            {
                GlobalVariables.superClassCriteria = new ManagementPackClassCriteria("Id = '" + ComboItem + "'");
            }
            else
            {
                GlobalVariables.superClassCriteria = new ManagementPackClassCriteria("Id = '" + ComboItem + "'");
            }

            // Get List of class of ComboItem
            IList<ManagementPackClass> SelectedClassList = GlobalVariables.MainMG.EntityTypes.GetClasses(GlobalVariables.superClassCriteria);


            //create Monitor list
            this.Monitor_comboBox.Items.Clear();
            this.Monitor_comboBox.Text = "";

            List<string> lst = new List<string>();
            LogBox.AppendText(Environment.NewLine + "Create monitor list and init the global variable");

            //call recursive function to get the Monitors of base classes
            createMonitorList(SelectedClassList[0].Id.ToString(), lst);

            //sort list to get nice look in combobox
            lst.Sort();

            //Insert all the monitors that we found to the list box
            this.Monitor_comboBox.Items.AddRange(lst.ToArray());
            dataGridView1.DataSource = null;
            dataGridView1.Refresh();

        }
        /// <summary>
        /// Monitor_comboBox selection changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Monitor_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string mpInstanceId = "";

            //Get Monitor instance by selected name
            foreach (ManagementPackMonitor item in GlobalVariables.MonitorList)
            {
                if (item.DisplayName == Monitor_comboBox.SelectedItem.ToString())
                {
                    GlobalVariables.SelectedMonitor = item;
                }

            }

            // Get Class instance
            foreach (ManagementPackClass mpc in GlobalVariables.ClassList)
            {
                if ((mpc.DisplayName ?? mpc.ToString()) == Class_ComboBox.SelectedItem.ToString())
                {
                    mpInstanceId = mpc.Id.ToString();
                }
            }
            ManagementPackClassCriteria mpc1 = new ManagementPackClassCriteria("Id = '" + mpInstanceId + "'");
            ManagementPackClass SelectedClass = GlobalVariables.MainMG.EntityTypes.GetClasses(mpc1)[0];

            //get all objects that belongs to specific class in selected monitor
            MonitoringObjectCriteria moc = new MonitoringObjectCriteria("", SelectedClass);
            IList<MonitoringObject> monitoringObjectList = GlobalVariables.MainMG.GetMonitoringObjects(moc);

            LogBox.AppendText(Environment.NewLine + "Form monitor '" + Monitor_comboBox.SelectedItem.ToString() + "' there are " + monitoringObjectList.Count + " objects");

            DataTable table = new DataTable();
            table.Columns.Add("DisplayName", typeof(string));
            table.Columns.Add("Path", typeof(string));
            table.Columns.Add("MO", typeof(MonitoringObject));

            foreach (MonitoringObject mo in monitoringObjectList)
            {
                DataRow row = table.NewRow();
                row["DisplayName"] = mo.DisplayName;
                row["Path"] = mo.Path;
                row["MO"] = mo;
                table.Rows.Add(row);
            }
            DataView dv = new DataView(table);
            dv.Sort = "DisplayName";
            dataGridView1.DataSource = dv;
            dataGridView1.Columns["MO"].Visible = false;
            dataGridView1.Refresh();




        }
        /// <summary>
        /// Recursive function to get all monitors base classes monitors
        /// </summary>
        /// <param name="mpcId"></param>
        /// <param name="list"></param>
        private void createMonitorList(string mpcId, List<string> list)
        {
            ManagementPackClassCriteria mpc1 = new ManagementPackClassCriteria("Id = '" + mpcId + "'");

            ManagementPackClass SelectedClassInstance = GlobalVariables.MainMG.EntityTypes.GetClasses(mpc1)[0];

            //if the class has a base class get monitorlist
            if (SelectedClassInstance.Base != null)
            {
                createMonitorList(SelectedClassInstance.Base.Id.ToString(), list);
            }

            //monitors that associate to the base class
            ManagementPackMonitorCriteria MonitorCriteria = new
            ManagementPackMonitorCriteria("Target= '" + SelectedClassInstance.Id.ToString() + "'");

            //call function to get list of monitors that associated to the base class
            IList<ManagementPackMonitor> baseClassMonitorsList = GlobalVariables.MainMG.Monitoring.GetMonitors(MonitorCriteria);

            // Check if current monitor list is null if yes sets it to base class monitors else appends to existing list
            if (GlobalVariables.MonitorList == null)
            {
                GlobalVariables.MonitorList = baseClassMonitorsList;
            }
            else
            {
                GlobalVariables.MonitorList = GlobalVariables.MonitorList.Concat(baseClassMonitorsList).ToList();
            }

            //get only unit monitors that associated to the base class
            foreach (ManagementPackMonitor item in baseClassMonitorsList)
            {
                if (item.XmlTag == "UnitMonitor")
                {
                    list.Add(item.DisplayName);
                }
            }
        }
        /// <summary>
        /// Add entry for enable flag
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonEnable_Click(object sender, EventArgs e)
        {
            ManagementPack managementPack;
            MonitoringObject monitoringObject;
            ManagementPackMonitorPropertyOverride mpmpc;
            String objectName = string.Empty;
            String createID = string.Empty;
            String overrideID = string.Empty;
            overrideID = "ManualOverrideForMonitorObject";
            try
            {
                managementPack = GlobalVariables.MainMG.ManagementPacks.GetManagementPacks(new
                ManagementPackCriteria("Name='" + GlobalVariables.SelectedMonitor.GetManagementPack().Name + "'"))[0];
                if (dataGridView1.SelectedRows.Count != 0)
                {
                    objectName = dataGridView1.SelectedRows[0].Cells[0].Value.ToString();
                    monitoringObject = (MonitoringObject)dataGridView1.SelectedRows[0].Cells[2].Value;
                    overrideID += monitoringObject.Id.ToString().Replace("-", "") + GlobalVariables.SelectedMonitor.Identifier.Path[0].ToString();
                    mpmpc = new ManagementPackMonitorPropertyOverride(managementPack, overrideID);
                }
                else
                {
                    objectName = dataGridView1.SelectedCells[0].Value.ToString();
                    monitoringObject = (MonitoringObject)dataGridView1.Rows[
                    dataGridView1.SelectedCells[0].RowIndex].Cells[2].Value;
                    overrideID += monitoringObject.Id.ToString().Replace("-","") + GlobalVariables.SelectedMonitor.Identifier.Path[0].ToString();

                    mpmpc = new ManagementPackMonitorPropertyOverride(managementPack, overrideID);
                }
                mpmpc.Monitor = GlobalVariables.SelectedMonitor;
                mpmpc.Property = ManagementPackMonitorProperty.Enabled;
                mpmpc.Value = "False";
                mpmpc.Context = GlobalVariables.SelectedClass;
                mpmpc.DisplayName = objectName;
                mpmpc.ContextInstance = monitoringObject.Id;
                managementPack.Verify();
                managementPack.AcceptChanges();
                LogBox.AppendText(Environment.NewLine + "change enable value");
            }

            catch (Exception ex)
            {
                LogBox.AppendText(Environment.NewLine + ex.ToString());
                return;
            }

        }
        /// <summary>
        /// Main function, Add maintenance job to xml file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddJob_Click(object sender, EventArgs e)
        {
            MonitoringObject monitoringObject;
            FileManagement fileHandle = new FileManagement();
            fileHandle.CreateXMLFile("Maintenance.xml");
            string activeFlag = "Enabled";
            string overrideID = "ManualOverrideForMonitorObject";

            if (dataGridView1.SelectedRows.Count != 0)
            {
                monitoringObject = (MonitoringObject)dataGridView1.SelectedRows[0].Cells[2].Value;
                overrideID += monitoringObject.Id.ToString().Replace("-", "") + GlobalVariables.SelectedMonitor.Identifier.Path[0].ToString();
            }
            else
            {
                monitoringObject = (MonitoringObject)dataGridView1.Rows[
                dataGridView1.SelectedCells[0].RowIndex].Cells[2].Value;

                overrideID += monitoringObject.Id.ToString().Replace("-", "") + GlobalVariables.SelectedMonitor.Identifier.Path[0].ToString();
            }
            string monitorObjectId = monitoringObject.Id.ToString();
            string monitorObjectDName = monitoringObject.DisplayName.ToString();
            string monitorObjectPath = (monitoringObject.Path == null ? "" : monitoringObject.Path.ToString());
            string monitorId = GlobalVariables.SelectedMonitor.Id.ToString();
            string monitorDName = GlobalVariables.SelectedMonitor.DisplayName.ToString();
            string ClassId = GlobalVariables.SelectedClass.Id.ToString();
            string ClassDName = GlobalVariables.SelectedClass.DisplayName ?? GlobalVariables.SelectedClass.ToString();
            if (startTimeValue.SelectedItem == null || endTimeValue.SelectedItem == null)
            {
                LogBox.AppendText(Environment.NewLine + "No Property was selected for time");
            }
            else
            {
                fileHandle.AddJob(timePickerStart.Value, startTimeValue.SelectedItem.ToString(), timePickerEnd.Value, endTimeValue.SelectedItem.ToString(),
                    overrideID, monitorObjectId, monitorObjectDName, monitorObjectPath, monitorId, monitorDName,
                    ClassId, ClassDName, activeFlag);
            }

            tabControl1.SelectedIndex = 1;
        }
        /// <summary>
        /// Load jobs from xml file and show in table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadXml_Click(object sender, EventArgs e)
        {
            dgvXml.Rows.Clear();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load("Maintenance.xml");
                // Each row keeps its job's place in the file, which a sorted table no longer shows.
                int jobIndex = 0;
                foreach (XmlNode node in doc.SelectNodes("/SCOMMaintenance/job"))
                {
                    string className = (node.SelectSingleNode("ClassName") == null ? "" : node.SelectSingleNode("ClassName").InnerText);
                    string monitorName = (node.SelectSingleNode("MonitorName") == null ? "" : node.SelectSingleNode("MonitorName").InnerText);
                    string monitorObjectName = (node.SelectSingleNode("MonitorObjectName") == null ? "" : node.SelectSingleNode("MonitorObjectName").InnerText);
                    string monitorObjectPath = (node.SelectSingleNode("MonitorObjectPath") == null ? "" : node.SelectSingleNode("MonitorObjectPath").InnerText);
                    string Property = (node.SelectSingleNode("Property") == null ? "" : node.SelectSingleNode("Property").InnerText);
                    string STValue = (node.SelectSingleNode("StartTime/Value") == null ? "" : node.SelectSingleNode("StartTime/Value").InnerText);
                    string STProperty = (node.SelectSingleNode("StartTime/Property") == null ? "" : node.SelectSingleNode("StartTime/Property").InnerText);
                    string ETValue = (node.SelectSingleNode("EndTime/Value") == null ? "" : node.SelectSingleNode("EndTime/Value").InnerText);
                    string ETProperty = (node.SelectSingleNode("EndTime/Property") == null ? "" : node.SelectSingleNode("EndTime/Property").InnerText);
                    string activeFlag = (node.SelectSingleNode("Active") == null ? "" : node.SelectSingleNode("Active").InnerText);

                    dgvXml.Rows[dgvXml.Rows.Add(className, monitorName, monitorObjectName, monitorObjectPath, Property, STValue, STProperty, ETValue, ETProperty, activeFlag)].Tag = jobIndex++;
                    GlobalVariables.log.Debug("XML file load successfuly into table.");
                }
            }
            catch (FileNotFoundException)
            {
                GlobalVariables.log.Error("the file Maintenance.xml is not exist and can't load it into jobs table.");
                return;
            }
        }
        /// <summary>
        /// selection for datagridview changed, check if class, monitor, and object selected to active button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if(dataGridView1.SelectedCells.Count == 0)
            {
                AddJob.Enabled = false;
                checkBoxWeekly.Checked = false;
                checkBoxWeekly.Enabled = false;
                timePickerStart.Enabled = false;
                timePickerEnd.Enabled = false;
                startTimeValue.Enabled = false;
                endTimeValue.Enabled = false;
            }
            else
            {
                AddJob.Enabled = true;
                checkBoxWeekly.Checked = false;
                checkBoxWeekly.Enabled = false;
                timePickerStart.Enabled = true;
                timePickerEnd.Enabled = true;
                startTimeValue.Enabled = true;
                endTimeValue.Enabled = true;
            }
        }
        /// <summary>
        /// checkbox changed, if checked active checkbox else disable it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxWeekly_CheckedChanged(object sender, EventArgs e)
        {
            if(checkBoxWeekly.Checked)
            {
                cbDay1.Enabled = true;
                cbDay2.Enabled = true;
                cbDay3.Enabled = true;
                cbDay4.Enabled = true;
                cbDay5.Enabled = true;
                cbDay6.Enabled = true;
                cbDay7.Enabled = true;
                return;
            }
            cbDay1.Enabled = false;
            cbDay2.Enabled = false;
            cbDay3.Enabled = false;
            cbDay4.Enabled = false;
            cbDay5.Enabled = false;
            cbDay6.Enabled = false;
            cbDay7.Enabled = false;
        }
        /// <summary>
        /// menu => help => about
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About infoAbout = new About();
            infoAbout.ShowDialog();
        }

        private void licenseAgreementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Eula f2 = new Eula();
            f2.ShowDialog();
        }
        /// <summary>
        /// delete job from xml file and table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDeleteJob_Click(object sender, EventArgs e)
        {
            string message = "You are going to delete job, are you sure?";
            string caption = "Delete Job";
            int rIndex = 0;
            int selected = dgvXml.SelectedRows.Count;
            XmlDocument doc;
            XmlNode node;
            if(selected == 1)
            {
                if(MessageBox.Show(message,caption,MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    rIndex = (int)dgvXml.SelectedRows[0].Tag;

                    doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load("Maintenance.xml");
                    node = doc.SelectSingleNode("/SCOMMaintenance/job[" + (rIndex+1) + "]");

                    if (node != null)
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                    GlobalVariables.log.Debug("Delete Job and save.");
                    doc.Save("Maintenance.xml");

                    LoadXml_Click(sender, e);
                }

            }
        }
        /// <summary>
        /// fuction that export user details in xml file. this file is using from monitor jobhandler
        /// </summary>
        private void exportUserDetails()
        {
            FileManagement fileHandle = new FileManagement();
            string FileName = fileHandle.CreateJobsHandlerFile("JHdetails.xml");
            string encryptPassword = "";
            string PASSWORD = "PASSWORD_PLACEHOLDER";
            string SALT = "SALT_PLACEHOLDER";
            RijndaelEnhanced RijndaelCipher = new
            RijndaelEnhanced (PASSWORD, SALT);

            encryptPassword = RijndaelCipher.Encrypt(this.Password_textbox.Text);

            fileHandle.AddJHDetails(this.Username_textbox.Text, encryptPassword, this.Server_textBox.Text,this.Domain_textBox.Text);
            if (FileName == "File exists")
            {
                LogBox.AppendText(Environment.NewLine + "The file JHdetails.xml already exists and it was overwrite");
            }

            else if (FileName == "")
            {
                LogBox.AppendText(Environment.NewLine + "Create JHdetails.xml");
            }

        }

        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            if (sender as TabControl != null)
                if (((TabControl)sender).SelectedTab.Text == "Maintenance")
                    LoadXml_Click(sender, e);

        }
        /// <summary>
        /// button to load jobhandler exist file into textboxes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Load_button_Click(object sender, EventArgs e)
        {
            if (File.Exists("JHdetails.xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                string PASSWORD = "PASSWORD_PLACEHOLDER";
                string SALT = "SALT_PLACEHOLDER";
                RijndaelEnhanced RijndaelCipher = new
                RijndaelEnhanced(PASSWORD, SALT);

                try
                {
                    doc.Load("JHdetails.xml");

                    this.Username_textbox.Text = doc.SelectSingleNode("/JobsHandler/Username").InnerText;
                    this.Server_textBox.Text = doc.SelectSingleNode("/JobsHandler/Server").InnerText;
                    this.Domain_textBox.Text = doc.SelectSingleNode("/JobsHandler/Domain").InnerText;
                    this.Password_textbox.Text = RijndaelCipher.Decrypt(doc.SelectSingleNode("/JobsHandler/Password").InnerText);
                }
                catch (Exception ex)
                {
                    GlobalVariables.log.Error(ex.ToString());
                    LogBox.AppendText(Environment.NewLine + "The file JHdetails.xml can't be loaded: " + ex.Message);
                    return;
                }

            }
            else
            {
                GlobalVariables.log.Error("The file JHdetails.xml doesn't exist. No data to load");
                LogBox.AppendText(Environment.NewLine + "The file JHdetails.xml doesn't exist");
            }
        }

        private void dgvXml_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                if (e.Button == MouseButtons.Right)
                {
                    ContextMenu m = new ContextMenu();

                    MenuItem tsi = new MenuItem("Reset Active Flag");
                    tsi.Click += new EventHandler(clearActiveFlag);
                    m.MenuItems.Add(tsi);

                    System.Drawing.Point p = dgvXml.PointToClient(Cursor.Position);

                    this.dgvXml.Rows[e.RowIndex].Selected = true;

                    m.Show(dgvXml, p);
                }
            }
        }
        public void clearActiveFlag(object sender, EventArgs e)
        {
            int rIndex = 0;
            int selected = dgvXml.SelectedRows.Count;
            XmlDocument doc;
            XmlNode node;
            if (selected == 1)
            {
                rIndex = (int)dgvXml.SelectedRows[0].Tag;

                doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load("Maintenance.xml");
                node = doc.SelectSingleNode("/SCOMMaintenance/job[" + (rIndex + 1) + "]");

                if (node != null)
                {
                    node.SelectSingleNode("Active").InnerText ="";
                }
                GlobalVariables.log.Debug("Reset active flag for job " + (rIndex + 1) + ".");
                doc.Save("Maintenance.xml");
                LoadXml_Click(sender, e);
            }
            
        }

        #region Windows generate code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.Username_textbox = new System.Windows.Forms.TextBox();
            this.Password_textbox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Load_button = new System.Windows.Forms.Button();
            this.Domain_textBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.Server_textBox = new System.Windows.Forms.TextBox();
            this.Server_label = new System.Windows.Forms.Label();
            this.LoginBtn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Class_ComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.Monitor_comboBox = new System.Windows.Forms.ComboBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ObjectDisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ObjectPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timePickerStart = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.timePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.MonitorTab = new System.Windows.Forms.TabPage();
            this.checkBoxWeekly = new System.Windows.Forms.CheckBox();
            this.LogBox = new System.Windows.Forms.TextBox();
            this.endTimeValue = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbDay4 = new System.Windows.Forms.CheckBox();
            this.cbDay7 = new System.Windows.Forms.CheckBox();
            this.cbDay3 = new System.Windows.Forms.CheckBox();
            this.cbDay5 = new System.Windows.Forms.CheckBox();
            this.cbDay6 = new System.Windows.Forms.CheckBox();
            this.cbDay1 = new System.Windows.Forms.CheckBox();
            this.cbDay2 = new System.Windows.Forms.CheckBox();
            this.startTimeValue = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.AddJob = new System.Windows.Forms.Button();
            this.MaintenanceTab = new System.Windows.Forms.TabPage();
            this.buttonDeleteJob = new System.Windows.Forms.Button();
            this.dgvXml = new System.Windows.Forms.DataGridView();
            this.Class = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Monitor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Path = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Property = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.STValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.STProperty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ETValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ETProperty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActiveFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LoadXml = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseAgreementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.MonitorTab.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.MaintenanceTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvXml)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Username_textbox
            // 
            this.Username_textbox.Location = new System.Drawing.Point(72, 17);
            this.Username_textbox.Name = "Username_textbox";
            this.Username_textbox.Size = new System.Drawing.Size(122, 20);
            this.Username_textbox.TabIndex = 1;
            // 
            // Password_textbox
            // 
            this.Password_textbox.Location = new System.Drawing.Point(285, 17);
            this.Password_textbox.Name = "Password_textbox";
            this.Password_textbox.PasswordChar = '*';
            this.Password_textbox.Size = new System.Drawing.Size(122, 20);
            this.Password_textbox.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.Load_button);
            this.groupBox1.Controls.Add(this.Domain_textBox);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.Server_textBox);
            this.groupBox1.Controls.Add(this.Server_label);
            this.groupBox1.Controls.Add(this.LoginBtn);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.Password_textbox);
            this.groupBox1.Controls.Add(this.Username_textbox);
            this.groupBox1.Location = new System.Drawing.Point(29, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(582, 84);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Login";
            // 
            // Load_button
            // 
            this.Load_button.Location = new System.Drawing.Point(487, 49);
            this.Load_button.Name = "Load_button";
            this.Load_button.Size = new System.Drawing.Size(75, 23);
            this.Load_button.TabIndex = 9;
            this.Load_button.Text = "Load";
            this.Load_button.UseVisualStyleBackColor = true;
            this.Load_button.Click += new System.EventHandler(this.Load_button_Click);
            // 
            // Domain_textBox
            // 
            this.Domain_textBox.Location = new System.Drawing.Point(285, 51);
            this.Domain_textBox.Name = "Domain_textBox";
            this.Domain_textBox.Size = new System.Drawing.Size(122, 20);
            this.Domain_textBox.TabIndex = 4;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(226, 54);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Domain";
            // 
            // Server_textBox
            // 
            this.Server_textBox.Location = new System.Drawing.Point(72, 51);
            this.Server_textBox.Name = "Server_textBox";
            this.Server_textBox.Size = new System.Drawing.Size(122, 20);
            this.Server_textBox.TabIndex = 3;
            // 
            // Server_label
            // 
            this.Server_label.AutoSize = true;
            this.Server_label.Location = new System.Drawing.Point(6, 54);
            this.Server_label.Name = "Server_label";
            this.Server_label.Size = new System.Drawing.Size(38, 13);
            this.Server_label.TabIndex = 6;
            this.Server_label.Text = "Server";
            // 
            // LoginBtn
            // 
            this.LoginBtn.Location = new System.Drawing.Point(487, 15);
            this.LoginBtn.Name = "LoginBtn";
            this.LoginBtn.Size = new System.Drawing.Size(75, 23);
            this.LoginBtn.TabIndex = 5;
            this.LoginBtn.Text = "Login";
            this.LoginBtn.UseVisualStyleBackColor = true;
            this.LoginBtn.Click += new System.EventHandler(this.LoginBtn_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(226, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Password";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "User Name";
            // 
            // Class_ComboBox
            // 
            this.Class_ComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.Class_ComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.Class_ComboBox.FormattingEnabled = true;
            this.Class_ComboBox.Location = new System.Drawing.Point(83, 129);
            this.Class_ComboBox.Name = "Class_ComboBox";
            this.Class_ComboBox.Size = new System.Drawing.Size(528, 21);
            this.Class_ComboBox.TabIndex = 6;
            this.Class_ComboBox.SelectedIndexChanged += new System.EventHandler(this.Class_ComboBox_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(35, 132);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Class";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(35, 171);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Monitor";
            // 
            // Monitor_comboBox
            // 
            this.Monitor_comboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.Monitor_comboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.Monitor_comboBox.FormattingEnabled = true;
            this.Monitor_comboBox.Location = new System.Drawing.Point(83, 168);
            this.Monitor_comboBox.Name = "Monitor_comboBox";
            this.Monitor_comboBox.Size = new System.Drawing.Size(528, 21);
            this.Monitor_comboBox.TabIndex = 7;
            this.Monitor_comboBox.SelectedIndexChanged += new System.EventHandler(this.Monitor_comboBox_SelectedIndexChanged);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ObjectDisplayName,
            this.ObjectPath});
            this.dataGridView1.Location = new System.Drawing.Point(38, 217);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(573, 178);
            this.dataGridView1.TabIndex = 8;
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // ObjectDisplayName
            // 
            this.ObjectDisplayName.DataPropertyName = "DisplayName";
            this.ObjectDisplayName.FillWeight = 265F;
            this.ObjectDisplayName.HeaderText = "DisplayName";
            this.ObjectDisplayName.Name = "ObjectDisplayName";
            this.ObjectDisplayName.ReadOnly = true;
            this.ObjectDisplayName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ObjectDisplayName.Width = 265;
            // 
            // ObjectPath
            // 
            this.ObjectPath.DataPropertyName = "Path";
            this.ObjectPath.FillWeight = 265F;
            this.ObjectPath.HeaderText = "Path";
            this.ObjectPath.Name = "ObjectPath";
            this.ObjectPath.ReadOnly = true;
            this.ObjectPath.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ObjectPath.Width = 265;
            // 
            // timePickerStart
            // 
            this.timePickerStart.CustomFormat = "HH:mm";
            this.timePickerStart.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this.timePickerStart.Enabled = false;
            this.timePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timePickerStart.Location = new System.Drawing.Point(38, 445);
            this.timePickerStart.Name = "timePickerStart";
            this.timePickerStart.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.timePickerStart.RightToLeftLayout = true;
            this.timePickerStart.ShowUpDown = true;
            this.timePickerStart.Size = new System.Drawing.Size(82, 20);
            this.timePickerStart.TabIndex = 9;
            this.timePickerStart.Value = new System.DateTime(2013, 5, 20, 0, 0, 0, 0);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(38, 426);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Start Time";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(280, 426);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 13);
            this.label6.TabIndex = 20;
            this.label6.Text = "End Time";
            // 
            // timePickerEnd
            // 
            this.timePickerEnd.CustomFormat = "HH:mm";
            this.timePickerEnd.DropDownAlign = System.Windows.Forms.LeftRightAlignment.Right;
            this.timePickerEnd.Enabled = false;
            this.timePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timePickerEnd.Location = new System.Drawing.Point(283, 445);
            this.timePickerEnd.Name = "timePickerEnd";
            this.timePickerEnd.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.timePickerEnd.RightToLeftLayout = true;
            this.timePickerEnd.ShowUpDown = true;
            this.timePickerEnd.Size = new System.Drawing.Size(82, 20);
            this.timePickerEnd.TabIndex = 11;
            this.timePickerEnd.Value = new System.DateTime(2013, 5, 20, 0, 0, 0, 0);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.MonitorTab);
            this.tabControl1.Controls.Add(this.MaintenanceTab);
            this.tabControl1.Location = new System.Drawing.Point(12, 27);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1145, 723);
            this.tabControl1.TabIndex = 25;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // MonitorTab
            // 
            this.MonitorTab.BackColor = System.Drawing.SystemColors.Control;
            this.MonitorTab.Controls.Add(this.checkBoxWeekly);
            this.MonitorTab.Controls.Add(this.LogBox);
            this.MonitorTab.Controls.Add(this.endTimeValue);
            this.MonitorTab.Controls.Add(this.groupBox1);
            this.MonitorTab.Controls.Add(this.label8);
            this.MonitorTab.Controls.Add(this.groupBox2);
            this.MonitorTab.Controls.Add(this.startTimeValue);
            this.MonitorTab.Controls.Add(this.Class_ComboBox);
            this.MonitorTab.Controls.Add(this.label7);
            this.MonitorTab.Controls.Add(this.label4);
            this.MonitorTab.Controls.Add(this.AddJob);
            this.MonitorTab.Controls.Add(this.Monitor_comboBox);
            this.MonitorTab.Controls.Add(this.label5);
            this.MonitorTab.Controls.Add(this.dataGridView1);
            this.MonitorTab.Controls.Add(this.timePickerEnd);
            this.MonitorTab.Controls.Add(this.timePickerStart);
            this.MonitorTab.Controls.Add(this.label6);
            this.MonitorTab.Controls.Add(this.label3);
            this.MonitorTab.Location = new System.Drawing.Point(4, 22);
            this.MonitorTab.Name = "MonitorTab";
            this.MonitorTab.Padding = new System.Windows.Forms.Padding(3);
            this.MonitorTab.Size = new System.Drawing.Size(1137, 697);
            this.MonitorTab.TabIndex = 0;
            this.MonitorTab.Text = "Monitors";
            // 
            // checkBoxWeekly
            // 
            this.checkBoxWeekly.AutoSize = true;
            this.checkBoxWeekly.Enabled = false;
            this.checkBoxWeekly.Location = new System.Drawing.Point(35, 489);
            this.checkBoxWeekly.Name = "checkBoxWeekly";
            this.checkBoxWeekly.Size = new System.Drawing.Size(62, 17);
            this.checkBoxWeekly.TabIndex = 13;
            this.checkBoxWeekly.Text = "Weekly";
            this.checkBoxWeekly.UseVisualStyleBackColor = true;
            this.checkBoxWeekly.CheckedChanged += new System.EventHandler(this.checkBoxWeekly_CheckedChanged);
            // 
            // LogBox
            // 
            this.LogBox.Location = new System.Drawing.Point(653, 9);
            this.LogBox.Multiline = true;
            this.LogBox.Name = "LogBox";
            this.LogBox.Size = new System.Drawing.Size(466, 469);
            this.LogBox.TabIndex = 5;
            // 
            // endTimeValue
            // 
            this.endTimeValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.endTimeValue.Enabled = false;
            this.endTimeValue.Items.AddRange(new object[] {
            "False",
            "True"});
            this.endTimeValue.Location = new System.Drawing.Point(388, 444);
            this.endTimeValue.Name = "endTimeValue";
            this.endTimeValue.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.endTimeValue.Size = new System.Drawing.Size(99, 21);
            this.endTimeValue.Sorted = true;
            this.endTimeValue.TabIndex = 12;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(385, 425);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(46, 13);
            this.label8.TabIndex = 29;
            this.label8.Text = "Property";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbDay4);
            this.groupBox2.Controls.Add(this.cbDay7);
            this.groupBox2.Controls.Add(this.cbDay3);
            this.groupBox2.Controls.Add(this.cbDay5);
            this.groupBox2.Controls.Add(this.cbDay6);
            this.groupBox2.Controls.Add(this.cbDay1);
            this.groupBox2.Controls.Add(this.cbDay2);
            this.groupBox2.Location = new System.Drawing.Point(35, 503);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(330, 73);
            this.groupBox2.TabIndex = 39;
            this.groupBox2.TabStop = false;
            // 
            // cbDay4
            // 
            this.cbDay4.AutoSize = true;
            this.cbDay4.Enabled = false;
            this.cbDay4.Location = new System.Drawing.Point(234, 19);
            this.cbDay4.Name = "cbDay4";
            this.cbDay4.Size = new System.Drawing.Size(83, 17);
            this.cbDay4.TabIndex = 17;
            this.cbDay4.Text = "Wednesday";
            this.cbDay4.UseVisualStyleBackColor = true;
            // 
            // cbDay7
            // 
            this.cbDay7.AutoSize = true;
            this.cbDay7.Enabled = false;
            this.cbDay7.Location = new System.Drawing.Point(161, 49);
            this.cbDay7.Name = "cbDay7";
            this.cbDay7.Size = new System.Drawing.Size(68, 17);
            this.cbDay7.TabIndex = 20;
            this.cbDay7.Text = "Saturday";
            this.cbDay7.UseVisualStyleBackColor = true;
            // 
            // cbDay3
            // 
            this.cbDay3.AutoSize = true;
            this.cbDay3.Enabled = false;
            this.cbDay3.Location = new System.Drawing.Point(161, 19);
            this.cbDay3.Name = "cbDay3";
            this.cbDay3.Size = new System.Drawing.Size(67, 17);
            this.cbDay3.TabIndex = 16;
            this.cbDay3.Text = "Tuesday";
            this.cbDay3.UseVisualStyleBackColor = true;
            // 
            // cbDay5
            // 
            this.cbDay5.AutoSize = true;
            this.cbDay5.Enabled = false;
            this.cbDay5.Location = new System.Drawing.Point(15, 49);
            this.cbDay5.Name = "cbDay5";
            this.cbDay5.Size = new System.Drawing.Size(70, 17);
            this.cbDay5.TabIndex = 18;
            this.cbDay5.Text = "Thursday";
            this.cbDay5.UseVisualStyleBackColor = true;
            // 
            // cbDay6
            // 
            this.cbDay6.AutoSize = true;
            this.cbDay6.Enabled = false;
            this.cbDay6.Location = new System.Drawing.Point(91, 49);
            this.cbDay6.Name = "cbDay6";
            this.cbDay6.Size = new System.Drawing.Size(54, 17);
            this.cbDay6.TabIndex = 19;
            this.cbDay6.Text = "Friday";
            this.cbDay6.UseVisualStyleBackColor = true;
            // 
            // cbDay1
            // 
            this.cbDay1.AutoSize = true;
            this.cbDay1.Enabled = false;
            this.cbDay1.Location = new System.Drawing.Point(15, 19);
            this.cbDay1.Name = "cbDay1";
            this.cbDay1.Size = new System.Drawing.Size(62, 17);
            this.cbDay1.TabIndex = 14;
            this.cbDay1.Text = "Sunday";
            this.cbDay1.UseVisualStyleBackColor = true;
            // 
            // cbDay2
            // 
            this.cbDay2.AutoSize = true;
            this.cbDay2.Enabled = false;
            this.cbDay2.Location = new System.Drawing.Point(91, 19);
            this.cbDay2.Name = "cbDay2";
            this.cbDay2.Size = new System.Drawing.Size(64, 17);
            this.cbDay2.TabIndex = 15;
            this.cbDay2.Text = "Monday";
            this.cbDay2.UseVisualStyleBackColor = true;
            // 
            // startTimeValue
            // 
            this.startTimeValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.startTimeValue.Enabled = false;
            this.startTimeValue.Items.AddRange(new object[] {
            "False",
            "True"});
            this.startTimeValue.Location = new System.Drawing.Point(141, 445);
            this.startTimeValue.Name = "startTimeValue";
            this.startTimeValue.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.startTimeValue.Size = new System.Drawing.Size(99, 21);
            this.startTimeValue.Sorted = true;
            this.startTimeValue.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(138, 426);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(46, 13);
            this.label7.TabIndex = 27;
            this.label7.Text = "Property";
            // 
            // AddJob
            // 
            this.AddJob.Enabled = false;
            this.AddJob.Location = new System.Drawing.Point(29, 646);
            this.AddJob.Name = "AddJob";
            this.AddJob.Size = new System.Drawing.Size(75, 23);
            this.AddJob.TabIndex = 21;
            this.AddJob.Text = "Add Job";
            this.AddJob.UseVisualStyleBackColor = true;
            this.AddJob.Click += new System.EventHandler(this.AddJob_Click);
            // 
            // MaintenanceTab
            // 
            this.MaintenanceTab.BackColor = System.Drawing.SystemColors.Control;
            this.MaintenanceTab.Controls.Add(this.buttonDeleteJob);
            this.MaintenanceTab.Controls.Add(this.dgvXml);
            this.MaintenanceTab.Controls.Add(this.LoadXml);
            this.MaintenanceTab.Location = new System.Drawing.Point(4, 22);
            this.MaintenanceTab.Name = "MaintenanceTab";
            this.MaintenanceTab.Padding = new System.Windows.Forms.Padding(3);
            this.MaintenanceTab.Size = new System.Drawing.Size(1137, 697);
            this.MaintenanceTab.TabIndex = 1;
            this.MaintenanceTab.Text = "Maintenance";
            // 
            // buttonDeleteJob
            // 
            this.buttonDeleteJob.Location = new System.Drawing.Point(40, 382);
            this.buttonDeleteJob.Name = "buttonDeleteJob";
            this.buttonDeleteJob.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteJob.TabIndex = 2;
            this.buttonDeleteJob.Text = "Delete Job";
            this.buttonDeleteJob.UseVisualStyleBackColor = true;
            this.buttonDeleteJob.Click += new System.EventHandler(this.buttonDeleteJob_Click);
            // 
            // dgvXml
            // 
            this.dgvXml.AllowUserToAddRows = false;
            this.dgvXml.AllowUserToDeleteRows = false;
            this.dgvXml.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvXml.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Class,
            this.Monitor,
            this.DisplayName,
            this.Path,
            this.Property,
            this.STValue,
            this.STProperty,
            this.ETValue,
            this.ETProperty,
            this.ActiveFlag});
            this.dgvXml.Location = new System.Drawing.Point(40, 69);
            this.dgvXml.MultiSelect = false;
            this.dgvXml.Name = "dgvXml";
            this.dgvXml.ReadOnly = true;
            this.dgvXml.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvXml.Size = new System.Drawing.Size(1066, 284);
            this.dgvXml.TabIndex = 1;
            this.dgvXml.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvXml_CellMouseDown);
            // 
            // Class
            // 
            this.Class.HeaderText = "Class";
            this.Class.Name = "Class";
            this.Class.ReadOnly = true;
            // 
            // Monitor
            // 
            this.Monitor.HeaderText = "Monitor";
            this.Monitor.Name = "Monitor";
            this.Monitor.ReadOnly = true;
            // 
            // DisplayName
            // 
            this.DisplayName.HeaderText = "Object (DisplayName)";
            this.DisplayName.Name = "DisplayName";
            this.DisplayName.ReadOnly = true;
            // 
            // Path
            // 
            this.Path.HeaderText = "Object (Path)";
            this.Path.Name = "Path";
            this.Path.ReadOnly = true;
            // 
            // Property
            // 
            this.Property.HeaderText = "Property";
            this.Property.Name = "Property";
            this.Property.ReadOnly = true;
            // 
            // STValue
            // 
            this.STValue.HeaderText = "Job StartTime";
            this.STValue.Name = "STValue";
            this.STValue.ReadOnly = true;
            // 
            // STProperty
            // 
            this.STProperty.HeaderText = "Value between times";
            this.STProperty.Name = "STProperty";
            this.STProperty.ReadOnly = true;
            // 
            // ETValue
            // 
            this.ETValue.HeaderText = "Job EndTime";
            this.ETValue.Name = "ETValue";
            this.ETValue.ReadOnly = true;
            // 
            // ETProperty
            // 
            this.ETProperty.HeaderText = "Value outside times";
            this.ETProperty.Name = "ETProperty";
            this.ETProperty.ReadOnly = true;
            // 
            // ActiveFlag
            // 
            this.ActiveFlag.HeaderText = "Active Flag";
            this.ActiveFlag.Name = "ActiveFlag";
            this.ActiveFlag.ReadOnly = true;
            // 
            // LoadXml
            // 
            this.LoadXml.Location = new System.Drawing.Point(136, 382);
            this.LoadXml.Name = "LoadXml";
            this.LoadXml.Size = new System.Drawing.Size(78, 23);
            this.LoadXml.TabIndex = 3;
            this.LoadXml.Text = "Refresh";
            this.LoadXml.UseVisualStyleBackColor = true;
            this.LoadXml.Click += new System.EventHandler(this.LoadXml_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1169, 24);
            this.menuStrip1.TabIndex = 40;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.licenseAgreementToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // licenseAgreementToolStripMenuItem
            // 
            this.licenseAgreementToolStripMenuItem.Name = "licenseAgreementToolStripMenuItem";
            this.licenseAgreementToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.licenseAgreementToolStripMenuItem.Text = "License Agreement";
            this.licenseAgreementToolStripMenuItem.Click += new System.EventHandler(this.licenseAgreementToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1169, 762);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SCOM Scheduling Manager";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.MonitorTab.ResumeLayout(false);
            this.MonitorTab.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.MaintenanceTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvXml)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
