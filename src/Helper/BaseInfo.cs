/*
 * Holds process-wide device and session state in static members and drives a periodic ping.
 * Constructing a BaseInfo stores the vendor and device identity, creates one shared timer on the
 * first construction, and reads the installed framework release from the registry. Each timer tick
 * hands SendPing to a background worker, which forwards the stored identity to VendorManager.
 * Token and ExpiredToken raise public events on every assignment so outside listeners can follow
 * session changes. SetCustomer picks a customer service by name, and SetOrderApi must run after it
 * to copy that service's order endpoints into the shared URL table.
 */
using System;
using System.ComponentModel;
using System.Timers;
using VMSCore.Business;
using VMSCore.Customer;
using NLog;

namespace VMSCore.Helper
{
    public class BaseInfo
    {
        private static string _token;
        private static bool _expiredToken;

        #region Properties


        internal static int VendorId { get; set; }
        internal static string DeviceId { get; set; }
        internal static string DeviceType { get; set; }
        internal static string BrokerType { get; set; }
        internal static string AppVersion { get; set; }

        internal static string ExpressToken { get; set; }
        internal static string DotNetVersion { get; set; }
        internal static string WindowsVersion { get; set; }

        
        internal static readonly int PingTimeout = 5000;
        internal static readonly int CommonTimeout = 10000;
        internal static readonly int ReportTimeout = 20000;
        internal static readonly int BackGroundTimeout = 5000;
        internal static readonly int MenuTimeout = 40000;

        internal static int PingInterval = 60000;
        /// <summary>
        /// Copied from PingInterval once at type initialization, so 60000 ms gives a one-minute
        /// ping; later writes to PingInterval never reach the timer, only PingStatusInterval does.
        /// </summary>
        private static int _pingInterval = PingInterval;
        internal static ICustomerService CustomerService;
        internal static string OrderPrefixApi = "https://vmsapi.example";
        internal static bool TokenBased = true;

        #endregion

        #region Ctor

        /// <summary>
        /// Every argument goes into a static property, so each new instance overwrites the identity
        /// that later pings send. The timer is created only when none exists, so a second
        /// construction keeps the first timer and its handler.
        /// </summary>
        internal BaseInfo(int vendorId, string deviceId, string deviceType, string brokerType, string appVersion)
        {
            VendorId = vendorId;
            DeviceId = deviceId;
            DeviceType = deviceType;
            BrokerType = brokerType;
            AppVersion = appVersion;

            if (SendPingTimer == null)
            {
                SendPingTimer = new Timer();
                // Uses whatever PingStatusInterval last stored, so setting that property before
                // the first construction changes the starting period.
                SendPingTimer.Interval = _pingInterval;
                SendPingTimer.Enabled = true;
                SendPingTimer.Elapsed += SendPingTimer_Elapsed;
            }
            GetDotNetFromRegistry();
        }

        #endregion


        /// <summary>
        /// Each tick starts a fresh worker and does not wait for it, so a slow SendPing does not
        /// hold back the next tick and pings can overlap.
        /// </summary>
        private void SendPingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var bw = new BackgroundWorker();
            bw.DoWork += (worker, args) => { SendPing(); };
            bw.RunWorkerAsync();
        }

        #region Method

        internal static Timer SendPingTimer;
        internal static int PingStatusInterval
        {
            get { return _pingInterval; }
            // With no timer yet, only the value is kept for the constructor to pick up; otherwise
            // the timer is stopped and restarted so the new period counts from this moment.
            set
            {
                _pingInterval = value;
                if (SendPingTimer != null)
                {
                    SendPingTimer.Stop();
                    SendPingTimer.Interval = value;
                    SendPingTimer.Enabled = true;
                    SendPingTimer.Start();
                }
            }
        }
        public static event Action<string> ChangeToken;
        internal static string Token
        {
            get { return _token; }
            // The event fires on every assignment, including when the same token is set again or
            // null is assigned.
            set
            {
                _token = value;
                ChangeToken?.Invoke(_token);
            }
        }

