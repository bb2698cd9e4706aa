/*
 * Sends one HTTP request to the device API and returns the response body as a string. Each request
 * carries the configured API key and the given Authorization value, and only non-GET requests send
 * the data as a JSON body.
 */
using System;
using System.Configuration;
using System.Text;
using System.Net;
using System.IO;

using Newtonsoft.Json;

namespace Meldalia
{
    class webreqest
    {

        public static string webreq(string data, string method, string url, string Autho)
        {

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Headers.Add("X-ApiKey", ConfigurationManager.AppSettings["DeviceCareApiKey"]);
            request.Headers.Add("Authorization", Autho);
            if (request.Method != "GET")
            {

                byte[] send = Encoding.UTF8.GetBytes(data);
                request.ContentType = "application/json";
                // The length is counted in bytes, not characters: "æ" is one character but two
                // UTF-8 bytes.
                request.ContentLength = send.Length;
                using (var outputstream = request.GetRequestStream())
                {
                    outputstream.Write(send, 0, send.Length);
                }


            }
            // A non-success status makes GetResponse throw WebException, which reaches the caller
            // unhandled.
            using (var response = request.GetResponse())
            {
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                {
                    return sr.ReadToEnd();
                }
            }


        }
    }
}
