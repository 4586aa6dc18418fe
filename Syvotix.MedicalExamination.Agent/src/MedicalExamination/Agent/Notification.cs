/*
 * Sends commands and notifications as JSON over a local named pipe named after the current
 * process's module file, and reads the logged-on user name from WMI. SendCommand and UpdatePlugin
 * build a NemesisMessage and pass it to SendMessage, which opens the pipe, writes once and closes.
 * The static CurrentUser field is shared by all instances and is overwritten each time a
 * Notification is constructed.
 */
using Newtonsoft.Json;
using System.Diagnostics;
using System.IO.Pipes;
using System.Linq;
using System.Management;
using System.Security.Principal;
using System.Text;

namespace Syvotix.MedicalExamination.Agent
{
    #region Enums

    public enum ENotificationType
    {
        None = 0,
        // Plugin installation complete, the agent is running.
        AgentStarted = 1,
        // Profile has been updated over the network, but the agent has not yet been updated.
        AgentUpdateExist = 2,
        // Agent update has been completed successfully.
        AgentUpdated = 3,
        EcrDetected = 4
    }

    #endregion Enums

    #region Notification

    public sealed class Notification
    {
        #region P U B L I C   M E T H O D S

        /// <summary>
        /// Captured once when the type is initialised, so it reflects the identity the process runs
        /// under at that moment.
        /// </summary>
        public static readonly WindowsIdentity UserIdentity = WindowsIdentity.GetCurrent();

        public static string CurrentUser = string.Empty;

        /// <summary>
        /// First() throws if the WMI query returns no rows; the result replaces the static
        /// CurrentUser for every caller.
        /// </summary>
        public Notification()
        {
            using (var search = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem"))
            using (var users = search.Get())
                CurrentUser = (string)users.Cast<ManagementBaseObject>().First()["UserName"];
        }

        public static string GetCurrentUser()
        {
            using (var search = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem"))
            using (var users = search.Get())
                return (string)users.Cast<ManagementBaseObject>().First()["UserName"];
        }

        public static void SendMessage(NemesisMessage message)
        {
            // A server on the local machine must listen under the same name, for example the
            // module file name of this process.
            using (var pipeMessageClient = new NamedPipeClientStream(GetExeName()))
            {
                // Waits at most 60 milliseconds and throws a TimeoutException if no server accepts
                // the connection.
                pipeMessageClient.Connect(60);
                // The whole message goes out in a single write with no length prefix or delimiter.
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message));
                pipeMessageClient.Write(bytes, 0, bytes.Length);
                pipeMessageClient.Flush();
                // Pipes over Unix sockets (Mono) cannot wait for the reader; it is a Windows pipe call.
                if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
                    pipeMessageClient.WaitForPipeDrain();
                pipeMessageClient.Close();
            }
        }

        /// <summary>
        /// Leaves Value null, IsOperation false and NotificationType at None (0).
        /// </summary>
        public static void SendCommand(string command, string commandParameters = null)
        {
            SendMessage(new NemesisMessage { Command = command, CommandParameters = commandParameters });
        }

        /// <summary>
        /// Unlike SendCommand, puts the data in Value and sets IsOperation to true.
        /// </summary>
        public static void UpdatePlugin(string command, string value)
        {
            SendMessage(new NemesisMessage { Command = command, Value = value, IsOperation = true });
        }

        #endregion P U B L I C   M E T H O D S

        #region P R I V A T E   M E T H O D S

        public static string GetExeName()
        {
            return Process.GetCurrentProcess().MainModule.ModuleName;
        }

        /// <summary>
        /// Example: "Med.Agent.vshost.exe" becomes "Med Agent.vshost.exe", then "Med Agent.exe",
        /// and the last four characters are cut off to give "Med Agent". A name without a dot makes
        /// Substring throw.
        /// </summary>
        public static string GetExeNameShort()
        {
            var exeName = GetExeName();
            var indexOfDot = exeName.IndexOf('.');
            var result = exeName.Substring(0, indexOfDot) + " " + exeName.Substring(indexOfDot + 1);
            result = result.Contains(".vshost") ? result.Replace(".vshost", "") : result;
            return result.Substring(0, result.Length - 4);
        }

        #endregion P R I V A T E   M E T H O D S
    }

    #endregion Notification

    #region NemesisNotification

    // Pass to plugin from Nemesis Agent
    public class NemesisMessage
    {
        #region P U B L I C   M E T H O D S

        public string Value { get; set; }
        public string Command { get; set; }
        public string CommandParameters { get; set; }
        public ENotificationType NotificationType { get; set; }
        public bool IsOperation { get; set; }
        /// <summary>
        /// Null leaves the timeout unset.
        /// </summary>
        public int? NotificationTimeoutInMiliseconds { get; set; }

        #endregion P U B L I C   M E T H O D S
    }

    #endregion NemesisNotification
}
