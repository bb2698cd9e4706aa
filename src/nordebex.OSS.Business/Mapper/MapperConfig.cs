/*
 * Registers the AutoMapper maps from the JSON records to the DTOs. It must run before any
 * BookingService call that returns DTOs.
 */
using nordebex.OSS.Business.Data;
using nordebex.OSS.Business.DTO.Booking;

namespace nordebex.OSS.Business.Mapper
{
    public static class MapperConfig
    {
        public static void RegisterMapper()
        {
            AutoMapper.Mapper.Initialize(cfg =>
            {
                cfg.CreateMap<BookingRecord, BookingDTO>();
                cfg.CreateMap<TimeSlotRecord, TimeSlotDTO>();
                cfg.CreateMap<BookingTypeRecord, BookingTypeDTO>();
            });
        }
    }
}
