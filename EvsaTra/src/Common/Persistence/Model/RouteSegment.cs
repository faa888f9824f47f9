using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using SQLite;

namespace EvsaTra.Common.Persistence.Model {
  public class RouteSegment : INotifyPropertyChanged {
    private Route _route;
    private IList<RoutePoint> _routePoints;
    private string _routeId;
    private int _index;
    private DateTimeOffset? _timestamp;

    [Ignore]
    public Route Route {
      get => this._route;
      set {
        if (object.Equals(this._route, value))
          return;
        this._route = value;
        this.RaisePropertyChanged(nameof (Route));
      }
    }

    [Ignore]
    public IList<RoutePoint> RoutePoints {
      get => this._routePoints;
      set {
        if (object.Equals(this.RoutePoints, value))
          return;
        this._routePoints = value;
        this.RaisePropertyChanged(nameof (RoutePoints));
      }
    }

    public string RouteId {
      get => this._routeId;
      set {
        if (string.Equals(this._routeId, value, StringComparison.Ordinal))
          return;
        this._routeId = value;
        this.RaisePropertyChanged(nameof (RouteId));
      }
    }

    /// <summary>
    /// Segment index. Note that gaps are possible in the segment indices of a route,
    /// they MUST be sorted before use.
    /// </summary>
    public int Index {
      get => this._index;
      set {
        if (this._index == value)
          return;
        this._index = value;
        this.RaisePropertyChanged(nameof (Index));
      }
    }

    /// <summary>
    /// Timestamp of the first point of this segment, as an offset from UTC.
    ///
    /// May be null if not available.
    /// </summary>
    public DateTimeOffset? Timestamp {
      get => this._timestamp;
      set {
        if (object.Equals(this.Timestamp, value))
          return;
        this._timestamp = value;
        this.RaisePropertyChanged(nameof (Timestamp));
      }
    }

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    private void RaisePropertyChanged(string propertyName)
    {
      this.RaisePropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    [GeneratedCode("PropertyChanged.Fody", "3.4.0.0"), DebuggerNonUserCode]
    protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
    {
      PropertyChangedEventHandler changedEventHandler = this.PropertyChanged;
      if (changedEventHandler == null)
        return;
      changedEventHandler(this, eventArgs);
    }
  }
}
