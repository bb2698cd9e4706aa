/*
 * Exposes booking operations as SOAP web methods for internal callers and hands each one to the
 * booking service. Every method first compares the password from the required SOAP header with the
 * ApiPassword app setting. Only on a match does it create a fresh BookingService for that call and
 * delegate to it. When the check fails, the methods that return data return null and the void
 * methods return without doing anything, so callers get no error. Departments arrive as plain
 * integers and are cast to the Department enum before use, except in BookTime, which passes the
 * integer through.
 */
using nordebex.Common.Business.Enum;
using nordebex.OSS.Business.DTO;
using nordebex.OSS.Business.DTO.Booking;
using nordebex.OSS.Business.Mapper;
using nordebex.OSS.Business.Service.Booking;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace InternalAPI
{
    /// <summary>
    /// Summary description for Booking
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class Booking : System.Web.Services.WebService
    {

        /// <summary>
        /// Filled by ASP.NET from the incoming SOAP header named in each method's SoapHeader
        /// attribute before the method body runs; Required = true makes the header mandatory in the
        /// service contract.
        /// </summary>
        public AuthHeader Authentication;

        /// <summary>
        /// Based on
        /// public List<Models.OnlinePortalAPIModels.Slot> GetBookings(Enums.Department department, DateTime date)
        /// from OnlinePortalAPI
        /// </summary>
        [SoapHeader("Authentication", Required = true)]
        [WebMethod]
        public List<BookingDTO> GetBookings(int department, DateTime date)
        {
            if (checkPassword(Authentication))
            {
                BookingService service = new BookingService();
                // The int-to-enum cast does no range check, so a number with no matching
                // Department member is passed on unchanged.
                return service.GetBookings((Department)department, date).ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Based on
        /// public List<Models.OnlinePortalAPIModels.Slot> GetAviableSlots(DateTime date, Enums.Department department, Guid type)
        /// from OnlinePortalAPI
        /// </summary>
        [SoapHeader("Authentication", Required = true)]
        [WebMethod]
        public List<TimeSlotDTO> GetAviableSlots(DateTime date, int department, Guid type)
        {
            if (checkPassword(Authentication))
            {
                BookingService service = new BookingService();
                // SingleOrDefault yields null when no booking type has this Id, and that null is
                // passed on as the type; it throws InvalidOperationException if two types share
                // the Id.
                var t = service.GetAllBookingTypes().SingleOrDefault(b => b.Id == type);
                return service.GetAvialableBookingTimes(date, (Department)department, t, false).ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Based on
        /// public List<Models.OnlinePortalAPIModels.Slot> GetAviableSlots(DateTime date, Enums.Department department, Guid type)
        /// from OnlinePortalAPI
        /// </summary>
        [SoapHeader("Authentication", Required = true)]
        [WebMethod]
        public List<TimeSlotDTO> GetAviableSlotsOvernight(DateTime date, int department, Guid type)
        {
            if (checkPassword(Authentication))
            {
                BookingService service = new BookingService();
                var t = service.GetAllBookingTypes().SingleOrDefault(b => b.Id == type);
                // Same lookup as GetAviableSlots; the only difference is true instead of false for
                // the last argument.
                return service.GetAvialableBookingTimes(date, (Department)department, t, true).ToList();
            }
            else
                return null;
        }

        /// <summary>
        /// Based on
        /// public void BookTime(int rsOrderId, Guid timeSlotId, DateTime date, Guid bookingTypeId, Enums.Department department)
        /// from OnlinePortalAPI
        /// </summary>
        [SoapHeader("Authentication", Required = true)]
        [WebMethod]
        public void BookTime(int rsOrderId, Guid timeSlotId, DateTime date, Guid bookingTypeId, int department)  
        {
            if (checkPassword(Authentication))
            {
                BookingService service = new BookingService();
                // The department is passed as the raw int, with no enum cast.
                service.CreateRSBooking(rsOrderId, timeSlotId, date, bookingTypeId, department);
            }
        }

        /// <summary>
        /// Based on
        /// public BookingDTO GetBooking(string ordernr)
        /// from OnlinePortalAPI
        /// </summary>
        [SoapHeader("Authentication", Required = true)]
        [WebMethod]
        public BookingDTO GetBooking(string ordernr)
        {
            if (checkPassword(Authentication))
            {
                BookingService service = new BookingService();
                return service.GetBooking(ordernr);
            }
            else
                return null;
        }

        /// <summary>
        /// Based on
        /// public IActionResult CancelBooking([FromForm]Guid id)
        /// from OnlinePortalAPI
        /// </summary>
        [SoapHeader("Authentication", Required = true)]
        [WebMethod]
        public void CancelBooking(Guid id)
        {
            if (checkPassword(Authentication))
            {
                BookingService service = new BookingService();
                // Every cancellation made through this service is recorded with the
                // CancelledByVendor status, whoever the caller is.
                service.CancelBooking(id, nordebex.OSS.Business.Enum.BookingStatus.CancelledByVendor);
            }
        }

        private bool checkPassword(AuthHeader Authentication)
        {
            // Uses ordinal, case-sensitive string equality against the configured value; the
            // header object must be present, since its Password is read directly.
            return (Authentication.Password == System.Configuration.ConfigurationManager.AppSettings["ApiPassword"]);
        }
    }
    
    public class AuthHeader : SoapHeader
    {
        public String Password;
    }
}
