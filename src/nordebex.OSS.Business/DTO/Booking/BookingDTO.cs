/*
 * Shapes the booking calls hand out. AutoMapper fills each one from the record class of the same
 * shape in the Data folder by matching property names, so a property renamed on only one side is
 * left at its default without an error.
 */
using System;
using nordebex.OSS.Business.Enum;

namespace nordebex.OSS.Business.DTO.Booking
{
    public class BookingDTO
    {
        public Guid Id { get; set; }
        public string OrderNumber { get; set; }
        public Guid TimeSlotId { get; set; }
        public Guid BookingTypeId { get; set; }
        public DateTime Date { get; set; }
        public BookingStatus Status { get; set; }
    }

    public class TimeSlotDTO
    {
        public Guid Id { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public int Capacity { get; set; }
        public bool Overnight { get; set; }
    }

    public class BookingTypeDTO
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
