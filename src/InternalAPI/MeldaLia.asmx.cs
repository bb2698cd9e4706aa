/*
 * Relays a device registration from a script client to the external device API. The JSON body is
 * read and parsed, and the caller's token and initials from the request headers are checked
 * against the Bruger table. Only when that check passes is a signed token built and the device
 * posted for the company named in the firma header. The API's JSON reply is parsed and serialized
 * again as the method's result; when the check fails, the result is an empty reply object.
 */
using nordebex.Common.Business.Enum;
using nordebex.OSS.Business.DTO;
using nordebex.OSS.Business.DTO.Booking;
using nordebex.OSS.Business.Mapper;
using nordebex.OSS.Business.Service.Booking;
using System;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Data.SqlClient;
using System.Data;

namespace InternalAPI
{
    /// <summary>
    /// Summary description for MeldaLia
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    public class MeldaLia : System.Web.Services.WebService
    {
        [WebMethod]
        public string HelloWorld()
        {
            return "Hello World";
        }

        [WebMethod]
        [System.Web.Script.Services.ScriptMethod(ResponseFormat = System.Web.Script.Services.ResponseFormat.Json)]
        public string BridebexRegisterNew()
        {
            string postData = string.Empty;
            // Rewinds the body stream so ReadToEnd returns the whole body even if it was read
            // earlier in the request.
            HttpContext.Current.Request.InputStream.Position = 0;
            using (var inputStream = new StreamReader(HttpContext.Current.Request.InputStream))
            {
                postData = inputStream.ReadToEnd();
            }
            // An empty body or a literal JSON null deserializes to null and becomes an
            // ArgumentException; malformed JSON throws from the parser.
            Meldalia.RegnewJson.Rootobject data = Newtonsoft.Json.JsonConvert.DeserializeObject<Meldalia.RegnewJson.Rootobject>(postData) ?? throw new ArgumentException("The body holds no device.");
            Meldalia.DeviceRegReply.Rootobject reply = new Meldalia.DeviceRegReply.Rootobject();
            Guid Usertoken;
            // A missing or malformed Usertoken header leaves Guid.Empty, which then goes into the
            // database check unchanged.
            Guid.TryParse(HttpContext.Current.Request.Headers["Usertoken"], out Usertoken);
            string username = HttpContext.Current.Request.Headers["username"];
            string firma = HttpContext.Current.Request.Headers["firma"];
            if (Tokentjek(Usertoken, username))
            {
                string token = Meldalia.Token.GenerateToken(username + "@service.example", "203.0.113.20", username, Meldalia.Token.GenerateKey(System.Configuration.ConfigurationManager.AppSettings["KeyPassword"]));
                // firma is used as the company id; RegisterNew throws ArgumentException unless it
                // parses as an int32, so "42" passes but "abc" does not.
                string replyJson = Meldalia.api_bridebex.RegisterNew(data, token, firma);

                reply = Newtonsoft.Json.JsonConvert.DeserializeObject<Meldalia.DeviceRegReply.Rootobject>(replyJson);
            }
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            Context.Response.Clear();
            Context.Response.ContentType = "application/json";
            return serializer.Serialize(reply);
        }

        /// <summary>
        /// Returns true when at least one Bruger row matches the token text and the initials and
        /// its end date is still inside the window; the using block disposes the connection on both
        /// return paths.
        /// </summary>
        bool Tokentjek(Guid token, string username)
        {
            if (token.ToString() != "")
            {
                using (SqlConnection remoteConn = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["RS"].ConnectionString))
                {
                    SqlCommand command;
                    DataSet DSET = new DataSet();
                    remoteConn.Open();
                    // A token still passes for a day after TokenEndDate: an end date 23 hours ago
                    // is later than now minus one day.
                    command = new SqlCommand("Select * FROM Bruger WHERE (TokenEndDate > DATEADD(dd, - 1, GETDATE())) AND (Token = @token) AND (Initialer = @initialer)", remoteConn);
                    command.Parameters.AddWithValue("@token", token.ToString());
                    command.Parameters.AddWithValue("@initialer", username ?? "");
                    SqlDataAdapter adapter = new SqlDataAdapter(command);
                    adapter.Fill(DSET, "Bruger");

                    if (DSET.Tables[0].Rows.Count > 0)
                    {
                        return true;
                    }
                    remoteConn.Close();
                }
                return false;
            }
            else
            {
                return false;
            }

        } 

        }
    }
