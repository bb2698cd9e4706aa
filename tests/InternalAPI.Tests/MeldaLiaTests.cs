using System.Linq;
using System.Net;
using Meldalia;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace InternalAPI.Tests
{
    // MeldaLia.asmx over HTTP, and the device-care calls, against the service and stand-ins that start.sh starts.
    public class MeldaLiaTests
    {
        const string Url = "http://127.0.0.1:8080/MeldaLia.asmx/";
        const string ValidToken = "6f1c2e3a-5b7d-4c8e-9f01-23456789abcd";
        const string ExpiredToken = "0d9e8f7a-1b2c-4d3e-8f4a-5b6c7d8e9f00";
        const string Device = "{\"DeviceTypeId\":2,\"ProgramId\":3,\"StatusId\":1,\"Model\":\"T-100\",\"Imei\":\"356938035643809\","
            + "\"StatusChangeList\":[{\"StatusId\":1,\"UserId\":2,\"ModifiedUserId\":2}]}";

        static DeviceRegReply.Rootobject Register(string usertoken, string username, string firma)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Headers["Usertoken"] = usertoken;
                client.Headers["username"] = username;
                client.Headers["firma"] = firma;
                // The JSON answer wraps the result in "d" as a string of JSON, so it is parsed
                // twice.
                var reply = JObject.Parse(client.UploadString(Url + "BridebexRegisterNew", Device));
                return JsonConvert.DeserializeObject<DeviceRegReply.Rootobject>((string)reply["d"]);
            }
        }

        static Devicestatus.Class1[] Devices(string firma)
        {
            // The asserts below expect the Status, DeviceType and Company that
            // DeviceCareApi.WithDetails looks up by id for each device.
            return JsonConvert.DeserializeObject<Devicestatus.Class1[]>(api_bridebex.Devicegetlistforcompany("", "token", firma));
        }

        [Fact]
        public void HelloWorld_answers()
        {
            using (var client = new WebClient())
                Assert.Contains(">Hello World<", client.UploadString(Url + "HelloWorld", ""));
        }

        [Fact]
        public void BridebexRegisterNew_registers_the_device_for_a_valid_user()
        {
            var reply = Register(ValidToken, "ABC", "10");

            Assert.NotNull(reply.Id);
            Assert.Equal(10, reply.CompanyId);
            // UserId 2 is the one in the first entry of the posted StatusChangeList.
            Assert.Equal(2, reply.DeviceRecordList.Single().StatusChangeList.Single().UserId);
            var device = Devices("10").Single(d => d.Id == reply.Id);
            Assert.Equal("T-100", device.Model);
            // These values are looked up by DeviceTypeId 2, StatusId 1 and company 10 in
            // DeviceCare.json.
            Assert.Equal("Tablet", device.DeviceType.Type);
            Assert.Equal("Registered", device.Status.Title);
            Assert.Equal("Company Ten", device.Company.Title);
            Assert.Equal(3, device.CurrentDeviceRecord.ProgramId);
        }

        [Fact]
        public void BridebexRegisterNew_gives_the_empty_reply_to_a_failed_token_check()
        {
            // An expired token, and a valid token with initials it doesn't belong to, both get a
            // reply with no Id rather than an error.
            Assert.Null(Register(ExpiredToken, "XYZ", "30").Id);
            Assert.Null(Register(ValidToken, "XYZ", "30").Id);
            Assert.Empty(Devices("30"));
        }

        [Fact]
        public void A_failed_registration_is_an_error_and_not_a_reply()
        {
            // A company number that is not an integer must come back as HTTP 500, not as the empty
            // reply.
            var error = Assert.Throws<WebException>(() => Register(ValidToken, "ABC", "thirty"));
            Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);
            Assert.Throws<WebException>(() => api_bridebex.RegisterNew(null, "token", "10"));
        }

        [Fact]
        public void The_device_care_lists_come_from_the_replacement()
        {
            var types = JsonConvert.DeserializeObject<Devicestatus.Devicetype[]>(api_bridebex.devicetype("", "token"));
            var statuses = JsonConvert.DeserializeObject<Devicestatus.Status[]>(api_bridebex.status("", "token"));
            var users = JsonConvert.DeserializeObject<userlist.Class1[]>(api_bridebex.UsergetListForCompany("", "token", "10"));

            // The values come in the order of DeviceCare.json.
            Assert.Equal(new[] { "Laptop", "Tablet" }, types.Select(t => t.Type));
            Assert.Equal(new[] { "Registered", "In service" }, statuses.Select(s => s.Title));
            Assert.Equal(new[] { "Anna", "Bo" }, users.Select(u => u.Name));
        }
    }
}
