/*
 * Drives the login dialog for a company server. On first show it fills the server list from the
 * saved servers, or opens server discovery when none are saved, and then selects the default
 * server. Selecting a server fetches that server's company information on a background thread and
 * hands the result back on the UI thread. A server that returns no company information is sent
 * through licence activation. Otherwise the user name and password boxes are enabled, and OK logs
 * in, fills ApplicationSession and saves the server as the default. The file also holds
 * ServiceItem, a read-only pair of a machine name and port with a company name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Reactive.Linq;

using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Database;
using Qualetec.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common.DTO;
using License = Qualetec.DorlaBex.Service.Common.DTO.License;
using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;

namespace Qualetec.Windows.Application
{
    /// <summary>
    /// The main form for login into DorlaBex.
    /// </summary>
    public partial class frmLogin : QualetecForm
    {
        #region Private Fields

        /// <summary>
        /// Set only by ProcessLogin from the login response and cleared by Cancel; callers read it
        /// through Success after the form closes.
        /// </summary>
        private bool _success;
        private string machineName;
        private int port;
        private string companyName;
        /// <summary>
        /// Holds the server's message from a successful login and is exposed through Message.
        /// </summary>
        private string _message;
        private CompanyServer _server;
        /// <summary>
        /// Null while a server's company information is still loading or after a failed load.
        /// ProcessLogin does nothing while it is null, so OK cannot log in before OnCompanyLoaded
        /// has run.
        /// </summary>
        private CompanyInfoResponse _companyResponse;

        /// <summary>
        /// The subscription to the current company lookup. It is disposed before each new lookup
        /// and on Dispose, so a slow answer from a previously selected server is dropped.
        /// </summary>
        private System.IDisposable _observer;
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Constructs an instance of <see cref="frmLogin"/>.
        /// </summary>
        public frmLogin()
        {
            InitializeComponent();
            // The form disposes itself as it closes, so callers can read only the plain fields
            // behind Success, Message, CompanyName and MachineName afterwards.
            this.FormClosing += new FormClosingEventHandler(frmLogin_FormClosing);
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The server list is bound before Setup attaches the selection handlers, so binding
            // and clearing the selection here does not start a connection.
            ProcessCompanyServers();
            Setup();
        }

        private void Setup()
        {
            AddEventHandlers();
            this.comboBox1.Select();
            // Runs last so that choosing the default server goes through the handlers attached
            // just above and starts the first company lookup.
            SetupDefaultServer();
        }

        #endregion Protected Methods

        #region Private Methods

        private void AddEventHandlers()
        {
            // Both events call the same handler. SetupDefaultServer later removes the
            // SelectedIndexChanged subscription, and after that only a user commit starts a
            // lookup.
            this.comboBox1.SelectionChangeCommitted += new EventHandler(comboBox1_SelectedIndexChanged);
            this.comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
        }

        private void RemoveEventHandlers()
        {
            this.comboBox1.SelectionChangeCommitted -= new EventHandler(comboBox1_SelectedIndexChanged);
            this.comboBox1.SelectedIndexChanged -= new EventHandler(comboBox1_SelectedIndexChanged);
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnServerSelectionChanged();
        }

        private void OnServerSelectionChanged()
        {
            // SelectedItem is null when the index is set to -1, and in that case no lookup starts.
            _server = this.comboBox1.SelectedItem as CompanyServer;
            if (_server != null)
            {
                pictureBox1.Visible = true;
                DisposeObserver();
                this.lblServerConnection.Text = string.Format("Please wait while connecting to {0}", _server.Url);
                // Cleared so that a stale response from the previous server cannot be used while
                // the new lookup runs.
                _companyResponse = null;
                
                _observer = GetCompanyAsync(_server.Name, _server.PortNumber, _server.Protocol)
                .ObserveOn(SynchronizationContext.Current)
                .Finally(() => { })
                .Subscribe(
                    (CompanyInfoResponse company) => { _companyResponse = company; },
                    (Exception ex) =>
                    {
                        // On error the completion callback is not raised, so this branch alone
                        // resets the spinner, the label and the login controls.
                        ApplicationManager.MessageShowWarning(ex.Message, "Unable to load company");
                        pictureBox1.Visible = false;
                        // The label's Tag holds its idle text, and that text is restored here.
                        lblServerConnection.Text = lblServerConnection.Tag.ToString();
                        txtUserName.Enabled = false;
                        txtPassword.Enabled = false;
                        btnOk.Enabled = false;
                    },
                    OnCompanyLoaded);
            }
        }

        private void DisposeObserver()
        {
            if (_observer != null)
            {
                _observer.Dispose();
                _observer = null;
            }
        }

        private IObservable<CompanyInfoResponse> GetCompanyAsync(string serverName, int port, int protocolType)
        {
            // Observable.Create delays the call until subscription. ToAsync then runs GetCompany
            // off the UI thread and passes its single result and completion to the subscriber.
            return Observable.Create<CompanyInfoResponse>(o =>
            Observable.ToAsync<string, int, int, CompanyInfoResponse>(GetCompany)(serverName, port, protocolType)
            .Subscribe(o));
        }

        /// <summary>
        /// Runs on the UI thread as the completion callback, after onNext has stored the response.
        /// ProcessCompanyActivation also calls it again after a licence is imported.
        /// </summary>
        private void OnCompanyLoaded()
        {
            pictureBox1.Visible = false;
            if (_companyResponse != null && _companyResponse.Success && _server != null)
            {
                if (_companyResponse.CompanyInfo == null)
                {
                    // A reachable server without company information is treated as not activated,
                    // and the user is asked for a licence file.
                    ProcessCompanyActivation();
                }
                else
                {
                    // The form's Tag holds the title format, so the company name fills its {0}.
                    // For example, "Acme" gives "Qualetec Login : Acme".
                    this.Text = string.Format(Tag.ToString(), _companyResponse.CompanyInfo.CompanyName);
                    machineName = _server.Url;
                    companyName = _companyResponse.CompanyInfo.CompanyName;

                    // A license.lic file placed next to the executable is offered for import each
                    // time a company loads. ImportLicense deletes the file after a successful
                    // import.
                    string licensePath = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "license.lic");
                    ImportLicense(licensePath);
                }
            }
            else
            {
                // In the format, {0} is a newline, {1} is the server URL and {2} is the server
                // name. The literal \n sequence is replaced with a real line break afterwards.
                ApplicationManager.MessageShowWarning(string.Format("Unable to connect to this Server:\\n {1}{0}{0}Possible reasons for failure include:\r\n- The name, port number, or protocol for the Company Server is incorrect.\r\n- The Company Server is offline.{0}\r\nTechnical information (for administrator):\r\nThe remote name could not be resolved: '{2}'", System.Environment.NewLine, _server.Url, _server.Name).Replace("\\n", "\n"), "Qualetec Workshop");
                // Clearing the selection also disables the login controls through the checks
                // below.
                comboBox1.SelectedIndex = -1;
            }
            lblServerConnection.Text = lblServerConnection.Tag.ToString();
            // The login boxes are enabled only while a server remains selected. They stay disabled
            // when the failure branch or a cancelled activation has cleared the selection.
            txtUserName.Enabled = comboBox1.SelectedIndex >= 0;
            txtPassword.Enabled = comboBox1.SelectedIndex >= 0;
            btnOk.Enabled = txtUserName.Enabled;

            if (txtUserName.Enabled)
            {
                txtUserName.Focus();
            }
        }

        private void ProcessCompanyActivation()
        {
            // The activation dialog is modal. Its OK and Cancel buttons set its DialogResult,
            // which is read after it closes.
            using (frmActivation frm = new frmActivation())
            {
                var dr = frm.ShowDialog();
                switch (dr)
                {
                    case DialogResult.OK:
                        {
                            if (ImportLicense(frm.LicenseFile))
                            {
                                // After a successful import, this logs in with a fixed
                                // administrator account so that the registration wizard can run
                                // and the company information can be reloaded. The session is
                                // logged out again at the end of this block.
                                var loginResponse = Agent.SecurityService.Login(new LoginRequest() { UserName = "Administrator", Password = "admin", Location = Environment.MachineName, SessionType = (int)TordeMex.SessionType.DataEntry });
                                if (loginResponse.Success)
                                {
                                    Agent.SetUserSessionId(loginResponse.SessionId);
                                    ApplicationSession.LogedInPerson = loginResponse.User;
                                    ApplicationSession.Company = _companyResponse.CompanyInfo;
                                    DisplayRegistration();
                                    // The reload is synchronous. OnCompanyLoaded then sees company
                                    // information that should now be present and finishes the
                                    // normal setup path, including the license.lic check.
                                    _companyResponse = Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest());
                                    OnCompanyLoaded();
                                    Agent.SecurityService.Logout(new LogoutRequest() { SessionId = loginResponse.SessionId });
                                }
                                else
                                {
                                    if (!string.IsNullOrWhiteSpace(loginResponse.Message))
                                    {
                                        MessageBox.Show(loginResponse.Message, "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    else
                                    {
                                        MessageBox.Show("Either the username or password supplied are incorrect", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                            }
                        }
                        break;
                    case DialogResult.Cancel:
                        // Cancelling activation clears the server selection, which leaves the
                        // login boxes disabled.
                        comboBox1.SelectedIndex = -1;
                        break;
                    default: break;
                }
            }
        }

        private void DisplayRegistration()
        {
            // This call runs on the UI thread and resets the service connection to the selected
            // server before the wizard receives that server's company information.
            var companyResponse = GetCompany(_server.Name, _server.PortNumber, _server.Protocol);
            using (var registration = new Registration.RegistrationWizardForm())
            {
                registration.CompanyInfo = companyResponse.CompanyInfo;
                registration.Setup();
                registration.ShowDialog();
            }
        }

        private void ProcessCompanyServers()
        {
            // With no saved servers, the discovery dialog runs first, and the list is then loaded
            // again from whatever it saved.
            var availableServers = ApplicationSession.LoadCompanyServers();
            if (availableServers.Any())
            {
                DisplayServers(availableServers);
            }
            else
            {
                OpenServerDiscovery();
            }
        }

        private void DisplayServers(CompanyServer[] availableServers)
        {
            this.comboBox1.DataSource = availableServers;
            // An index of -1 starts with no server selected, so a lookup starts only from
            // SetupDefaultServer or from a user choice.
            this.comboBox1.SelectedIndex = -1;
        }

        private void SetupDefaultServer()
        {
            var servers = this.comboBox1.DataSource as CompanyServer[];
            if (servers != null && servers.Any())
            {
                // The first server marked default wins and is selected by Name, which is the
                // combo's ValueMember. With no default and exactly one server, that server is
                // selected. With no default and several servers, nothing is selected.
                var defaultServer = servers.FirstOrDefault(s => s.IsDefault);
                if (defaultServer != null)
                {
                    this.comboBox1.SelectedValue = defaultServer.Name;
                }
                else if (servers.Count() == 1) this.comboBox1.SelectedIndex = 0;
            }
            // From here on, a programmatic index change does not start a lookup. For example, the
            // -1 set after a failed connection or by DisplayServers does not reconnect, and only a
            // user commit does.
            this.comboBox1.SelectedIndexChanged -= comboBox1_SelectedIndexChanged;
        }

        private void OpenServerDiscovery()
        {
            using (var frm = new frmServerList())
            {
                frm.ShowDialog();
                // The list is reloaded after the discovery dialog closes, whatever the dialog
                // returned.
                var availableServers = ApplicationSession.LoadCompanyServers();
                DisplayServers(availableServers);
            }
        }

        /// <summary>
        /// Returns true only when the file exists, the user agrees to import it and the service
        /// accepts the licences. A missing file or a No answer returns false without a message.
        /// </summary>
        private bool ImportLicense(string path)
        {
            bool isSuccess = false;
            if (File.Exists(path))
            {
                if (ApplicationManager.MessageShowYesNo("License detected. Would you like to import them?", "License") == DialogResult.Yes)
                {
                    var sr = new StreamReader(path);
                    var dsLicense = new DataSet("Licenses");
                    // Reads the XML into a DataSet with DTD processing prohibited and no resolver.
                    // Rows must sit in a table named License.
                    dsLicense.ReadXml(System.Xml.XmlReader.Create(sr, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }));

                    var licenses = new System.Collections.Generic.List<License>();
                    foreach (DataRow row in dsLicense.Tables["License"].Rows)
                    {
                        License ln = License.CreateNew();
                        ln.CompanyName = row["Company"].ToString();
                        // A value that fails to parse, such as a non-numeric LicenseType, throws
                        // from here. Nothing in this method catches that exception.
                        ln.ExpiryDate = DateTime.Parse(row["ExpiryDate"].ToString());
                        ln.LicenseKey = row["LicenseKey"].ToString();
                        ln.LicenseType = int.Parse(row["LicenseType"].ToString());
                        ln.NumberOfUnit = int.Parse(row["NumberOfUnit"].ToString());

                        // This column is optional. Without it, the licence keeps the value that
                        // CreateNew gave it.
                        if (row.Table.Columns.Contains("SuppotOlderPlatform"))
                        {
                            ln.SuppotOlderPlatform = bool.Parse(row["SuppotOlderPlatform"].ToString());
                        }

                        licenses.Add(ln);
                    }

                    dsLicense.Dispose();
                    sr.Dispose();

                    var importResponse = Agent.CompanyService.ImportLicense(new ImportLicenseRequest() { Licenses = licenses.ToArray() });
                    if (!importResponse.Success)
                    {
                        ApplicationManager.MessageShowWarning(importResponse.Message, "Import License");
                    }
                    else
                    {
                        // An exception in this block is ignored, and it does not change the
                        // result, which depends only on the service response.
                        try
                        {
                            this.companyName = licenses.FirstOrDefault().CompanyName;
                            File.Delete(path);
                            ApplicationManager.MessageShow("License imported successfully.", "License");
                        }
                        catch (Exception) { }
                    }

                    isSuccess = importResponse.Success;
                }
            }
            return isSuccess;
        }

        private CompanyInfoResponse GetCompany(string machineName, int port, int protocolType)
        {
            // Any open service calls are aborted before the target is switched. When called
            // through GetCompanyAsync, this runs on a background thread.
            Agent.AbortServices();
            Agent.SetServiceDetails(machineName, port, protocolType);
            return Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest());
        }

        #endregion Private Methods

        #region Event Handlers

        private void frmLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Dispose();// always dispose after form is closed.
        }

        #endregion Event Handlers

        #region Public Properties

        /// <summary>
        /// Returns true if login is successfully processed, otherwise false.
        /// </summary>
        public bool Success
        {
            get { return _success; }
        }

        /// <summary>
        /// Returns the message returned after login was processed.
        /// </summary>
        public string Message
        {
            get { return _message; }
        }

        /// <summary>
        /// Returns the company name that was logged in.
        /// </summary>
        public string CompanyName
        {
            get { return companyName; }
        }

        /// <summary>
        /// Returns the machine where login has occured.
        /// </summary>
        public string MachineName
        {
            get { return machineName; }
        }
        #endregion Public Properties

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Points the services back at the selected server before logging in, because other
            // calls may have retargeted the services.
            Agent.SetServiceDetails(_server.Name, _server.PortNumber, _server.Protocol);
            Agent.AbortServices();
            ProcessLogin();
        }

        private void ProcessLogin (bool forceLogoutPreviousSession = false)
        {
            if (_companyResponse != null)
            {
                // forceLogoutPreviousSession is true only on the retry below, after the user
                // agrees to end an active session elsewhere.
                var response = Agent.SecurityService.Login(new LoginRequest() { UserName = this.txtUserName.Text, Password = this.txtPassword.Text, Location = Environment.MachineName, SessionType = (int)TordeMex.SessionType.DataEntry, ForceLogoutPreviousSession = forceLogoutPreviousSession });
                _success = response.Success;
                if (response.Success)
                {
                    Agent.SetUserSessionId(response.SessionId);
                    ApplicationSession.LogedInPerson = response.User;
                    ApplicationSession.Company = _companyResponse.CompanyInfo;
                    // Stores the licence with the highest LicenseType, or null if the server
                    // returns none.
                    ApplicationSession.License = GetCurrentLicense();

                    _message = response.Message;
                    SaveCompanyServer();
                    this.Close();
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(response.Message))
                    {
                        MessageBox.Show(response.Message, "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (response.ValidationResult == TordeMex.LicenseValidationType.AnotherSessionIsActive)
                    {
                        if (ApplicationManager.MessageShowYesNo(string.Format("You are already logged into Qualetec on another session. Are you sure you want to terminate the previous session and log on to Qualetec using new session?{0}Yes = All unsaved changes you made in previous session will be lost.{0}No = Login to Qualetec will be cancelled.", Environment.NewLine), "Another session is active") == DialogResult.Yes)
                        {
                            // Retries once with forced logout of the other session. The retry's
                            // own failure handling then applies.
                            ProcessLogin(true);
                        }
                        else
                        {
                            // Declining closes the form with Success still false.
                            this.Close();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Either the username or password supplied are incorrect", "Login failed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // This check runs after the failure message has been shown, so the user sees
                    // why the login failed before the activation dialog opens.
                    if (response.ValidationResult == TordeMex.LicenseValidationType.LicenseInvalid || response.ValidationResult == TordeMex.LicenseValidationType.NoLicenseFound)
                    {
                        ProcessCompanyActivation();
                    }
                }
            }
        }

        private void SaveCompanyServer()
        {
            var selectedServer = comboBox1.SelectedItem as CompanyServer;
            // A server that is already the default is not saved again. Otherwise it is flagged as
            // default and passed to ApplicationSession.AddServer.
            if (selectedServer != null && !selectedServer.IsDefault)
            {
                selectedServer.IsDefault = true;
                ApplicationSession.AddServer(selectedServer);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this._success = false;
        }

        private void btnServers_Click(object sender, EventArgs e)
        {
            this.OpenServerDiscovery();
        }

        private License GetCurrentLicense()
        {
            var flResponse = Agent.CompanyService.FindLicense(new FindLicenseRequest());
            // Picks the licence with the highest LicenseType. For example, types 1 and 3 give the
            // type-3 licence, and an empty list gives null.
            return flResponse.Licenses.OrderByDescending(l => l.LicenseType).FirstOrDefault();
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the selection handlers and cancels any running lookup, so no callback
                // reaches the form after it is disposed.
                RemoveEventHandlers();
                DisposeObserver();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Qualetec.Windows.Application.frmLogin));
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.btnServers = new System.Windows.Forms.Button();
            this.lblServerConnection = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtUserName
            // 
            this.txtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserName.Enabled = false;
            this.txtUserName.Location = new System.Drawing.Point(107, 66);
            this.txtUserName.MaxLength = 100;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(250, 20);
            this.txtUserName.TabIndex = 0;
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPassword.Enabled = false;
            this.txtPassword.Location = new System.Drawing.Point(107, 98);
            this.txtPassword.MaxLength = 10;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(250, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "User Name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Password:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(282, 141);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(201, 141);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DisplayMember = "Url";
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(15, 30);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(261, 21);
            this.comboBox1.TabIndex = 9;
            this.comboBox1.ValueMember = "Name";
            // 
            // btnServers
            // 
            this.btnServers.Location = new System.Drawing.Point(282, 29);
            this.btnServers.Name = "btnServers";
            this.btnServers.Size = new System.Drawing.Size(75, 22);
            this.btnServers.TabIndex = 10;
            this.btnServers.Text = "Servers";
            this.btnServers.UseVisualStyleBackColor = true;
            this.btnServers.Click += new System.EventHandler(this.btnServers_Click);
            // 
            // lblServerConnection
            // 
            this.lblServerConnection.AutoSize = true;
            this.lblServerConnection.Location = new System.Drawing.Point(15, 11);
            this.lblServerConnection.Name = "lblServerConnection";
            this.lblServerConnection.Size = new System.Drawing.Size(127, 13);
            this.lblServerConnection.TabIndex = 11;
            this.lblServerConnection.Tag = "Select a company server:";
            this.lblServerConnection.Text = "Select a company server:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(333, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(22, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // frmLogin
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(369, 174);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblServerConnection);
            this.Controls.Add(this.btnServers);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtUserName);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(385, 212);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(385, 212);
            this.Name = "frmLogin";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "Qualetec Login : {0}";
            this.Text = "Qualetec Login";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Windows Form Designer generated code

        #region Private Fields
        private IContainer components;

        private TextBox txtUserName;
        private TextBox txtPassword;
        private Label label1;
        private Label label2;
        private Button btnCancel;
        private Button btnOk;
        private ComboBox comboBox1;
        private Button btnServers;
        private Label lblServerConnection;
        private PictureBox pictureBox1;

        #endregion Private Fields
    }

    /// <summary>
    /// Represents the Service item.
    /// </summary>
    public class ServiceItem
    {
        #region Private Fields

        private string machineName;
        private int port;
        private string companyName;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Constructs an instance of <see cref="ServiceItem"/>
        /// </summary>
        /// <param name="machineName">The name of the machine.</param>
        /// <param name="port">The port number</param>
        /// <param name="companyName">The company name.</param>
        public ServiceItem(string machineName, int port, string companyName)
        {
            // The constructor stores the three values unchanged, and the read-only properties
            // expose them.
            this.machineName = machineName;
            this.port = port;
            this.companyName = companyName;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// The name of the machine.
        /// </summary>
        public string MachineName { get { return machineName; } }

        /// <summary>
        /// The port number.
        /// </summary>
        public int Port { get { return port; } }

        /// <summary>
        /// The Company name.
        /// </summary>
        public string CompanyName { get { return companyName; } }

        #endregion Public Properties
    }
}
