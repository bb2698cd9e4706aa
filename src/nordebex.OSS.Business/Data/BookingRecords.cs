/*
 * Shapes of the JSON files that BookingService reads and writes with Json.NET. BookingData holds
 * the fixed booking types and time slots, and the saved bookings are a plain list of
 * BookingRecord.
 */
using System;
using System.Collections.Generic;
using nordebex.Common.Business.Enum;
using nordebex.OSS.Business.Enum;

namespace nordebex.OSS.Business.Data
{
    /// <summary>
    /// App_Data/BookingData.json: the booking types and each department's daily time slots.
    /// </summary>
    internal class BookingData
    {
        public List<BookingTypeRecord> BookingTypes { get; set; }
        public List<TimeSlotRecord> TimeSlots { get; set; }
    }

    internal class BookingTypeRecord
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    internal class TimeSlotRecord
    {
        public Guid Id { get; set; }
        public Department Department { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        /// <summary>
        /// How many active bookings the slot takes per calendar day; BookingService offers the slot
        /// only while the count is below this.
        /// </summary>
        public int Capacity { get; set; }
        public bool Overnight { get; set; }
        /// <summary>
        /// Types the slot can be booked for. BookingService calls Contains on this list, so every
        /// slot in the JSON needs it.
        /// </summary>
        public List<Guid> BookingTypeIds { get; set; }
    }

    /// <summary>
    /// A booking as saved in App_Data/Bookings.json.
    /// </summary>
    internal class BookingRecord
    {
        public Guid Id { get; set; }
        public string OrderNumber { get; set; }
        public Guid TimeSlotId { get; set; }
        public Guid BookingTypeId { get; set; }
        public Department Department { get; set; }
        public DateTime Date { get; set; }
        public BookingStatus Status { get; set; }
    }
}
