/*
 * Holds the JSON shapes exchanged with the device API, read and written by Newtonsoft.Json and,
 * for the reply, by JavaScriptSerializer. RegnewJson describes the device registration body that
 * the MeldaLia service reads from its caller and forwards on. DeviceRegReply describes the API's
 * answer, which is parsed and returned to that caller. userlist and Devicestatus mirror the user
 * list and company device list responses described in api_bridebex. Nested classes group each
 * shape, and members keep the JSON names, which the default Newtonsoft contract matches by name,
 * falling back to a case-insensitive match.
 */
using System;
using System.Collections.Generic;

namespace Meldalia
{
    /// <summary>
    /// Container for the registration request body and its status entries.
    /// </summary>
    public class RegnewJson

    {
        /// <summary>
        /// Request body as read from the caller and posted on by RegisterNew, which ignores nulls
        /// when serializing, so every member left null is omitted from the outgoing JSON rather
        /// than sent as null.
        /// </summary>
        public class Rootobject
        {
            /// <summary>
            /// Nullable so an absent Id is left out of the posted body; a caller that sends 0 gets
            /// 0 sent on.
            /// </summary>
            public int? Id { get; set; }
            public int? DeviceTypeId { get; set; }
            public int? ProgramId { get; set; }
            public int? ManufactureId { get; set; }
            public int? CompanyId { get; set; }
            public int? StatusId { get; set; }
            public string Model { get; set; }
            public string Imei { get; set; }
            public string Serialnumber { get; set; }
            public string ReferenceNumber { get; set; }
            public int? InsuranceCompanyId { get; set; }
            public string Note { get; set; }
            public int? CurrentDeviceRecordId { get; set; }
            /// <summary>
            /// Parsed from the caller's JSON by Newtonsoft's default date handling and written back
            /// in ISO 8601 form when posted.
            /// </summary>
            public DateTime? PurchaseDate { get; set; }
            public DateTime? Created { get; set; }
            public DateTime? Modified { get; set; }
            /// <summary>
            /// This is a public field rather than a property, but Newtonsoft handles public fields
            /// the same way. It starts as an empty list, so with no StatusChangeList in the input
            /// it is posted as []. An explicit null in the input replaces the list, and the member
            /// is then omitted from the posted body.
            /// </summary>
            public List<Statuschangelist> StatusChangeList = new List<Statuschangelist>();
        }

        /// <summary>
        /// One status change entry inside the registration body; all members are nullable, so
        /// missing values are skipped when posted.
        /// </summary>
        public class Statuschangelist
        {
            public int? Id { get; set; }
            public int? StatusId { get; set; }
            public int? UserId { get; set; }
            public DateTime? Created { get; set; }
            public int? ModifiedUserId { get; set; }
        }

    }

    /// <summary>
    /// Container for the user records of the company user list response.
    /// </summary>
    public class userlist
    {

        /// <summary>
        /// One user record; every value member is nullable, so a field that is missing or null in
        /// the response stays null instead of failing deserialization.
        /// </summary>
        public class Class1
        {
            public int? Id { get; set; }
            public int? CompanyId { get; set; }
            public string Email { get; set; }
            public string PasswordHash { get; set; }
            public string Name { get; set; }
            public int? RoleId { get; set; }
            public int? StatusId { get; set; }
            public DateTime? Created { get; set; }
            public DateTime? Modified { get; set; }
            public DateTime? PasswordModified { get; set; }
        }
    }


    /// <summary>
    /// Container for the device records of the company device list response, including the nested
    /// status, type, manufacturer, company, record and program objects.
    /// </summary>
    public class Devicestatus
    {

