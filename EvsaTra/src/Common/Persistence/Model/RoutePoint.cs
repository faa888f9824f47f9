using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using SQLite;

namespace EvsaTra.Common.Persistence.Model {
  public class RoutePoint : INotifyPropertyChanged {
    private double _lat;
    private double _lng;
    private double? _elevation;
    private int _segmentIndex;
    private int _index;
    private DateTimeOffset? _timestamp;
    private string _routeId;

    public double Lat {
      get => this._lat;
      set {
        if (this._lat == value)
          return;
        this._lat = value;
        this.RaisePropertyChanged(nameof (Lat));
      }
    }

    public double Lng {
      get => this._lng;
      set {
        if (this._lng == value)
          return;
        this._lng = value;
        this.RaisePropertyChanged(nameof (Lng));
      }
    }

    public double? Elevation {
      get => this._elevation;
      set {
        if (object.Equals(this.Elevation, value))
          return;
        this._elevation = value;
        this.RaisePropertyChanged(nameof (Elevation));
      }
    }

    public int SegmentIndex {
      get => this._segmentIndex;
      set {
        if (this._segmentIndex == value)
          return;
        this._segmentIndex = value;
        this.RaisePropertyChanged(nameof (SegmentIndex));
      }
    }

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
    /// Timestamp when the point was recorded, as an offset from UTC.
    ///
    /// May be null if the point was not recorded.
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

    /// <summary>
    /// Foreign key to the Route this point is part of.
    /// </summary>
    [Indexed]
    public string RouteId {
      get => this._routeId;
      set {
        if (string.Equals(this._routeId, value, StringComparison.Ordinal))
          return;
        this._routeId = value;
        this.RaisePropertyChanged(nameof (RouteId));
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
