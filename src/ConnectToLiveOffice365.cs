/*
 * Shows a sign-in dialog that checks Exchange Web Services credentials, either against the fixed
 * Office 365 endpoint or against an on-premise server whose address and version the user enters.
 * The caller sets SERVER ("Live" or "premise"), MailBoxName and pd before showing the form.
 * Sign-in checks the inputs, then ConnectAndWait runs TryConnect on a worker thread while the UI
 * thread polls a shared flag. On success the form stores an officeExchangeAccount and the
 * connected service in its properties, clears CancelProcess and closes; the caller reads those
 * properties afterwards.
 */
using System;
using System.ComponentModel;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;

namespace MiroVik
{
    public class ConnectToLiveOffice365 : Form
    {
        private string _ErrorMessage;
        private string _UserName;
        private string _Password;
        private string _ExchangeVersion;
        private string _ServerAddress;
        private bool _Connected;
        /// <summary>
        /// Written by the worker thread and polled by the UI thread in ConnectAndWait; volatile
        /// makes each poll read the current value.
        /// </summary>
        private volatile bool _ConnectFinished;
        public ExchangeService exservices;
        private IContainer components;
        private Label labelcompName;
        private Label label6;
        private Label label8;
        private Label label12;
        private ComboBox cmbExchangeServer;
        private TextBox txtIPAddress;
        private Label label11;
        private Label label7;
        private TextBox txtEmailAddress;
        private Label label5;
        private TextBox txtPassword;
        private Button btnSignIn;
        private Button btnCancel;
        private Product _pd = null;
        /// <summary>
        /// Starts true, so closing the form any way other than a successful sign-in, such as the
        /// window's close box, reports a cancel.
        /// </summary>
        private bool _CancelProcess = true;
        /// <summary>
        /// Compared against "Live" and "premise" in Load, sign-in and TryConnect, so it must be set
        /// before the form is shown.
        /// </summary>
        private string _SERVER;
        private string _MailBoxName;
        private officeExchangeAccount _ExchangeServiceConnection;
        private ExchangeService _Return_exservices;
        public Product pd
        {
            get { return _pd; }
            set { _pd = value; }
        }
        public bool CancelProcess
        {
            get { return _CancelProcess; }
            set { _CancelProcess = value; }
        }
        public string SERVER 
        {
            get { return _SERVER; }
            set { _SERVER = value; }
        }
        public string MailBoxName
        {
            get { return _MailBoxName; }
            set { _MailBoxName = value; }
        }

