using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;

namespace Meldalia
{
    /// <summary>
    /// Thin wrappers around the device care REST API. Every call goes through webreqest.webreq with
    /// the caller's token and returns the raw response body as a string, without parsing it.
    /// </summary>
    class api_bridebex
    {
        /// <summary>
        /// The setting is read on every call, and paths are appended directly. It must therefore
        /// end with a slash, or BaseUrl + "status" runs the last segment and "status" together.
        /// </summary>
        private static string BaseUrl
        {
            get { return ConfigurationManager.AppSettings["DeviceCareApi"]; }
        }

        /// <summary>
        /// Makes sure companyId is an int32 before it is placed in the URL path. A leading sign is
        /// allowed, but whitespace and thousands separators are not. For example, "42" and "-7"
        /// pass, while " 42", "4,2", null and "2147483648" throw. The original string is escaped
        /// and returned, not the parsed number, so "+42" becomes "%2B42".
        /// </summary>
        private static string CompanyPath(string companyId)
        {
            int id;
            if (!int.TryParse(companyId, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out id))
                throw new ArgumentException("companyId must be an int32 value.", "companyId");
            return Uri.EscapeDataString(companyId);
        }

        /// <summary>
        ///Device
        ///Method: Get    List of device types
        /// Contract to implement:
        /// URL :http://test.devicecare.example/api/devicetype
        /// Output :
        /// {    
        ///  [
        ///  { 
        ///  Id: string, 
        ///  Type: string 
        /// }
        /// ]
        /// }
        /// </summary>

        public static string devicetype(string data, string token)
        {
            // For GET, webreq writes no body, so data is never sent. It is also serialized as a
            // JSON string, so "x" would become "\"x\"" if it were sent.
            return webreqest.webreq(Newtonsoft.Json.JsonConvert.SerializeObject(data), "GET", BaseUrl + "devicetype", token);
        }


        /// <summary>
        ///Status
        ///Method: Get List of Statuses
        /// Contract to implement:
        /// URL :http://test.devicecare.example/api/status
        /// Output :
        /// {
        /// [
        /// {
        /// Id: number, 
        /// Code: number, 
        /// Title: string, 
        /// Description: string, 
        /// ShowAsError: boolean, 
        /// ServiceMessage: boolean, 
        /// SendSMS: boolean, 
        /// SendEmail: boolean, 
        /// PerformShutdown: boolean, 
        /// Active: boolean, 
        /// EnableForDevice: boolean, 
        /// EnableForMachine: boolean, 
        /// EnableForWash: boolean, 
        /// EnableForCompany: boolean, 
        /// EnableForUser: boolean, 
        /// Created: date, 
        /// Modified: date
        /// }
        /// ]
        /// }
        /// </summary>
        public static string status(string data, string token)
        {
            // As with devicetype, data is not sent on this GET.
            return webreqest.webreq(Newtonsoft.Json.JsonConvert.SerializeObject(data), "GET", BaseUrl + "status", token);
        }


        /// <summary>
        /// User
        /// Method: Get list of users for a given company.
        /// Contract to implement:
        /// URL :http://test.devicecare.example/api/company/{companyId}/user/getListForCompany
        /// - companyId = int32(string) path of the user belongs to (mandatory)
        /// Output :
        /// {
        ///[
        ///    {
        ///      Id: number, 
        ///      CompanyId: number, 
        ///      Email: string, 
        ///      PasswordHash: string,
        ///      Name: string, 
        ///      RoleId: number, 
        ///      StatusId: number,
        ///      Created: date,
        ///      Modified: date
        ///      PasswordModified: date,
        /// }
        ///]
        /// }
        /// </summary>
        public static string UsergetListForCompany(string data, string token, string companyId)
        {
            // CompanyPath runs before the request is built, so a companyId that is not an int32
            // throws without any network call.
            return webreqest.webreq(Newtonsoft.Json.JsonConvert.SerializeObject(data), "GET", BaseUrl + "company/" + CompanyPath(companyId) + "/user/getListForCompany", token);
        }


