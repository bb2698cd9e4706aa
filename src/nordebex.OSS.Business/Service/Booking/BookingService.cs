/*
 * Books time slots of a daily capacity. The slots come from BookingData.json, and the bookings are
 * one JSON list in Bookings.json, both under the AppDomain's DataDirectory. Each call that touches
 * bookings holds the static lock, rereads the whole file and, after a change, rewrites the whole
 * list. HasRoom decides both availability and booking by counting a slot's active bookings on one
 * calendar day.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using nordebex.Common.Business.Enum;
using nordebex.OSS.Business.Data;
using nordebex.OSS.Business.DTO.Booking;
using nordebex.OSS.Business.Enum;

namespace nordebex.OSS.Business.Service.Booking
{
    /// <summary>
    /// Bookings of time slots; the slots come from App_Data/BookingData.json, the bookings are saved in App_Data/Bookings.json.
    /// </summary>
    public class BookingService
    {
        private static readonly object Sync = new object();

        public IEnumerable<BookingTypeDTO> GetAllBookingTypes()
        {
            return AutoMapper.Mapper.Map<List<BookingTypeDTO>>(LoadData().BookingTypes);
        }

        public IEnumerable<TimeSlotDTO> GetAvialableBookingTimes(DateTime date, Department department, BookingTypeDTO type, bool overnight)
        {
            if (type == null)
                return new List<TimeSlotDTO>();
            lock (Sync)
            {
                var bookings = LoadBookings();
                // Department and overnight flag must match exactly; the lazy query runs in the
                // ToList below, while the lock is still held.
                var slots = LoadData().TimeSlots.Where(s => s.Department == department && s.Overnight == overnight
                    && s.BookingTypeIds.Contains(type.Id) && HasRoom(s, date, bookings));
                return AutoMapper.Mapper.Map<List<TimeSlotDTO>>(slots.ToList());
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when no slot has this id in this department for this
        /// type, when two slots do, or when the slot is full that day.
        /// </summary>
        public void CreateRSBooking(int rsOrderId, Guid timeSlotId, DateTime date, Guid bookingTypeId, int department)
        {
            lock (Sync)
            {
                var bookings = LoadBookings();
                var slot = LoadData().TimeSlots.SingleOrDefault(s => s.Id == timeSlotId
                    && s.Department == (Department)department && s.BookingTypeIds.Contains(bookingTypeId));
                // The check and the add happen under one lock, so two calls here can't both take
                // the last place.
                if (slot == null || !HasRoom(slot, date, bookings))
                    throw new InvalidOperationException("Time slot " + timeSlotId + " is not available on " + date.ToString("yyyy-MM-dd") + ".");
                // The date is stored without its time of day, to match the date.Date comparisons;
                // a booking for 2027-01-05 14:30 is saved and counted as 2027-01-05.
                bookings.Add(new BookingRecord
                {
                    Id = Guid.NewGuid(),
                    OrderNumber = rsOrderId.ToString(),
                    TimeSlotId = timeSlotId,
                    BookingTypeId = bookingTypeId,
                    Department = slot.Department,
                    Date = date.Date,
                    Status = BookingStatus.Booked
                });
                SaveBookings(bookings);
            }
        }

        public IEnumerable<BookingDTO> GetBookings(Department department, DateTime date)
        {
            lock (Sync)
            {
                var bookings = LoadBookings().Where(b => b.Department == department && b.Date == date.Date && IsActive(b));
                return AutoMapper.Mapper.Map<List<BookingDTO>>(bookings.ToList());
            }
        }

        public BookingDTO GetBooking(string ordernr)
        {
            lock (Sync)
            {
                // The newest saved booking of the order wins, whether cancelled or not.
                return AutoMapper.Mapper.Map<BookingDTO>(LoadBookings().LastOrDefault(b => b.OrderNumber == ordernr));
            }
        }

        public void CancelBooking(Guid id, BookingStatus status)
        {
            lock (Sync)
            {
                var bookings = LoadBookings();
                var booking = bookings.SingleOrDefault(b => b.Id == id);
                // An unknown id changes nothing and leaves the file as it is.
                if (booking == null)
                    return;
                booking.Status = status;
                SaveBookings(bookings);
            }
        }

        private static bool IsActive(BookingRecord booking)
        {
            return booking.Status != BookingStatus.CancelledByVendor;
        }

        private static bool HasRoom(TimeSlotRecord slot, DateTime date, List<BookingRecord> bookings)
        {
            // The count must be strictly below capacity: a slot of capacity 2 with two active
            // bookings that day has no room, and a slot of capacity 0 never has room.
            return bookings.Count(b => b.TimeSlotId == slot.Id && b.Date == date.Date && IsActive(b)) < slot.Capacity;
        }

        private static string DataPath(string file)
        {
            // An unset DataDirectory gives null, which Path.Combine rejects with
            // ArgumentNullException.
            return Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), file);
        }

        private static BookingData LoadData()
        {
            return JsonConvert.DeserializeObject<BookingData>(File.ReadAllText(DataPath("BookingData.json")));
        }

        private static List<BookingRecord> LoadBookings()
        {
            string path = DataPath("Bookings.json");
            // No file yet means no bookings; the first save creates the file.
            return File.Exists(path) ? JsonConvert.DeserializeObject<List<BookingRecord>>(File.ReadAllText(path)) : new List<BookingRecord>();
        }

        private static void SaveBookings(List<BookingRecord> bookings)
        {
            File.WriteAllText(DataPath("Bookings.json"), JsonConvert.SerializeObject(bookings, Formatting.Indented));
        }
    }
}
