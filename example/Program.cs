/*
 * Runs a console demo against a VMS API, taking the API address and the customer from the first
 * two arguments. It logs to the console, selects the customer, prints the order addresses, and
 * then starts pinging through a BaseInfo instance. It waits up to 15 seconds for the
 * expired-refresh-token event, sets a token, waits two more seconds, and prints the detected
 * versions.
 */
using System;
using System.Threading;
using NLog;
using VMSCore.Helper;

namespace VMSCore.Example
{
    /// <summary>
    /// Does the app's part: picks the customer, points the ping at the VMS API, and gives a token
    /// once the API has refused the first ping.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string api = args.Length > 0 ? args[0] : "http://127.0.0.1:8085";
            string customer = args.Length > 1 ? args[1] : "VMS";
            LogManager.Setup().LoadConfiguration(config => config.ForLogger().WriteToConsole());

            // The handler below sets this event, and Main blocks on it later; once set, it stays
            // set.
            var expired = new ManualResetEventSlim();
            BaseInfo.ChangeToken += token => Console.WriteLine("ChangeToken: " + token);
            // Both handlers are subscribed before the BaseInfo instance is created, so an event
            // raised by its first pings is not missed.
            BaseInfo.ExpiredRefreshToken += isExpired =>
            {
                Console.WriteLine("ExpiredRefreshToken: " + isExpired);
                expired.Set();
            };

            BaseInfo.SetCustomer(customer);
            BaseInfo.SetOrderApi();
            // Ping is skipped here because it is overwritten just below.
            foreach (var url in Constants.Application.Api.Urls)
            {
                if (url.Key != Enumerations.Api.Ping)
                {
                    Console.WriteLine(url.Key + ": " + url.Value);
                }
            }

            Constants.Application.Api.Urls[Enumerations.Api.Ping] = api + "/api/ping";
            BaseInfo.PingStatusInterval = 1000;
            new BaseInfo(1042, "device-7", "POS", "MQTT", "1.0.0");
            // Wait returns false if no refusal arrives within 15000 ms, and the demo then ends.
            if (!expired.Wait(15000))
            {
                Console.WriteLine("The VMS API at " + api + " refused no ping.");
                return;
            }
            BaseInfo.Token = "sample-token";
            Thread.Sleep(2000);
            Console.WriteLine("DotNetVersion: " + BaseInfo.DotNetVersion + " WindowsVersion: " + BaseInfo.WindowsVersion);
        }
    }
}
