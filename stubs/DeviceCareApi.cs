// Replacement of the outside device-care REST API that Meldalia.api_bridebex calls, with only those calls:
// GET api/devicetype, GET api/status, GET api/company/{companyId}/user/getListForCompany,
// POST api/company/{companyId}/device and GET api/company/{companyId}/device/getlistforcompany.
// Device types, statuses, companies and users come from DeviceCare.json; registered devices are kept in memory.
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

static class DeviceCareApi
{
    public static void Run(string dataFile, string prefix)
    {
        var data = JsonNode.Parse(File.ReadAllText(dataFile))!;
        var devices = new List<JsonObject>();
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        while (true)
        {
            var context = listener.GetContext();
            string method = context.Request.HttpMethod;
            string path = context.Request.Url!.AbsolutePath.ToLowerInvariant();
            var company = Regex.Match(path, "^/api/company/(-?[0-9]+)/(.+)$");
            JsonNode? answer = null;
            try
            {
                int companyId = company.Success ? int.Parse(company.Groups[1].Value) : 0;
                answer = (method, company.Success ? company.Groups[2].Value : path) switch
                {
                    ("GET", "/api/devicetype") => data["DeviceTypes"]!.DeepClone(),
                    ("GET", "/api/status") => data["Statuses"]!.DeepClone(),
                    ("GET", "user/getlistforcompany") => new JsonArray(ForCompany(data["Users"]!.AsArray(), companyId).ToArray()),
                    ("POST", "device") => Register(devices, companyId, new StreamReader(context.Request.InputStream).ReadToEnd()),
                    ("GET", "device/getlistforcompany") => new JsonArray(ForCompany(devices, companyId).Select(d => WithDetails(data, d)).ToArray()),
                    _ => null
                };
                context.Response.StatusCode = answer == null ? 404 : 200;
            }
            catch (Exception)
            {
                context.Response.StatusCode = 400; // a body that is no JSON device, or a company id that is no int32
            }
            context.Response.ContentType = "application/json";
            var bytes = Encoding.UTF8.GetBytes(answer?.ToJsonString() ?? "");
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }

    static IEnumerable<JsonNode> ForCompany(IEnumerable<JsonNode?> items, int companyId)
    {
        return items.Where(i => (int?)i!["CompanyId"] == companyId).Select(i => i!.DeepClone());
    }

    static JsonNode Register(List<JsonObject> devices, int companyId, string body)
    {
        var device = JsonNode.Parse(body)!.AsObject();
        var statusChanges = device["StatusChangeList"]?.DeepClone() ?? new JsonArray();
        device.Remove("StatusChangeList");
        int id = devices.Count + 1;
        var now = DateTime.Now;
        var record = new JsonObject
        {
            ["Id"] = id,
            ["CompanyId"] = companyId,
            ["DeviceId"] = id,
            ["InsuranceCompanyId"] = device["InsuranceCompanyId"]?.DeepClone(),
            ["WashId"] = null,
            ["BasketId"] = null,
            ["ProgramId"] = (int?)device["ProgramId"] ?? 0,
            ["ReferenceNumber"] = device["ReferenceNumber"]?.DeepClone(),
            ["Warranty"] = null,
            ["WarrantyExpiration"] = null,
            ["StatusChangeList"] = statusChanges,
            ["Created"] = now,
            ["UserId"] = (int?)statusChanges.AsArray().FirstOrDefault()?["UserId"] ?? 0
        };
        device["Id"] = id;
        device["CompanyId"] = companyId;
        device["CurrentDeviceRecordId"] = id;
        device["DeviceRecordList"] = new JsonArray(record);
        device["Created"] = now;
        device["Modified"] = now;
        devices.Add(device);
        return device.DeepClone();
    }

    // Fills in a copy of a registered device as getlistforcompany lists it.
    static JsonNode WithDetails(JsonNode data, JsonNode device)
    {
        var record = device["DeviceRecordList"]![0]!.DeepClone();
        record["Device"] = device.DeepClone();
        device["Status"] = Find(data["Statuses"]!, device["StatusId"]);
        device["DeviceType"] = Find(data["DeviceTypes"]!, device["DeviceTypeId"]);
        device["Company"] = Find(data["Companies"]!, device["CompanyId"]);
        device["CurrentDeviceRecord"] = record;
        return device;
    }

    static JsonNode? Find(JsonNode list, JsonNode? id)
    {
        return list.AsArray().FirstOrDefault(x => (int?)x!["Id"] == (int?)id)?.DeepClone();
    }
}
