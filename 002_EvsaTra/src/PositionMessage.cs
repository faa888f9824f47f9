using EvsaTra.Models;
using GalaSoft.MvvmLight.Messaging;
using EvsaTra.ViewModel;
using Location = EvsaTra.Models.Location;
using Xamarin.Forms.Maps;

namespace EvsaTra
{
    public class PositionMessage : GenericMessage<Position>
    {
        public PositionMessage(Position content) : base(content) { }
        public PositionMessage(object sender, Position content) : base(sender, content) { }
        public PositionMessage(object sender, object target, Position content) : base(sender, target, content) { }
    }
}