        /// <summary>
        /// Device
        /// Method: Get list of devices for a given company.
        /// Contract to implement:
        /// URL :http://test.devicecare.example/api/company/{companyId}/device/getlistforcompany
        /// - companyId = int32 , path of the user belongs to (mandatory)
        /// Output :
        /// {
        /// [
        /// {
        /// Status: {
        /// Id: number, 
        /// Code: number, 
        /// Title: string, 
        /// Description: string, 
        /// ShowAsError: boolean, 
        /// ServiceMessage: boolean,
        /// SendSMS: boolean, 
        /// SendEmail: boolean, 
        /// PerformShutdown: boolean,
        /// Active: boolean,
        /// EnableForDevice: boolean,
        /// EnableForMachine: boolean,
        /// EnableForWash: boolean,
        /// EnableForCompany: boolean,
        /// EnableForUser: boolean,
        /// Created: date, 
        /// Modified: date
        /// },
        /// DeviceType: {
        /// Id: number,
        /// Type: string, 
        ///  Created: date, 
        /// Modified: date
        /// },
        /// Manufacture: {
        /// Id: number,
        /// Title: string,
        /// Created: date, 
        /// Modified: date
        /// },
        /// Company: {
        /// Id: number,
        /// Title: string,
        /// Address: string, 
        /// Country: string,
        /// WarrantyHandledByCompany: boolean,
        /// WarrantyDuration: number,
        /// Agreement: string,
        /// AgreementData: any,
        /// ContactPerson: string,
        /// ContactEmail: string,
        /// ContactPhone: string, 
        /// Currency: string, 
        /// LaptopPrice: number, 
        /// Threshold1: number, 
        ///Threshold1LaptopPrice: number, 
        /// Threshold2: number, 
        /// Threshold2LaptopPrice: number, 
        /// Threshold3: number, 
        /// Threshold3LaptopPrice: number, 
        ///  ThresholdPercentage: number, 
        ///  LaptopPercentage: number, 
        ///  StatusId: number, 
        ///  Blocked: any, 
        ///  Created: date, 
        ///  Modified: date, 
        ///  ProgramList: []
        ///  }, 
        ///  CurrentDeviceRecord: {
        ///  Device: {
        ///  Id: number, 
        ///  DeviceTypeId: number, 
        ///  ProgramId: number, 
        ///  ManufactureId: number, 
        ///  CompanyId: number, 
        ///  StatusId: number, 
        ///  Model: string, 
        ///  Imei: string, 
        ///  Serialnumber: string,
        ///  ReferenceNumber: any, 
        ///  InsuranceCompanyId: any, 
        ///  Note: any, 
        ///  CurrentDeviceRecordId: number, 
        ///  DeviceRecordList: [],
        ///  PurchaseDate: any,
        ///  Created: date, 
        ///  Modified: date
        ///  },
        ///InsuranceCompany: any, 
        ///Wash: any, 
        ///Basket: any, 
        ///Program: {
        ///Id: number, 
        ///Name: string, 
        ///Description: string, 
        ///DeviceTypeId: number,
        /// StepOneUltrasonicValue: number,
        /// StepOneShowerValue: number,
        /// StepTwoUltrasonicValue: number,
        /// StepTwoShowerValue: number,
        /// StepThreeTempValue: number,
        /// StepThreeTimeValue: number,
        /// StepFourTempValue: number,
        /// StepFourTimeFortyPercentValue: number, 
        /// StepFourTimeHundredPercentValue: number,
        /// StepFourRepQuantityValue: number,
        /// StepFiveTimeValue: number,
        /// IsActive: boolean,
        /// CreatedByUserId: number, 
        /// UpdatedByUserId: number,
        /// Created: date,
        /// ModifiedDate: date,
        /// DeletedDate: any, 
        /// CompanyList: []
        /// },
        /// Id: number,
        /// CompanyId: number,
        /// DeviceId: number,
        /// InsuranceCompanyId: null,
        /// WashId: null, 
        /// BasketId: null, 
        /// ProgramId: number, 
        /// ReferenceNumber:string,
        /// Warranty: string,
        /// WarrantyExpiration: any,
        /// StatusChangeList: [],
        /// Created: date,
        /// UserId: number
        /// },
        /// Id: number,
        /// CompanyId: number,
        /// DeviceId: number,
        /// InsuranceCompanyId: null,
        /// WashId: null,
        /// BasketId: null,
        /// ProgramId: number,
        /// ReferenceNumber: string,
        /// Warranty: string,
        /// WarrantyExpiration: any,
        /// StatusChangeList: [],
        /// Created: date, 
        /// UserId: number
        /// },
        ///  DeviceRecordList: [
        ///   {
        /// Id: number,
        /// CompanyId: number,
        /// DeviceId: number,
        ///InsuranceCompanyId: null,
        /// WashId: null,
        /// BasketId: null,
        /// ProgramId: number,
        /// ReferenceNumber: string,
        /// Warranty: string,
        /// WarrantyExpiration: any,
        /// StatusChangeList: [],
        /// Created: date,
        /// UserId: number
        /// }
        /// ],
        /// PurchaseDate: any,
        /// Created: date, 
        /// Modified: date 
        /// }
        /// ]
        /// }
        /// </summary>
        public static string Devicegetlistforcompany(string data, string token, string companyId)
        {
            // Same path rule as UsergetListForCompany. The response can be parsed with
            // Devicestatus.Class1[].
            return webreqest.webreq(Newtonsoft.Json.JsonConvert.SerializeObject(data), "GET", BaseUrl + "company/" + CompanyPath(companyId) + "/device/getlistforcompany", token);
        }

