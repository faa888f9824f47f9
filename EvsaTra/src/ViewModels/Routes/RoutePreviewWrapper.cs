/*
 * Immutable pair of a route and the map positions to preview it with; the route is required, while
 * positions may be null.
 */
using EvsaTra.Common.Persistence.Model;
using EvsaTra.Core.Annotations;
using System;
using Xamarin.Forms.Maps;

namespace EvsaTra.ViewModels.Routes
{
    public class RoutePreviewWrapper
    {
        public Route Route { get; }
        public Position[] Positions { get; }

        public RoutePreviewWrapper([NotNull] Route route, Position[] positions)
        {
            Route = route ?? throw new ArgumentNullException(nameof(route));
            Positions = positions;
        }
    }
}