        /// <summary>
        /// Top-level device record. Unlike the registration types, its numbers and dates are
        /// non-nullable: a JSON null for Id makes Newtonsoft throw a JsonSerializationException,
        /// while a missing Id just leaves 0.
        /// </summary>
        public class Class1
        {
            public Status Status { get; set; }
            public Devicetype DeviceType { get; set; }
            public Manufacture Manufacture { get; set; }
            public Company Company { get; set; }
            public Currentdevicerecord CurrentDeviceRecord { get; set; }
            public int Id { get; set; }
            public int DeviceTypeId { get; set; }
            public int ProgramId { get; set; }
            public int ManufactureId { get; set; }
            public int CompanyId { get; set; }
            public int StatusId { get; set; }
            public string Model { get; set; }
            public string Imei { get; set; }
            public string Serialnumber { get; set; }
            /// <summary>
            /// Typed object so it accepts any JSON value; Newtonsoft stores null, a primitive such
            /// as a string or long, or a JToken for nested JSON.
            /// </summary>
            public object ReferenceNumber { get; set; }
            public object InsuranceCompanyId { get; set; }
            public object Note { get; set; }
            public int CurrentDeviceRecordId { get; set; }
            /// <summary>
            /// Uses Devicerecordlist1, whose entries carry full Device1 and Program1 objects,
            /// unlike the flat Devicerecordlist used under Device.
            /// </summary>
            public Devicerecordlist1[] DeviceRecordList { get; set; }
            public object PurchaseDate { get; set; }
            public DateTime Created { get; set; }
            public DateTime Modified { get; set; }
        }
        /// <summary>
        /// Status object nested in each device record; its flags are plain bools, so a missing flag
        /// reads as false.
        /// </summary>
        public class Status
        {
            public int Id { get; set; }
            public int Code { get; set; }
            public string Title { get; set; }
            public string Description { get; set; }
            public bool ShowAsError { get; set; }
            public bool ServiceMessage { get; set; }
            public bool SendSMS { get; set; }
            public bool SendEmail { get; set; }
            public bool PerformShutdown { get; set; }
            public bool Active { get; set; }
            public bool EnableForDevice { get; set; }
            public bool EnableForMachine { get; set; }
            public bool EnableForWash { get; set; }
            public bool EnableForCompany { get; set; }
            public bool EnableForUser { get; set; }
            public DateTime Created { get; set; }
            public DateTime Modified { get; set; }
        }

        public class Devicetype
        {
            public int Id { get; set; }
            public string Type { get; set; }
            public DateTime Created { get; set; }
            public DateTime Modified { get; set; }
        }

        public class Manufacture
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public DateTime Created { get; set; }
            public DateTime Modified { get; set; }
        }

