/*
 * Runs a system-tray agent. The constructor grants the built-in Users group read-and-execute on
 * the application folder, registers an autostart entry and turns on balloon tips. It then shows a
 * tray icon with exit and document-signing items, opens a named pipe, and starts a local web
 * server unless its port is already taken. All state is static and shared: one NotifyIcon, one
 * WebServer, and one pipe server that is replaced after each client. A pipe client sends a JSON
 * NemesisMessage, which OnClientConnection turns into a balloon notification, a RESTART or
 * UNLOADPLUGIN command, or an UPDATE operation, before re-arming the pipe for the next client.
 */
using Syvotix.eRecete.Agent.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Newtonsoft.Json;
using Syvotix.Common.Contract;
using SyvotixEimzaFactory;
using Microsoft.Win32;

namespace Syvotix.MedicalExamination.Agent
{
    public class TaskTrayApplicationContext : ApplicationContext
    {
        /// <summary>
        /// Holds the current pipe server instance; OnClientConnection closes it and assigns a fresh
        /// one after every client, so only one connection is served at a time.
        /// </summary>
        static NamedPipeServerStream PipeServer;
        /// <summary>
        /// The single tray icon shared by Send, the click handlers, Exit and Restart; once disposed
        /// by Exit or DisposeNotify it is not recreated in this class.
        /// </summary>
        private static NotifyIcon Notify = new NotifyIcon();
        /// <summary>
        /// Read from the executing assembly's version metadata when the class is first initialised.
        /// </summary>
        public static readonly string AgentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        private static ToolStripMenuItem updateMenuItem = new ToolStripMenuItem("Güncellemeleri Denetle", Resources.refresh24, Update);
        private static ToolStripMenuItem infoMenuItem = new ToolStripMenuItem("Hakkında", Resources.info, Info);
        private static ToolStripMenuItem exitMenuItem = new ToolStripMenuItem("Kapat", Resources.power_off, Exit);
        private static ToolStripSeparator separator = new System.Windows.Forms.ToolStripSeparator();
        private static ToolStripSeparator separator2 = new System.Windows.Forms.ToolStripSeparator();
        private static ToolStripMenuItem settingsMenuItem = new ToolStripMenuItem("Ayarlar", Resources.settings24, OnSettings);
        private static ToolStripMenuItem logsMenuItem = new ToolStripMenuItem("Günlük", Resources.logs, OnLogs);
        private static ToolStripMenuItem signDocMenuItem = new ToolStripMenuItem("Döküman İmzala", Resources.logs, SignDoc);
        /// <summary>
        /// Shared local web server; it is started by the constructor only when
        /// WebServer.IsPortAlreadyHost reports the port free, and stopped by Exit.
        /// </summary>
        private static WebServer Ws = new WebServer();

        public static class Prompt
        {
            /// <summary>
            /// Builds a modal input box on the fly and returns the typed text when OK is pressed or
            /// Enter is hit (AcceptButton), and an empty string when the box is closed any other
            /// way.
            /// </summary>
            public static string ShowDialog(string text, string caption)
            {
                Form prompt = new Form()
                {
                    Width = 500,
                    Height = 150,
                    FormBorderStyle = FormBorderStyle.FixedDialog,
                    Text = caption,
                    StartPosition = FormStartPosition.CenterScreen
                };
                Label textLabel = new Label() { Left = 50, Top = 20, Text = text };
                TextBox textBox = new TextBox() { Left = 50, Top = 50, Width = 400 };
                Button confirmation = new Button() { Text = "Ok", Left = 350, Width = 100, Top = 70, DialogResult = System.Windows.Forms.DialogResult.OK };
                confirmation.Click += (sender, e) => { prompt.Close(); };
                prompt.Controls.Add(textBox);
                prompt.Controls.Add(confirmation);
                prompt.Controls.Add(textLabel);
                prompt.AcceptButton = confirmation;

                // The return expression reads textBox.Text before the using block disposes the
                // form, so the text is still available.
                using (prompt)
                    return prompt.ShowDialog() == DialogResult.OK ? textBox.Text : "";
            }
        }

