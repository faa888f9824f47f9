/*
 * Wraps a map position in an MvvmLight generic message, with the base's optional sender and
 * target.
 */
using EvsaTra.Models;
using GalaSoft.MvvmLight.Messaging;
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
