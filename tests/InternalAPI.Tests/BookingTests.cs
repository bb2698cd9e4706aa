/*
 * Runs the Booking calls in process against real files. Each test gets a fresh temp directory
 * holding a copy of BookingData.json, and DataDirectory points at it, which
 * BookingService.DataPath reads, so every test starts with no bookings. The expected slots rest on
 * that copied file: by these asserts, DaySlot takes two bookings a day, SingleSlot takes one and
 * only Service, NightSlot is the overnight slot, and OtherDepartmentSlot belongs to department 2.
 */
using System;
using System.IO;
using System.Linq;
using nordebex.OSS.Business.Enum;
using nordebex.OSS.Business.Mapper;
using Xunit;

namespace InternalAPI.Tests
{
    // The SOAP booking calls, in process: each test on its own copy of App_Data.
    public class BookingTests : IDisposable
    {
        static readonly Guid Service = new Guid("10000000-0000-0000-0000-000000000001");
        static readonly Guid Repair = new Guid("10000000-0000-0000-0000-000000000002");
        static readonly Guid DaySlot = new Guid("20000000-0000-0000-0000-000000000001");
        static readonly Guid SingleSlot = new Guid("20000000-0000-0000-0000-000000000002");
        static readonly Guid NightSlot = new Guid("20000000-0000-0000-0000-000000000003");
        static readonly Guid OtherDepartmentSlot = new Guid("20000000-0000-0000-0000-000000000004");
        static readonly DateTime Day = new DateTime(2027, 1, 5);

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own directory, which
        /// Dispose removes.
        /// </summary>
        readonly string dataDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly Booking booking = new Booking { Authentication = new AuthHeader { Password = "<api-password>" } };

        static BookingTests()
        {
            // Sets AutoMapper's static configuration once, before the first test of this class.
            MapperConfig.RegisterMapper();
        }