        /// <summary>
        /// Asks for a token pin, then lets the user pick several files and writes a signature
        /// beside each one, for example report.pdf produces report.pdf.xsig.
        /// </summary>
        private static void SignDoc(object sender, EventArgs e)
        {
            try
            {
                string pin = Prompt.ShowDialog("Token pin kodunu giriniz:", "Döküman İmzala");
                // An empty pin, including a cancelled prompt, ends here before any file dialog
                // opens.
                if (String.IsNullOrEmpty(pin))
                    return;
                OpenFileDialog fDialog = new OpenFileDialog();
                fDialog.Multiselect = true;
                fDialog.Title = "İmzalanacak dökümanları seçiniz";
                if (fDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (string fileName in fDialog.FileNames)
                    {
                        // Each file has its own try block, so one unreadable or unsigned file
                        // shows an error and the loop moves on to the next.
                        try
                        {
                            byte[] fileBytes = System.IO.File.ReadAllBytes(fileName);
                            var signResult = BESSign.SignByteArray(pin, fileBytes);
                            // On success only the first item of the result is written as text; if
                            // Items is empty, First throws and the inner catch reports it.
                            if (signResult.Status)
                                System.IO.File.WriteAllText(fileName + ".xsig", signResult.Items.First());
                            else
                                MessageBox.Show("Hata: " + signResult.Message);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Hata: " + ex.Message);
                        }
                    }
                }
                // Reached only when nothing in the dialog or loop throws past the inner handlers;
                // otherwise the outer catch shows the error.
                fDialog.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Hata: " + ex.Message);
            }
        }


        private static void OnLogs(object sender, EventArgs e)
        {
        }

