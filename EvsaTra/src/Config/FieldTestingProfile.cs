/*
 * AutoMapper profile mapping field test DTOs to group items by matching member names.
 */
using AutoMapper;
using EvsaTra.Api;
using EvsaTra.ViewModels.Cockpit;

namespace EvsaTra.Config
{
    public class FieldTestingProfile : Profile
    {
        public FieldTestingProfile()
        {
            CreateMap<FieldTestDto, FieldTestGroupItem>();
        }
    }
}
