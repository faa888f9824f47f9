/*
 * AutoMapper profile that maps API equipment data into the local Equipment model, and maps
 * Equipment onto two view-level item types. DTO fields are renamed, and the sport type number is
 * cast to the enum. The flag names are combined into one enum value through ToEnum.
 */
using AutoMapper;
using EvsaTra.Common.Persistence.Model;
using EvsaTra.ViewModels.Cockpit;
using EvsaTra.ViewModels.Equipment;
using System;

namespace EvsaTra.Config
{
    public class EquipmentProfile : Profile
    {
        public EquipmentProfile()
        {
            CreateMap<Api.EquipmentDto, Equipment>()
                 .ForMember(x => x.SportType, opt => opt.MapFrom(x => (Core.SportTypesEnum)x.EquipmentSportType))
                 .ForMember(x => x.Name, opt => opt.MapFrom(x => x.EquipmentName))
                 .ForMember(x => x.PictureRelUrl, opt => opt.MapFrom(x => x.PreviewImage))
                 .ForMember(x => x.IsFallback, opt => opt.MapFrom(x => x.IsDefaultData))
                 .ForMember(x => x.IsFieldTesting, opt => opt.MapFrom(x => x.IsFieldTestEquipment))
                 .ForMember(x => x.EquipmentFlags, opt => opt.MapFrom(x => x.Flags.ToEnum<SportPortal.Core.Equipment.EquipmentFlags>()))
                 ;

            CreateMap<Equipment, EquipmentListItem>()
                .ForMember(x => x.PictureRelUrl, exp =>
                    {
                        // Without a picture URL the member is left unmapped. Otherwise every "P_"
                        // is replaced with "N_", so "P_bike.jpg" becomes "N_bike.jpg".
                        exp.Condition(x => x?.PictureRelUrl != null);
                        exp.MapFrom(x => x.PictureRelUrl.Replace("P_", "N_"));
                    }
                );

            CreateMap<Equipment, EquipmentSelectionModel>()
               .ForMember(x => x.IsSelected, opt => opt.MapFrom(x => false))
               ;
        }
    }
}
