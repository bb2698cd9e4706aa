/*
 * Booking states; a CancelledByVendor booking no longer counts against a slot's capacity.
 */
namespace nordebex.OSS.Business.Enum
{
    public enum BookingStatus
    {
        Booked,
        CancelledByVendor
    }
}