        public BookingTests()
        {
            Directory.CreateDirectory(dataDirectory);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "BookingData.json"), Path.Combine(dataDirectory, "BookingData.json"));
            // AppDomain data is process-wide, so this relies on xUnit running the tests of one
            // class one after another.
            AppDomain.CurrentDomain.SetData("DataDirectory", dataDirectory);
        }

        public void Dispose()
        {
            Directory.Delete(dataDirectory, true);
        }

        Guid[] Slots(Guid type, bool overnight = false)
        {
            // Department 1 is used throughout. The ids keep the order in which the calls return
            // them, so Assert.Equal checks the order as well.
            var slots = overnight ? booking.GetAviableSlotsOvernight(Day, 1, type) : booking.GetAviableSlots(Day, 1, type);
            return slots.Select(s => s.Id).ToArray();
        }

        [Fact]
        public void GetAviableSlots_gives_the_departments_day_slots_that_take_the_type()
        {
            Assert.Equal(new[] { DaySlot, SingleSlot }, Slots(Service));
            Assert.Equal(new[] { DaySlot }, Slots(Repair));
            Assert.Empty(Slots(Guid.NewGuid()));
        }

        [Fact]
        public void GetAviableSlotsOvernight_gives_only_the_overnight_slots()
        {
            Assert.Equal(new[] { NightSlot }, Slots(Service, true));
            // One booking fills the night slot, while the day slots, counted by their own slot
            // ids, stay open.
            booking.BookTime(1, NightSlot, Day, Service, 1);
            Assert.Empty(Slots(Service, true));
            Assert.Equal(new[] { DaySlot, SingleSlot }, Slots(Service));
        }

        [Fact]
        public void BookTime_then_GetBooking_gives_the_newest_booking_of_the_order()
        {
            booking.BookTime(4711, DaySlot, Day, Service, 1);
            // The second booking of order 4711 is saved later, so GetBooking is expected to return
            // it.
            booking.BookTime(4711, SingleSlot, Day.AddDays(1), Service, 1);

            var saved = booking.GetBooking("4711");
            Assert.Equal(SingleSlot, saved.TimeSlotId);
            Assert.Equal(Day.AddDays(1), saved.Date);
            Assert.Equal(BookingStatus.Booked, saved.Status);
            Assert.Null(booking.GetBooking("4712"));
        }

        [Fact]
        public void GetBookings_gives_the_departments_bookings_of_the_day()
        {
            booking.BookTime(1, DaySlot, Day, Repair, 1);
            booking.BookTime(2, DaySlot, Day.AddDays(1), Repair, 1);
            booking.BookTime(3, OtherDepartmentSlot, Day, Repair, 2);

            // A booking on another day and one in another department are left out of department
            // 1's list for Day.
            Assert.Equal(new[] { "1" }, booking.GetBookings(1, Day).Select(b => b.OrderNumber));
            Assert.Equal(new[] { "3" }, booking.GetBookings(2, Day).Select(b => b.OrderNumber));
        }

        [Fact]
        public void CancelBooking_cancels_it_and_frees_its_place()
        {
            booking.BookTime(7, SingleSlot, Day, Service, 1);
            Assert.Equal(new[] { DaySlot }, Slots(Service));
            // SingleSlot is full after one booking, so a second booking throws.
            Assert.Throws<InvalidOperationException>(() => booking.BookTime(8, SingleSlot, Day, Service, 1));

            booking.CancelBooking(booking.GetBooking("7").Id);

            Assert.Equal(BookingStatus.CancelledByVendor, booking.GetBooking("7").Status);
            // The cancelled booking can still be read through GetBooking, but it no longer shows
            // in the day's list or takes a place.
            Assert.Empty(booking.GetBookings(1, Day));
            Assert.Equal(new[] { DaySlot, SingleSlot }, Slots(Service));
            booking.BookTime(8, SingleSlot, Day, Service, 1);
        }

        [Fact]
        public void BookTime_refuses_a_slot_that_is_full_or_does_not_take_the_booking()
        {
            booking.BookTime(1, DaySlot, Day, Service, 1);
            booking.BookTime(2, DaySlot, Day, Service, 1);
            Assert.Throws<InvalidOperationException>(() => booking.BookTime(3, DaySlot, Day, Service, 1));
            // The full slot still takes bookings on the next day, since capacity is counted per
            // day.
            booking.BookTime(3, DaySlot, Day.AddDays(1), Service, 1);

            // SingleSlot does not take Repair, and in department 2 it is not found, so both calls
            // are expected to throw.
            Assert.Throws<InvalidOperationException>(() => booking.BookTime(4, SingleSlot, Day, Repair, 1));
            Assert.Throws<InvalidOperationException>(() => booking.BookTime(5, SingleSlot, Day, Service, 2));
            Assert.Equal(new[] { "1", "2" }, booking.GetBookings(1, Day).Select(b => b.OrderNumber));
        }

        [Fact]
        public void A_wrong_password_gets_null_and_changes_nothing()
        {
            booking.BookTime(1, DaySlot, Day, Service, 1);
            var intruder = new Booking { Authentication = new AuthHeader { Password = "wrong" } };

            // Writes made with a wrong password are expected to change nothing, as the last two
            // asserts check.
            intruder.BookTime(2, DaySlot, Day, Service, 1);
            intruder.CancelBooking(booking.GetBooking("1").Id);

            Assert.Null(intruder.GetBookings(1, Day));
            Assert.Null(intruder.GetAviableSlots(Day, 1, Service));
            Assert.Null(intruder.GetAviableSlotsOvernight(Day, 1, Service));
            Assert.Null(intruder.GetBooking("1"));
            Assert.Equal(new[] { "1" }, booking.GetBookings(1, Day).Select(b => b.OrderNumber));
            Assert.Equal(BookingStatus.Booked, booking.GetBooking("1").Status);
        }
    }
}