        public static event Action<bool> ExpiredRefreshToken;
        internal static bool ExpiredToken
        {
            get { return _expiredToken; }
            set
            {
                _expiredToken = value;
                ExpiredRefreshToken?.Invoke(_expiredToken);
            }
        }

        internal static void SendPing()
        {
            VendorManager.SendPing(VendorId, DeviceId, DeviceType, BrokerType, AppVersion);
        }

        /// <summary>
        /// Matching is exact and case-sensitive. An unknown name leaves the previous
        /// CustomerService in place. ZENNENEX and VMS-SDK share the SDK service.
        /// </summary>
        public static void SetCustomer(string customer)
        {
            switch (customer)
            {
                case "VMS":
                    CustomerService = new RalmelorCustomerService();
                    break;
                case "MINOLIN":
                    CustomerService = new MinolinCustomerService();
                    break;
                case "MART":
                    CustomerService = new DorrovioCustomerService();
                    break;
                case "ZENNENEX":
                    CustomerService = new SDKCustomerService();
                    break;                
                case "VMS-SDK":
                    CustomerService = new SDKCustomerService();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads CustomerService with no null check, so SetCustomer must already have matched a
        /// name or this throws a NullReferenceException. Each call overwrites the four order
        /// entries with the current service's values.
        /// </summary>
        internal static void SetOrderApi()
        {
            Constants.Application.Api.Urls[Enumerations.Api.OrderAck] = CustomerService.AckApi;
            Constants.Application.Api.Urls[Enumerations.Api.OrderPick] = CustomerService.PickApi;
            Constants.Application.Api.Urls[Enumerations.Api.OrderAccept] = CustomerService.AcceptApi;
            Constants.Application.Api.Urls[Enumerations.Api.OrderReject] = CustomerService.RejectApi;
        }

        private static void GetDotNetFromRegistry()
        {
            Logger _logger = LogManager.GetCurrentClassLogger();
            try
            {
                // Reads the 32-bit registry view of the local machine. If the subkey is missing,
                // OpenSubKey yields null and the dereference throws, which the catch logs, leaving
                // DotNetVersion and WindowsVersion unset.
                using (Microsoft.Win32.RegistryKey baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    // A missing Release value comes back as null, which Convert.ToInt32 turns into
                    // 0, so the version becomes "Not-Detected".
                    int releaseKey = Convert.ToInt32(baseKey.GetValue("Release"));
                    DotNetVersion = CheckFor45DotVersion(releaseKey);
                    WindowsVersion = Environment.OSVersion.Version.ToString();
                    _logger.Info("DotNet: " + DotNetVersion + " WindowsVersion: " + WindowsVersion);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, " CatchGetDotNetFromRegistry");
            }
        }

        /// <summary>
        /// Thresholds are checked from the highest down and the first one reached wins. For
        /// example, 394802 returns "4.6.2" while 394801 falls through to "4.6.1", and anything
        /// below 378389 returns "Not-Detected".
        /// </summary>
        private static string CheckFor45DotVersion(int releaseKey)
        {
            if (releaseKey >= 461808)
            {
                return "4.7.2";
            }
            if (releaseKey >= 461308)
            {
                return "4.7.1";
            }
            if (releaseKey >= 460798)
            {
                return "4.7";
            }
            if (releaseKey >= 394802)
            {
                return "4.6.2";
            }
            if (releaseKey >= 394254)
            {
                return "4.6.1";
            }
            if (releaseKey >= 393295)
            {
                return "4.6";
            }
            if (releaseKey >= 393273)
            {
                return "4.6 RC";
            }
            if (releaseKey >= 379893)
            {
                return "4.5.2";
            }
            if (releaseKey >= 378675)
            {
                return "4.5.1";
            }
            if (releaseKey >= 378389)
            {
                return "4.5";
            }
            return "Not-Detected";
        }
        #endregion

    }
}