        /// <summary>
        /// Company attached to a device record; its prices and percentages use float.
        /// </summary>
        public class Company
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public string Address { get; set; }
            public string Country { get; set; }
            public bool WarrantyHandledByCompany { get; set; }
            public int WarrantyDuration { get; set; }
            public string Agreement { get; set; }
            public object AgreementData { get; set; }
            public string ContactPerson { get; set; }
            public string ContactEmail { get; set; }
            public string ContactPhone { get; set; }
            public string Currency { get; set; }
            /// <summary>
            /// A float holds about seven significant digits, so a price of 1234567.89 is stored as
            /// 1234567.875.
            /// </summary>
            public float LaptopPrice { get; set; }
            public int Threshold1 { get; set; }
            public float Threshold1LaptopPrice { get; set; }
            public int Threshold2 { get; set; }
            public float Threshold2LaptopPrice { get; set; }
            public int Threshold3 { get; set; }
            public float Threshold3LaptopPrice { get; set; }
            public int ThresholdPercentage { get; set; }
            public float LaptopPercentage { get; set; }
            public int StatusId { get; set; }
            public object Blocked { get; set; }
            public DateTime Created { get; set; }
            public DateTime Modified { get; set; }
            /// <summary>
            /// Programs are kept untyped; each element is whatever Newtonsoft builds for it, such
            /// as a JObject for a JSON object.
            /// </summary>
            public object[] ProgramList { get; set; }
        }


        /// <summary>
        /// The device's current record, with its Device and Program objects embedded; the nested
        /// Device lists its records only in the flat Devicerecordlist form, which stops the nesting
        /// there.
        /// </summary>
        public class Currentdevicerecord
        {
            public Device Device { get; set; }
            public object InsuranceCompany { get; set; }
            public object Wash { get; set; }
            public object Basket { get; set; }
            public Program Program { get; set; }
            public int Id { get; set; }
            public int CompanyId { get; set; }
            public int DeviceId { get; set; }
            public object InsuranceCompanyId { get; set; }
            public object WashId { get; set; }
            public object BasketId { get; set; }
            public int ProgramId { get; set; }
            public string ReferenceNumber { get; set; }
            public string Warranty { get; set; }
            public object WarrantyExpiration { get; set; }
            public object[] StatusChangeList { get; set; }
            public DateTime Created { get; set; }
            public int UserId { get; set; }
        }

        /// <summary>
        /// Device as embedded in a current record; it has the same members as the top-level record
        /// minus the Status, DeviceType, Manufacture, Company and CurrentDeviceRecord objects.
        /// </summary>
        public class Device
        {
            public int Id { get; set; }
            public int DeviceTypeId { get; set; }
            public int ProgramId { get; set; }
            public int ManufactureId { get; set; }
            public int CompanyId { get; set; }
            public int StatusId { get; set; }
            public string Model { get; set; }
            public string Imei { get; set; }
            public string Serialnumber { get; set; }
            public object ReferenceNumber { get; set; }
            public object InsuranceCompanyId { get; set; }
            public object Note { get; set; }
            public int CurrentDeviceRecordId { get; set; }
            /// <summary>
            /// Records here are flat; any nested objects they carry in the JSON have no matching
            /// member and are skipped, because Newtonsoft ignores unknown members by default.
            /// </summary>
            public Devicerecordlist[] DeviceRecordList { get; set; }
            public object PurchaseDate { get; set; }
            public DateTime Created { get; set; }
            public DateTime Modified { get; set; }
        }


        /// <summary>
        /// Flat device record holding only ids and values, with no embedded device or program.
        /// </summary>
        public class Devicerecordlist
        {
            public int Id { get; set; }
            public int CompanyId { get; set; }
            public int DeviceId { get; set; }
            public object InsuranceCompanyId { get; set; }
            public object WashId { get; set; }
            public object BasketId { get; set; }
            public int ProgramId { get; set; }
            public string ReferenceNumber { get; set; }
            public string Warranty { get; set; }
            public object WarrantyExpiration { get; set; }
            public object[] StatusChangeList { get; set; }
            public DateTime Created { get; set; }
            public int UserId { get; set; }
        }

        /// <summary>
        /// Program attached to a current record; its step values are ints, so a null for any of
        /// them fails deserialization, while a missing one reads as 0.
        /// </summary>
        public class Program
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public int DeviceTypeId { get; set; }
            public int StepOneUltrasonicValue { get; set; }
            public int StepOneShowerValue { get; set; }
            public int StepTwoUltrasonicValue { get; set; }
            public int StepTwoShowerValue { get; set; }
            public int StepThreeTempValue { get; set; }
            public int StepThreeTimeValue { get; set; }
            public int StepFourTempValue { get; set; }
            public int StepFourTimeFortyPercentValue { get; set; }
            public int StepFourTimeHundredPercentValue { get; set; }
            public int StepFourRepQuantityValue { get; set; }
            public int StepFiveTimeValue { get; set; }
            public bool IsActive { get; set; }
            public int CreatedByUserId { get; set; }
            public int UpdatedByUserId { get; set; }
            public DateTime Created { get; set; }
            /// <summary>
            /// Named ModifiedDate rather than Modified, to match this object's JSON field.
            /// </summary>
            public DateTime ModifiedDate { get; set; }
            public object DeletedDate { get; set; }
            public object[] CompanyList { get; set; }
        }



        /// <summary>
        /// Record entry of the top-level DeviceRecordList; it has the same members as
        /// Currentdevicerecord, with Device1 and Program1 as its embedded types.
        /// </summary>
        public class Devicerecordlist1
        {
            public Device1 Device { get; set; }
            public object InsuranceCompany { get; set; }
            public object Wash { get; set; }
            public object Basket { get; set; }
            public Program1 Program { get; set; }
            public int Id { get; set; }
            public int CompanyId { get; set; }
            public int DeviceId { get; set; }
            public object InsuranceCompanyId { get; set; }
            public object WashId { get; set; }
            public object BasketId { get; set; }
            public int ProgramId { get; set; }
            public string ReferenceNumber { get; set; }
            public string Warranty { get; set; }
            public object WarrantyExpiration { get; set; }
            public object[] StatusChangeList { get; set; }
            public DateTime Created { get; set; }
            public int UserId { get; set; }
        }

        /// <summary>
        /// Same members as Device; its DeviceRecordList uses the flat Devicerecordlist2, which ends
        /// the nesting at this depth.
        /// </summary>
        public class Device1
        {
            public int Id { get; set; }
            public int DeviceTypeId { get; set; }
            public int ProgramId { get; set; }
            public int ManufactureId { get; set; }
            public int CompanyId { get; set; }
            public int StatusId { get; set; }
            public string Model { get; set; }
            public string Imei { get; set; }
            public string Serialnumber { get; set; }
            public object ReferenceNumber { get; set; }
            public object InsuranceCompanyId { get; set; }
            public object Note { get; set; }
            public int CurrentDeviceRecordId { get; set; }
            public Devicerecordlist2[] DeviceRecordList { get; set; }
            public object PurchaseDate { get; set; }
            public DateTime Created { get; set; }
            public DateTime Modified { get; set; }
        }

        /// <summary>
        /// Same members as Devicerecordlist.
        /// </summary>
        public class Devicerecordlist2
        {
            public int Id { get; set; }
            public int CompanyId { get; set; }
            public int DeviceId { get; set; }
            public object InsuranceCompanyId { get; set; }
            public object WashId { get; set; }
            public object BasketId { get; set; }
            public int ProgramId { get; set; }
            public string ReferenceNumber { get; set; }
            public string Warranty { get; set; }
            public object WarrantyExpiration { get; set; }
            public object[] StatusChangeList { get; set; }
            public DateTime Created { get; set; }
            public int UserId { get; set; }
        }

        /// <summary>
        /// Same members as Program, used under Devicerecordlist1.
        /// </summary>
        public class Program1
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public int DeviceTypeId { get; set; }
            public int StepOneUltrasonicValue { get; set; }
            public int StepOneShowerValue { get; set; }
            public int StepTwoUltrasonicValue { get; set; }
            public int StepTwoShowerValue { get; set; }
            public int StepThreeTempValue { get; set; }
            public int StepThreeTimeValue { get; set; }
            public int StepFourTempValue { get; set; }
            public int StepFourTimeFortyPercentValue { get; set; }
            public int StepFourTimeHundredPercentValue { get; set; }
            public int StepFourRepQuantityValue { get; set; }
            public int StepFiveTimeValue { get; set; }
            public bool IsActive { get; set; }
            public int CreatedByUserId { get; set; }
            public int UpdatedByUserId { get; set; }
            public DateTime Created { get; set; }
            public DateTime ModifiedDate { get; set; }
            public object DeletedDate { get; set; }
            public object[] CompanyList { get; set; }
        }



    }

    /// <summary>
    /// Container for the reply to a device registration, which MeldaLia parses from the API
    /// response and serializes again with JavaScriptSerializer.
    /// </summary>
    public class DeviceRegReply
    {

        /// <summary>
        /// Registered device as returned by the API. Value members are nullable, so the empty
        /// default instance, which the service returns when the user check fails, serializes with
        /// every member as null.
        /// </summary>
        public class Rootobject
        {
            public int? Id { get; set; }
            public int? DeviceTypeId { get; set; }
            public int? ProgramId { get; set; }
            public int? ManufactureId { get; set; }
            public int? CompanyId { get; set; }
            public int? StatusId { get; set; }
            public string Model { get; set; }
            public string Imei { get; set; }
            public string Serialnumber { get; set; }
            public object ReferenceNumber { get; set; }
            public object InsuranceCompanyId { get; set; }
            public object Note { get; set; }
            public int? CurrentDeviceRecordId { get; set; }
            public Devicerecordlist[] DeviceRecordList { get; set; }
            public object PurchaseDate { get; set; }
            /// <summary>
            /// JavaScriptSerializer writes DateTime values in its own \/Date(milliseconds)\/ form,
            /// so the caller does not receive the API's original date text.
            /// </summary>
            public DateTime? Created { get; set; }
            public DateTime? Modified { get; set; }
        }

        /// <summary>
        /// Device record in the reply; unlike the request, it carries its status changes as an
        /// array.
        /// </summary>
        public class Devicerecordlist
        {
            public int? Id { get; set; }
            public int? CompanyId { get; set; }
            public int? DeviceId { get; set; }
            public object InsuranceCompanyId { get; set; }
            public object WashId { get; set; }
            public object BasketId { get; set; }
            public int? ProgramId { get; set; }
            public string ReferenceNumber { get; set; }
            public string Warranty { get; set; }
            public object WarrantyExpiration { get; set; }
            public Statuschangelist[] StatusChangeList { get; set; }
            public DateTime? Created { get; set; }
            public int? UserId { get; set; }
        }

        /// <summary>
        /// Same members as RegnewJson.Statuschangelist.
        /// </summary>
        public class Statuschangelist
        {
            public int? Id { get; set; }
            public int? StatusId { get; set; }
            public int? UserId { get; set; }
            public DateTime? Created { get; set; }
            public int? ModifiedUserId { get; set; }
        }


    }


}