        private static void OnSettings(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows a balloon on the shared icon, with the short exe name as title and a 1500 ms
        /// default timeout, then wires the click handler that matches notificationType.
        /// </summary>
        public static void Send(string message, string command = null, string commandParameters = null,
            ENotificationType notificationType = ENotificationType.None, int? timeoutInMiliseconds = null)
        {
            Notify.BalloonTipTitle = Notification.GetExeNameShort();
            Notify.BalloonTipText = message;
            Notify.ShowBalloonTip(timeoutInMiliseconds ?? 1500);
            // Both handlers are detached first, so a click runs only the handler for the most
            // recent notification and repeated sends do not stack duplicates; removing a handler
            // that is not attached does nothing.
            Notify.BalloonTipClicked -= EcrDetectedNotificationClicked;
            Notify.BalloonTipClicked -= AgentUpdateNotificationClicked;
            if (notificationType == ENotificationType.AgentUpdateExist)
            {
                Notify.BalloonTipClicked += AgentUpdateNotificationClicked;
            }
            else
                if (notificationType == ENotificationType.EcrDetected)
            {
                // For EcrDetected the title and text are overwritten after the tip is shown, so
                // EcrDetectedNotificationClicked can read the plugin name and its parameters back
                // from the icon.
                Notify.BalloonTipTitle = command;
                Notify.BalloonTipText = commandParameters;
                Notify.BalloonTipClicked += EcrDetectedNotificationClicked;
            }
        }

        private static void AgentUpdateNotificationClicked(object sender, EventArgs eventArgs)
        {
            Update(sender, eventArgs);
        }

        /// <summary>
        /// Reads the plugin name and parameters that Send stored on the icon, then calls SetComPort
        /// with those parameters and afterwards Pair, both through the CASHREGISTER base plugin.
        /// </summary>
        private static void EcrDetectedNotificationClicked(object sender, EventArgs eventArgs)
        {
            NotifyIcon senderIcon = sender as NotifyIcon;

            string pluginName = senderIcon.BalloonTipTitle;
            string parameters = senderIcon.BalloonTipText;

            RunPluginMethod(pluginName, "SetComPort", "CASHREGISTER", parameters);
            RunPluginMethod(pluginName, "Pair", "CASHREGISTER");
        }

        public static void CheckUpdate()
        {
        }

        private static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// Runs the plugin check before the agent check.
        /// </summary>
        private static void OnProcess(object sender, DoWorkEventArgs ext)
        {
            CheckAndUpdatePlugins();
            CheckAndUpdateAgent();
        }

        private static void CheckAndUpdateAgent()
        {
        }

        private static void CheckAndUpdatePlugins()
        {
        }

        private static void Update(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Changes the Access section of the directory's ACL in memory and saves it with one
        /// SetAccessControl call at the end, so a thrown exception leaves the directory unchanged.
        /// </summary>
        private static void SetReadAndExecutePermissionsToUsers(string path)
        {
            SecurityIdentifier usersIdentifier = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            // This rule has no inheritance flags, so it covers only the directory itself.
            FileSystemAccessRule usersReadAndExecuteInheritOnlyRule =
                new FileSystemAccessRule(usersIdentifier, FileSystemRights.ReadAndExecute,
                    InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);

            DirectoryInfo di = new DirectoryInfo(path);
            DirectorySecurity directorySecurity = di.GetAccessControl(AccessControlSections.Access);
            bool isModified = false;
            // Set replaces the existing allow rules for the Users group with this one.
            directorySecurity.ModifyAccessRule(AccessControlModification.Set, usersReadAndExecuteInheritOnlyRule, out isModified);
            if (!isModified)
            {
                throw new InvalidOperationException("Failed to give read-and-execute permission to all users for path " + path);
            }

            // Inherit-only with container and object inheritance: child folders and files get
            // read-and-execute, while the directory itself relies on the rule set above.
            FileSystemAccessRule usersReadAndExecuteRule = new FileSystemAccessRule(usersIdentifier, FileSystemRights.ReadAndExecute,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
            directorySecurity.ModifyAccessRule(AccessControlModification.Add, usersReadAndExecuteRule, out isModified);
            if (!isModified)
            {
                throw new InvalidOperationException("Failed to give read-and-execute permission inheritance to all users for " + path);
            }

            di.SetAccessControl(directorySecurity);
        }

        /// <summary>
        /// Each setup step sits in its own try block, so a failed step, such as a registry key that
        /// cannot be opened for writing without admin rights, does not stop the steps after it.
        /// </summary>
        public TaskTrayApplicationContext(bool isUpdated = false)
        {
            try
            {
                SetReadAndExecutePermissionsToUsers(Application.StartupPath);
            }
            catch (Exception ex)
            {
            }

            // The autostart value points at the per-user Start Menu Programs shortcut, not at the
            // exe itself.
            var appStartupRegistry = Environment.GetFolderPath(Environment.SpecialFolder.Programs) + @"\SyvotixSoftware\Syvotix Erecete\Syvotix Erecete Agent.appref-ms";
            try
            {
                // Writes under the 32-bit view of the machine-wide Run key; a missing key is
                // skipped without creating it.
                using (var startupRegistryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                    if (startupRegistryKey != null)
                    {
                        startupRegistryKey.SetValue("SyvotixEreceteAgent", appStartupRegistry);
                    }
            }
            catch (Exception ex)
            {
            }

            try
            {
                //HKCU\Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced\EnableBalloonTips
                using (var balloonTipsRegKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Advanced", true))
                    if (balloonTipsRegKey != null && balloonTipsRegKey.GetValue("EnableBalloonTips") != null)
                    {
                        balloonTipsRegKey.SetValue("EnableBalloonTips", 1);
                    }
            }
            catch (Exception ex)
            {
            }

            try
            {
                //HKCU\Software\Policies\Microsoft\Windows\Explorer\DisableNotificationCenter
                using (var notificationCenterBlockRegKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Policies\\Microsoft\\Windows\\Explorer", true))
                    if (notificationCenterBlockRegKey != null && notificationCenterBlockRegKey.GetValue("DisableNotificationCenter") != null)
                    {
                        notificationCenterBlockRegKey.SetValue("DisableNotificationCenter", 0);
                    }
            }
            catch (Exception ex)
            {
            }


            try
            {
                Notify.Icon = Resources.balkansoftware;

                // Only the Exit and sign-document items go into the tray menu.
                Notify.ContextMenuStrip = new ContextMenuStrip();
                Notify.ContextMenuStrip.Items.Add(exitMenuItem);
                Notify.ContextMenuStrip.Items.Add(signDocMenuItem);
                Notify.Visible = true;
                var userName = WindowsIdentity.GetCurrent().Name;
                if (!String.IsNullOrEmpty(Notification.UserIdentity.Name))
                    userName = Notification.UserIdentity.Name;

                // The pipe is named after the exe, allows one server instance and is restricted by
                // GetPipeSecurity. Creating it throws when another instance with this name already
                // exists, and that lands in the catch below.
                PipeServer = new NamedPipeServerStream(Notification.GetExeName(), PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 4096, 4096, GetPipeSecurity());
                PipeServer.BeginWaitForConnection(OnClientConnection, PipeServer);

                // When another process already hosts the port, this instance runs without its own
                // web server.
                if (!WebServer.IsPortAlreadyHost())
                {
                    StartService(null, null);
                }

                Send(isUpdated ? "Uygulama Güncellendi" : "Uygulama Başlatıldı");
                // Blocks the constructing thread for one second after the startup balloon, before
                // auto-pairing is attempted.
                Thread.Sleep(1000);

                RunTryAutoPair("CASHREGISTER", "TryAutoPair");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Diva Agent başlarken bir sorunla karşılaşıldı. Uygulamanın bu bilgisayardaki diğer kullanıcılar tarafından kullanılmadığından emin olunuz."
                                       , "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Gives the current Windows user full control and ownership of the pipe; other accounts
        /// get no allow rule, so they cannot open it.
        /// </summary>
        private static PipeSecurity GetPipeSecurity()
        {
            // Only Windows has pipe access rules; elsewhere the pipe is made without them.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return null;

            PipeSecurity ps = new PipeSecurity();

            SecurityIdentifier currentUser = WindowsIdentity.GetCurrent().User;
            PipeAccessRule par = new PipeAccessRule(currentUser, PipeAccessRights.FullControl, AccessControlType.Allow);
            ps.AddAccessRule(par);
            ps.SetOwner(currentUser);

            return ps;
        }

        /// <summary>
        /// Runs as the async callback for BeginWaitForConnection. It reads one JSON message per
        /// connection until the client closes its end, acts on it, and in finally recreates and
        /// re-arms the pipe for the next client.
        /// </summary>
        private static void OnClientConnection(IAsyncResult data)
        {
            NemesisMessage message = new NemesisMessage();
            try
            {
                PipeServer = (NamedPipeServerStream)data.AsyncState;
                PipeServer.EndWaitForConnection(data);
                // Pipes over Unix sockets (Mono) cannot wait for the reader; it is a Windows pipe call.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    PipeServer.WaitForPipeDrain();

                // ReadToEnd returns only after the client closes or disconnects, so a client must
                // send the whole message and then close.
                string subMessage = new StreamReader(PipeServer, Encoding.UTF8).ReadToEnd();
                // Malformed JSON or a literal null leads to an exception in the lines that use the
                // message, which the catch swallows; the finally block still re-arms the pipe.
                message = JsonConvert.DeserializeObject<NemesisMessage>(subMessage);

                // Example: {"IsOperation":false,"Value":"Hi","Command":"RESTART"} shows a "Hi"
                // balloon and then restarts. With IsOperation true, both Value and Command must be
                // non-empty or nothing happens.
                if (!message.IsOperation)
                {
                    if (!String.IsNullOrEmpty(message.Value))
                        Send(message.Value, message.Command, message.CommandParameters, message.NotificationType, message.NotificationTimeoutInMiliseconds);

                    if (!String.IsNullOrEmpty(message.Command))
                    {
                        Command(message.Command, message.CommandParameters);
                    }
                }
                else if (!String.IsNullOrEmpty(message.Value) && !String.IsNullOrEmpty(message.Command))
                {
                    AgentOperation(message.Command, message.Value);
                }
                return;
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                // Runs after either return, so every connection, failed or not, ends with a fresh
                // listening server.
                PipeServer.Close();
                PipeServer = null;

                string userName;
                if (!String.IsNullOrEmpty(Notification.UserIdentity.Name))
                    userName = Notification.UserIdentity.Name;

                PipeServer = new NamedPipeServerStream(Notification.GetExeName(), PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 4096, 4096, GetPipeSecurity());
                PipeServer.BeginWaitForConnection(OnClientConnection, PipeServer);
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive command "UPDATE" is acted on; any other operation is
        /// ignored.
        /// </summary>
        private static void AgentOperation(string command, string value)
        {
            if (command == "UPDATE")
            {
                DownloadLatestPlugin(value);
            }
        }

        private static void DownloadLatestPlugin(string pluginName)
        {

        }

        /// <summary>
        /// Matches commands case-sensitively; any command other than RESTART or UNLOADPLUGIN is
        /// ignored.
        /// </summary>
        private static void Command(string command, string commandParameters)
        {
            switch (command)
            {
                case "RESTART":
                    Restart();
                    break;
                case "UNLOADPLUGIN":
                    UnloadPlugin(commandParameters);
                    break;
            }
        }

        private static void Info(Object sender, EventArgs e)
        {
            // Looks up an open form named AboutBox1, so a second about box is not opened while one
            // is showing; ShowDialog then blocks until it closes.
            if (Application.OpenForms["AboutBox1"] as AboutBox == null)
            {
                AboutBox about = new AboutBox();
                about.ShowDialog();
            }
        }

        /// <summary>
        /// Start failures are reported with a message box and not rethrown, so the caller carries
        /// on.
        /// </summary>
        private static void StartService(Object sender, EventArgs e)
        {
            try
            {
                Ws.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Uygulama başlatılırken bir sorunla karşılaşıldı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void StopService(Object sender, EventArgs e)
        {
            try
            {
                Ws.Stop();
                Send("Uygulama Durduruldu!");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Uygulama durdurulurken bir sorunla karşılaşıldı.", "Bilgi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stops the web server, which also shows a stopped balloon, then hides and disposes the
        /// icon; Application.Exit runs even if those steps throw.
        /// </summary>
        private static void Exit(Object sender, EventArgs e)
        {
            try
            {
                StopService(null, null);

                Notify.Visible = false;
                Notify.Dispose();
            }
            catch (Exception ex)
            {
            }
            Application.Exit();
        }

        public static void DisposeNotify()
        {
            Notify.Visible = false;
            Notify.Dispose();
        }

        /// <summary>
        /// Removes the tray icon first so it does not linger, then launches the agent exe from the
        /// executing assembly's folder with the -r and -exeName arguments and exits this instance.
        /// </summary>
        public static void Restart()
        {
            try
            {
                DisposeNotify();
                FileInfo f = new FileInfo(Assembly.GetExecutingAssembly().Location);
                var processStartInfo = new ProcessStartInfo()
                {
                    FileName = f.DirectoryName + @"\Syvotix.MedicalExamination.Agent.exe",
                    Arguments = " -r" + $" -exeName:{Notification.GetExeName()}" + " -uploadVersion: ",
                    Verb = "runas",
                    UseShellExecute = false
                };
                Process.Start(processStartInfo);
                Application.Exit();
            }
            catch (Exception ex)
            {
            }
        }

        public static void UnloadPlugin(string pluginName)
        {
        }

        /// <summary>
        /// Parses a minute count and falls back on failure: "15" gives 15, while null or "abc"
        /// gives defaultValue. There is no range check, so "-5" gives -5.
        /// </summary>
        public static int GetMinutes(string strMinutes, int defaultValue)
        {
            int minutes;


            if (Int32.TryParse(strMinutes, out minutes))
                return minutes;
            else
                return defaultValue;
        }

        public static void RunTryAutoPair(string pluginName, string methodName)
        {
        }

        public static string RunPluginMethod(string pluginName, string methodName, string basePluginName = null, string parameters = null)
        {
            return null;
        }

    }
}
