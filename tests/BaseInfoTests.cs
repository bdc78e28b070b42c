/*
 * Tests BaseInfo and the customer services with xUnit. The tests cover customer selection by name,
 * order-address rewriting, and pings caught by a local HttpListener, including token expiry on a
 * 401. They also cover a ping that cannot connect, framework detection from the registry, and
 * operator and order mapping. Because the statics are shared, each test first sets the state it
 * reads, such as the customer or the ping address.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Net;
using Microsoft.Win32;
using VMSCore.Customer;
using VMSCore.Helper;
using VMSCore.ViewModel;
using Xunit;

namespace VMSCore.Tests
{
    // BaseInfo's statics (timer, token, customer) are shared, so every test stays in this class.
    public class BaseInfoTests
    {
        /// <summary>
        /// The key under the 32-bit HKLM view where the Release value is written and removed.
        /// </summary>
        private const string NdpKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

        [Fact]
        public void SetCustomerPicksTheServiceByNameAndKeepsItForAnUnknownName()
        {
            // "MART" maps to Dorrovio, and both "ZENNENEX" and "VMS-SDK" map to the SDK service.
            var expected = new Dictionary<string, Type>
            {
                { "VMS", typeof(RalmelorCustomerService) },
                { "MINOLIN", typeof(MinolinCustomerService) },
                { "MART", typeof(DorrovioCustomerService) },
                { "ZENNENEX", typeof(SDKCustomerService) },
                { "VMS-SDK", typeof(SDKCustomerService) }
            };
            foreach (var pair in expected)
            {
                BaseInfo.SetCustomer(pair.Key);
                Assert.IsType(pair.Value, BaseInfo.CustomerService);
            }
            // Lower-case "vms" is expected to match nothing, so MINOLIN's service stays selected.
            BaseInfo.SetCustomer("MINOLIN");
            BaseInfo.SetCustomer("vms");
            Assert.IsType<MinolinCustomerService>(BaseInfo.CustomerService);
        }

        [Fact]
        public void SetOrderApiPointsTheOrderActionsAtTheCustomer()
        {
            BaseInfo.SetCustomer("MART");
            BaseInfo.SetOrderApi();
            var urls = Constants.Application.Api.Urls;
            Assert.Equal("https://dorrovio.example/api/order/ack", urls[Enumerations.Api.OrderAck]);
            Assert.Equal("https://dorrovio.example/api/order/pick", urls[Enumerations.Api.OrderPick]);
            Assert.Equal("https://dorrovio.example/api/order/accept", urls[Enumerations.Api.OrderAccept]);
            Assert.Equal("https://dorrovio.example/api/order/reject", urls[Enumerations.Api.OrderReject]);
        }

        [Fact]
        public void PingSendsTheLatestValuesWithTheTokenAndA401ExpiresIt()
        {
            var listener = new HttpListener();
            // Port 18085 matches the ping address set below; Start needs a prefix registered
            // beforehand.
            listener.Prefixes.Add("http://127.0.0.1:18085/");
            listener.Start();
            try
            {
                Constants.Application.Api.Urls[Enumerations.Api.Ping] = "http://127.0.0.1:18085/api/ping";
                string changed = null;
                BaseInfo.ChangeToken += token => changed = token;
                // Setting Token inside this handler is expected to raise ChangeToken with "fresh".
                BaseInfo.ExpiredRefreshToken += expired => BaseInfo.Token = "fresh";
                BaseInfo.Token = "stale";
                new BaseInfo(1, "old", "POS", "mqtt", "0.9");
                // The second construction replaces the first one's values, so the ping must carry
                // vendorId 7 and dev-1.
                new BaseInfo(7, "dev-1", "POS", "mqtt", "1.2");
                BaseInfo.PingStatusInterval = 1000;

                string body;
                // The first ping has to arrive within the 10 seconds allowed by NextPing.
                HttpListenerContext ping = NextPing(listener, out body);
                Assert.Equal("vendorId=7&deviceId=dev-1&deviceType=POS&brokerType=mqtt&appVersion=1.2", body);
                Assert.Equal("Bearer stale", ping.Request.Headers["Authorization"]);
                // A ping that left before the first 401 came back still carries the stale token.
                for (int i = 0; i < 5 && ping.Request.Headers["Authorization"] == "Bearer stale"; i++)
                {
                    // Each ping still carrying the stale token gets a 401, at most five times,
                    // until one carries the fresh token.
                    ping.Response.StatusCode = 401;
                    ping.Response.Close();
                    ping = NextPing(listener, out body);
                }
                // Closing without setting a status sends the default 200.
                ping.Response.Close();
                Assert.Equal("Bearer fresh", ping.Request.Headers["Authorization"]);
                Assert.Equal("fresh", changed);
                // ExpiredToken is expected to stay true even after the token has been refreshed.
                Assert.True(BaseInfo.ExpiredToken);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void AFailedPingIsLoggedAndNeverThrown()
        {
            // Nothing in these tests listens on port 18086, so the ping cannot connect. SendPing
            // must then return without throwing and leave ExpiredToken false.
            Constants.Application.Api.Urls[Enumerations.Api.Ping] = "http://127.0.0.1:18086/api/ping";
            BaseInfo.ExpiredToken = false;
            BaseInfo.SendPing();
            Assert.False(BaseInfo.ExpiredToken);
        }

        [Fact]
        public void TheConstructorNamesTheFrameworkReleaseFromTheRegistry()
        {
            RegistryKey machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            try
            {
                using (RegistryKey key = machine.CreateSubKey(NdpKey))
                {
                    // The test expects Release 394802 to be reported as "4.6.2".
                    key.SetValue("Release", 394802);
                }
                new BaseInfo(7, "dev-1", "POS", "mqtt", "1.2");
                Assert.Equal("4.6.2", BaseInfo.DotNetVersion);
                Assert.Equal(Environment.OSVersion.Version.ToString(), BaseInfo.WindowsVersion);

                using (RegistryKey key = machine.CreateSubKey(NdpKey))
                {
                    // Once the value is removed, the version is expected to read "Not-Detected".
                    key.DeleteValue("Release");
                }
                new BaseInfo(7, "dev-1", "POS", "mqtt", "1.2");
                Assert.Equal("Not-Detected", BaseInfo.DotNetVersion);
            }
            finally
            {
                // The tree is removed even if an assert failed; false keeps a missing key from
                // throwing.
                machine.DeleteSubKeyTree(NdpKey, false);
            }
            // After the key is gone, resetting both versions to null and constructing again is
            // expected to leave them null.
            BaseInfo.DotNetVersion = null;
            BaseInfo.WindowsVersion = null;
            new BaseInfo(7, "dev-1", "POS", "mqtt", "1.2");
            Assert.Null(BaseInfo.DotNetVersion);
            Assert.Null(BaseInfo.WindowsVersion);
        }

        [Fact]
        public void TheCustomerServiceMakesOperatorsAndMapsOrders()
        {
            BaseInfo.SetCustomer("VMS-SDK");
            dynamic info = new ExpandoObject();
            info.id = 4;
            info.name = "Ana";
            // The cast binds this call at compile time, while GetOperator still reads id and name
            // dynamically.
            Operator op = BaseInfo.CustomerService.GetOperator((ExpandoObject)info);
            Assert.Equal(4, op.Id);
            Assert.Equal("Ana", op.Name);

            var orders = new List<Order> { new Order(), new Order() };
            // Assert.Equal compares lists element by element, so the new list holding the same
            // Order instances passes.
            Assert.Equal(orders, BaseInfo.CustomerService.GetOrderList(orders));
            Assert.Equal("Order", BaseInfo.CustomerService.GetKeyOrder());
        }

        private static HttpListenerContext NextPing(HttpListener listener, out string body)
        {
            // GetContextAsync completes on the next request, and a ten-second Wait without one
            // fails the test.
            var next = listener.GetContextAsync();
            Assert.True(next.Wait(10000), "no ping came");
            // The body is read in full so callers can compare the posted form text.
            body = new StreamReader(next.Result.Request.InputStream).ReadToEnd();
            return next.Result;
        }
    }
}