        /// <summary>
        /// Holds the account built after a successful sign-in; it stays null if the user cancels or
        /// every attempt fails.
        /// </summary>
        public officeExchangeAccount ExchangeServiceConnection
        {
            set { _ExchangeServiceConnection = value; }
            get { return _ExchangeServiceConnection; }
        }
        public ExchangeService Return_exservices
        {
            set { _Return_exservices = value; }
            get { return _Return_exservices; }
        }
        /// <summary>
        /// The strings start empty so the `_ErrorMessage == ""` success test and the worker's reads
        /// have defined values before any attempt.
        /// </summary>
        public ConnectToLiveOffice365()
        {
            _ErrorMessage = "";
            _UserName = "";
            _Password = "";
            _ExchangeVersion = "";
            _ServerAddress = "";
            exservices = new ExchangeService();
            InitializeComponent();
        }
        /// <summary>
        /// Copies the arguments into fields for the worker thread, resets the result flags, then
        /// blocks until the worker finishes. The loop pumps messages every 100 ms so the form keeps
        /// painting. The sign-in button is disabled first because DoEvents also handles clicks, and
        /// a second click would start a second attempt over the same fields.
        /// </summary>
        private void ConnectAndWait(string userName, string password, string exchangeVersion, string serverAddress)
        {
            _UserName = userName;
            _Password = password;
            _ExchangeVersion = exchangeVersion;
            _ServerAddress = serverAddress;
            _Connected = false;
            _ConnectFinished = false;
            _ErrorMessage = "";
            btnSignIn.Enabled = false;
            Thread connectThread = new Thread(new ThreadStart(ConnectWorker));
            connectThread.Start();
            while (_ConnectFinished == false)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            btnSignIn.Enabled = true;
        }
        /// <summary>
        /// Builds a fresh ExchangeService for the mode in SERVER and probes it with one FindFolders
        /// call on the message folder root. Any exception from the probe counts as failure and its
        /// message goes into _ErrorMessage. The caller judges success by that message being empty,
        /// not by the returned flag. For a SERVER value other than "Live" or "premise", neither
        /// branch runs: the result is false and no error message is set.
        /// </summary>
        private bool TryConnect(string userName, string password, string serverAddress)
        {
            _Connected = false;
            try
            {
                if (SERVER == "Live")
                {
                    exservices = new ExchangeService();
                    exservices.Credentials = new WebCredentials(userName, password);
                    // Live mode always targets this fixed Office 365 EWS address and ignores
                    // serverAddress and the selected version.
                    exservices.Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx");

                    try
                    {
                        FolderView itemView = new FolderView(int.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, itemView);
                        _Connected = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        _ErrorMessage = ex.Message;
                        _Connected = false;
                    }
                }

                if (SERVER == "premise")
                {
                    // _ExchangeVersion comes from the combo box text that ConnectAndWait stored.
                    ExchangeVersion version = GetExchangeVersion(_ExchangeVersion);

                    exservices = new ExchangeService(version);
                    exservices.UseDefaultCredentials = false;
                    exservices.Credentials = new WebCredentials(userName, password);
                    exservices.Url = new Uri("https://" + serverAddress + "/EWS/Exchange.asmx");

                    try
                    {
                        FolderView itemView = new FolderView(int.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, itemView);
                        _Connected = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        _ErrorMessage = ex.Message;
                        _Connected = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                _ErrorMessage = ex.Message;
                _Connected = false;
            }
            return _Connected;
        }

        /// <summary>
        /// Maps a combo box entry to the enum. Every listed name maps to the value of the same
        /// name. Any other text, including an empty string, falls to the last else and gives
        /// Exchange2010_SP1, so the initial Exchange2007_SP1 is always overwritten.
        /// </summary>
        private static ExchangeVersion GetExchangeVersion(string versionName)
        {
            ExchangeVersion result = ExchangeVersion.Exchange2007_SP1;

            if (versionName == "Exchange2013_SP1")
            {
                result = ExchangeVersion.Exchange2013_SP1;
            }
            else if (versionName == "Exchange2013")
            {
                result = ExchangeVersion.Exchange2013;
            }
            else if (versionName == "Exchange2010_SP2")
            {
                result = ExchangeVersion.Exchange2010_SP2;
            }
            else if (versionName == "Exchange2010_SP1")
            {
                result = ExchangeVersion.Exchange2010_SP1;
            }
            else if (versionName == "Exchange2010")
            {
                result = ExchangeVersion.Exchange2010;
            }
            else if (versionName == "Exchange2007_SP1")
            {
                result = ExchangeVersion.Exchange2007_SP1;
            }
            else
            {
                result = ExchangeVersion.Exchange2010_SP1;
            }
            return result;
        }

        /// <summary>
        /// Runs on the background thread. Setting _ConnectFinished in finally makes the UI loop end
        /// even when TryConnect throws. exservices is cleared first, and each TryConnect branch
        /// assigns a new instance.
        /// </summary>
        private void ConnectWorker()
        {
            try
            {
                exservices = null;
                _Connected = TryConnect(_UserName, _Password, _ServerAddress);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                _ConnectFinished = true;
            }
        }
        /// <summary>
        /// MailAddress throws on text it cannot parse, which returns false. The comparison also
        /// rejects input that parses but adds more than the bare address: for a display name
        /// followed by an address in angle brackets, Address holds only the bracketed part, so it
        /// differs from the input.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            try
            {
                MailAddress address = new MailAddress(email);
                return address.Address == email;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// The Live path checks email, password and email format. The premise path checks IP,
        /// version, email and password, with no format check, because the user name there need not
        /// be an email address. Both paths build the same account record, except premise also
        /// stores the IP. pd is dereferenced for every message caption, so it must be set before
        /// sign-in.
        /// </summary>
        private void btnSignIn_Click(object sender, EventArgs e)
        {
            if (SERVER == "Live")
            {
                if (string.IsNullOrEmpty(txtEmailAddress.Text))
                {
                    MessageBox.Show("Please enter email address", pd.pd_title);
                    txtEmailAddress.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Please enter password", pd.pd_title);
                    txtPassword.Focus();
                    return;
                }

                if (IsValidEmail(txtEmailAddress.Text) == false)
                {
                    MessageBox.Show("Please enter valid email address", pd.pd_title);
                    txtEmailAddress.Focus();
                    return;
                }

                this.Cursor = Cursors.WaitCursor;
                label12.Visible = true;

                // The combo box text is passed but only matters in premise mode; the empty server
                // address is unused by the Live branch.
                ConnectAndWait(txtEmailAddress.Text, txtPassword.Text, cmbExchangeServer.Text, "");

                this.Cursor = Cursors.Default;
                if (_ErrorMessage == "")
                {
                    label12.Text = "";
                    try
                    {
                        officeExchangeAccount account = new officeExchangeAccount();
                        account.exservices = exservices;
                        account.accountType = "Live";
                        account.MailBoxName = MailBoxName;
                        account.username = txtEmailAddress.Text;
                        account.password = txtPassword.Text;
                        ExchangeServiceConnection = account;
                        Return_exservices = exservices;
                        // Cleared only here and in the premise success block. Together with the
                        // stored account, this tells the caller the dialog produced a usable
                        // connection.
                        CancelProcess = false;
                        Close();
                    }
                    catch (Exception ex)
                    {
                    }

                    return;
                }
                else
                {
                    label12.Text = "(Exsample 1.0)";
                    MessageBox.Show("There was a network error connecting to Office 365 live account." + _ErrorMessage + ".  Please verify your office 365 email address and password is correct.  If your campaignsDB server (local SQL) is behind a firewall you will need to whitelist the following address for outgoing traffic (https://outlook.office365.com/EWS/Exchange.asmx).", pd.pd_title);
                    return;
                }
            }

            // From here on, SERVER is anything other than "Live", and the premise fields are
            // required.
            if (string.IsNullOrEmpty(txtIPAddress.Text))
            {
                MessageBox.Show(this, "Please enter the public IP address of your campaignDB server", "Missing", MessageBoxButtons.OK);
                txtIPAddress.Focus();
                return;
            }



            if (string.IsNullOrEmpty(cmbExchangeServer.Text))
            {
                MessageBox.Show("Please select version of Exchange Server", pd.pd_title);
                cmbExchangeServer.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtEmailAddress.Text))
            {
                MessageBox.Show("Please enter email address", pd.pd_title);
                txtEmailAddress.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                MessageBox.Show("Please enter password", pd.pd_title);
                txtPassword.Focus();
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            ConnectAndWait(txtEmailAddress.Text, txtPassword.Text, cmbExchangeServer.Text, txtIPAddress.Text);

            this.Cursor = Cursors.Default;
            if (_ErrorMessage == "")
            {
                try
                {
                    officeExchangeAccount account = new officeExchangeAccount();
                    account.exservices = exservices;
                    account.accountType = "premise";
                    account.MailBoxName = MailBoxName;
                    account.username = txtEmailAddress.Text;
                    account.password = txtPassword.Text;
                    account.ipaddress = txtIPAddress.Text;
                    ExchangeServiceConnection = account;
                    Return_exservices = exservices;
                    CancelProcess = false;
                    Close();
                }
                catch (Exception ex)
                {

                }
                return;
            }
            else
            {
                MessageBox.Show("There was a network error connecting to Office 365 live account." + _ErrorMessage + ".  Please verify your office 365 email address and password is correct.  If your campaignsDB server (local SQL) is behind a firewall you will need to whitelist the following address for outgoing traffic (https://outlook.office365.com/EWS/Exchange.asmx).", pd.pd_title);
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelProcess = true;
            Close();
        }

        /// <summary>
        /// SERVER decides which controls appear: the IP box, the version list and their labels are
        /// shown only for "premise", and the window title changes to match.
        /// </summary>
        private void ConnectToLiveOffice365_Load(object sender, EventArgs e)
        {
            labelcompName.Text = MailBoxName;
            if (SERVER == "premise")
            {
                txtIPAddress.Visible = true;
                label11.Visible = true;
                label8.Visible = true;
                cmbExchangeServer.Visible = true;
                this.Text = "On-premise/Self Hosted - Microsoft Exchange Server sign in";
            }
            else
            {
                txtIPAddress.Visible = false;
                label11.Visible = false;
                label8.Visible = false;
                cmbExchangeServer.Visible = false;
                this.Text = "Microsoft Office365 Cloud - Exchange Server sign in";
            }
        }
        /// <summary>
        /// Releases the designer's component container, if one was created, along with the form's
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and lays out the controls. The version list is a DropDownList, so only its six
        /// entries can be chosen, and each matches a name GetExchangeVersion recognises. The Click
        /// and Load handlers are attached at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectToLiveOffice365));
            labelcompName = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label12 = new System.Windows.Forms.Label();
            cmbExchangeServer = new System.Windows.Forms.ComboBox();
            txtIPAddress = new System.Windows.Forms.TextBox();
            label11 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            txtEmailAddress = new System.Windows.Forms.TextBox();
            label5 = new System.Windows.Forms.Label();
            txtPassword = new System.Windows.Forms.TextBox();
            btnSignIn = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // labelcompName
            // 
            labelcompName.AutoSize = true;
            labelcompName.BackColor = System.Drawing.Color.Coral;
            labelcompName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            labelcompName.ForeColor = System.Drawing.Color.White;
            labelcompName.Location = new System.Drawing.Point(162, 9);
            labelcompName.Name = "labelcompName";
            labelcompName.Padding = new System.Windows.Forms.Padding(5);
            labelcompName.Size = new System.Drawing.Size(31, 25);
            labelcompName.TabIndex = 27;
            labelcompName.Text = "none";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.BackColor = System.Drawing.SystemColors.GrayText;
            label6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            label6.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            label6.Location = new System.Drawing.Point(28, 9);
            label6.Name = "label6";
            label6.Padding = new System.Windows.Forms.Padding(5);
            label6.Size = new System.Drawing.Size(130, 25);
            label6.TabIndex = 26;
            label6.Text = "CampaignDB server:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(127, 186);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(93, 13);
            label8.TabIndex = 25;
            label8.Text = "Exchange Server:";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new System.Drawing.Point(324, 47);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(79, 13);
            label12.TabIndex = 21;
            label12.Text = "(Exsample 1.0)";
            // 
            // cmbExchangeServer
            // 
            cmbExchangeServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbExchangeServer.FormattingEnabled = true;
            cmbExchangeServer.Items.AddRange(new object[] { "Exchange2013_SP1", "Exchange2013", "Exchange2010_SP2", "Exchange2010_SP1", "Exchange2010", "Exchange2007_SP1" });
            cmbExchangeServer.Location = new System.Drawing.Point(217, 183);
            cmbExchangeServer.Name = "cmbExchangeServer";
            cmbExchangeServer.Size = new System.Drawing.Size(135, 21);
            cmbExchangeServer.TabIndex = 24;
            // 
            // txtIPAddress
            // 
            txtIPAddress.Location = new System.Drawing.Point(57, 186);
            txtIPAddress.Name = "txtIPAddress";
            txtIPAddress.Size = new System.Drawing.Size(33, 20);
            txtIPAddress.TabIndex = 23;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new System.Drawing.Point(23, 189);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(98, 13);
            label11.TabIndex = 22;
            label11.Text = "Server IP address:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(29, 80);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(116, 13);
            label7.TabIndex = 17;
            label7.Text = "Email / User name:";
            // 
            // txtEmailAddress
            // 
            txtEmailAddress.Location = new System.Drawing.Point(149, 80);
            txtEmailAddress.Name = "txtEmailAddress";
            txtEmailAddress.Size = new System.Drawing.Size(254, 20);
            txtEmailAddress.TabIndex = 19;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(29, 106);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(62, 13);
            label5.TabIndex = 18;
            label5.Text = "Password:";
            // 
            // txtPassword
            // 
            txtPassword.Location = new System.Drawing.Point(149, 106);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new System.Drawing.Size(254, 20);
            txtPassword.TabIndex = 20;
            // 
            // btnSignIn
            // 
            btnSignIn.Image = ((System.Drawing.Image)(resources.GetObject("btnSignIn.Image")));
            btnSignIn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSignIn.Location = new System.Drawing.Point(153, 134);
            btnSignIn.Name = "btnSignIn";
            btnSignIn.Size = new System.Drawing.Size(123, 38);
            btnSignIn.TabIndex = 15;
            btnSignIn.Text = " Sign in to account";
            btnSignIn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnSignIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnSignIn.UseVisualStyleBackColor = true;
            btnSignIn.Click += new System.EventHandler(btnSignIn_Click);
            // 
            // btnCancel
            // 
            btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnCancel.Location = new System.Drawing.Point(282, 134);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(97, 38);
            btnCancel.TabIndex = 16;
            btnCancel.Text = "Cancel";
            btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // ConnectToLiveOffice365
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(426, 215);
            Controls.Add(labelcompName);
            Controls.Add(label6);
            Controls.Add(label8);
            Controls.Add(label12);
            Controls.Add(cmbExchangeServer);
            Controls.Add(txtIPAddress);
            Controls.Add(label11);
            Controls.Add(label7);
            Controls.Add(txtEmailAddress);
            Controls.Add(label5);
            Controls.Add(txtPassword);
            Controls.Add(btnSignIn);
            Controls.Add(btnCancel);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "ConnectToLiveOffice365";
            Text = "Connect to Microsoft Exchange account to send campaign";
            Load += new System.EventHandler(ConnectToLiveOffice365_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
