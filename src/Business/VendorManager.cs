/*
 * Sends one device ping as a form-encoded POST to the address stored under Api.Ping. It adds a
 * bearer token when BaseInfo.TokenBased is set. The outcome is reported only through
 * BaseInfo.ExpiredToken and the log.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using NLog;
using VMSCore.Helper;

namespace VMSCore.Business
{
    internal static class VendorManager
    {
        /// <summary>
        /// Runs on a BackgroundWorker, so nothing is thrown: a 401 marks the token expired and any
        /// other failure is logged.
        /// </summary>
        internal static void SendPing(int vendorId, string deviceId, string deviceType, string brokerType, string appVersion)
        {
            Logger _logger = LogManager.GetCurrentClassLogger();
            try
            {
                // A new client is created for each ping, with its timeout taken from
                // BaseInfo.PingTimeout in milliseconds.
                using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(BaseInfo.PingTimeout) })
                {
                    if (BaseInfo.TokenBased)
                    {
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", BaseInfo.Token);
                    }
                    // The fields are posted in this order, for example
                    // "vendorId=7&deviceId=dev-1&deviceType=POS&brokerType=mqtt&appVersion=1.2".
                    var form = new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        { "vendorId", vendorId.ToString() },
                        { "deviceId", deviceId },
                        { "deviceType", deviceType },
                        { "brokerType", brokerType },
                        { "appVersion", appVersion }
                    });
                    // Result blocks this worker until the reply arrives, and a connection failure
                    // surfaces as an exception that is caught below.
                    using (HttpResponseMessage response = client.PostAsync(Constants.Application.Api.Urls[Enumerations.Api.Ping], form).Result)
                    {
                        // Returning before EnsureSuccessStatusCode means a 401 only flags the
                        // token and writes no error.
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            BaseInfo.ExpiredToken = true;
                            return;
                        }
                        // Any other non-success status throws here and is logged below.
                        response.EnsureSuccessStatusCode();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, " CatchSendPing");
            }
        }
    }
}