        /// <summary>
        /// Device
        /// Method: Register a new device
        /// Contract to implement:
        /// URL :http://test.devicecare.example/api/company/{companyId}/device
        /// - companyId = int32(string), path of the user belongs to (mandatory);
        /// Input :
        /// {
        ///      "Id": 0, // NOTE: OPTIONAL
        ///  "DeviceTypeId": number,
        /// "ProgramId": number,
        /// "ManufactureId": number,
        /// "CompanyId": number,
        /// "StatusId": number,
        /// "Model": string,
        /// "Imei": string, 
        /// "Serialnumber": string,
        /// "ReferenceNumber": null, // NOTE: OPTIONAL
        /// "InsuranceCompanyId": null, // NOTE: OPTIONAL
        /// "Note": null, // NOTE: OPTIONAL
        /// "CurrentDeviceRecordId": number,
        /// "DeviceRecordList": [], // NOTE: NOT USED
        /// "PurchaseDate": null, // NOTE: OPTIONAL
        /// "Created": date, 
        /// "Modified": date, 
        /// "StatusChangeList": [
        /// {
        /// "Id": number,
        /// "StatusId": number, 
        /// "UserId": number,
        /// "Created": date,
        /// "ModifiedUserId": number
        /// }
        /// ]
        /// }
        /// Output :
        /// {
        /// "Id": number,
        /// "DeviceTypeId": number, 
        /// "ProgramId": number,
        /// "ManufactureId": number,
        /// "CompanyId": number,
        /// "StatusId": number,
        /// "Model": string,
        /// "Imei": string,
        /// "Serialnumber": string,
        /// "ReferenceNumber": null,
        /// "InsuranceCompanyId": null,
        /// "Note": null,
        /// "CurrentDeviceRecordId": number,
        /// "DeviceRecordList": [
        /// {
        /// "Id": number,
        /// "CompanyId": number,
        /// "DeviceId": number,
        /// "InsuranceCompanyId": null,
        /// "WashId": null,
        /// "BasketId": null,
        /// "ProgramId": number,
        /// "ReferenceNumber": null,
        /// "Warranty": string,
        /// "WarrantyExpiration": null,
        /// "StatusChangeList": [
        /// {
        /// "Id": number,
        /// "StatusId": number,
        /// "UserId": number,
        /// "Created": date,
        /// "ModifiedUserId": number
        /// }
        /// ],
        /// "Created": date,
        /// "UserId": number
        /// }
        /// ],
        /// "PurchaseDate": null,
        /// "Created": date, 
        /// "Modified": date
        /// }
        /// </summary>
        public static string RegisterNew(RegnewJson.Rootobject data, string token, string companyId)
        {
           // Ignoring nulls drops every unset nullable member from the body. Optional fields such
           // as ReferenceNumber, Note or PurchaseDate are therefore left out rather than sent as
           // null.
           Newtonsoft.Json.JsonSerializerSettings st = new JsonSerializerSettings();
            st.NullValueHandling = NullValueHandling.Ignore;
            // StatusChangeList is a public field initialized to an empty list, so it is sent as []
            // unless the caller's JSON set it to null. The request is a POST to
            // company/{companyId}/device.
            return webreqest.webreq(Newtonsoft.Json.JsonConvert.SerializeObject(data, st), "POST", BaseUrl + "company/" + CompanyPath(companyId) + "/device", token);
        }


    }
}
