using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using SQLite;

namespace EvsaTra.Common.Persistence.Model {
  public class Route : INotifyPropertyChanged {
    private string _id;
    private string _name;
    private string _description;
    private DateTimeOffset? _timestamp;
    private double _duration;
    private double _distance;
    private double _ascend;
    private double _descend;
    private double? _lat;
    private double? _lon;
    private double? _latEnd;
    private double? _lonEnd;
    private IList<RouteSegment> _routeSegments;
    
    [PrimaryKey]
    public string Id {
      get => this._id;
      set {
        if (string.Equals(this._id, value, StringComparison.Ordinal))
          return;
        this._id = value;
        this.RaisePropertyChanged(nameof (Id));
      }
    }

    public string Name {
      get => this._name;
      set {
        if (string.Equals(this._name, value, StringComparison.Ordinal))
          return;
        this._name = value;
        this.RaisePropertyChanged(nameof (Name));
      }
    }

    public string Description {
      get => this._description;
      set {
        if (string.Equals(this._description, value, StringComparison.Ordinal))
          return;
        this._description = value;
        this.RaisePropertyChanged(nameof (Description));
      }
    }

    /// <summary>
    /// Timestamp of the first point of the route.
    ///
    /// May be null if route was not recorded but created manually
    /// or not available otherwise.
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

    public double DurationLong {
      get => this._duration;
      set {
        if (this._duration == value)
          return;
        this._duration = value;
        this.RaisePropertyChanged(nameof (Duration));
        this.RaisePropertyChanged(nameof (DurationLong));
      }
    }

    public TimeSpan Duration {
      get => TimeSpan.FromSeconds(this.DurationLong);
      set {
        if (TimeSpan.Equals(this.Duration, value))
          return;
        this.DurationLong = value.TotalSeconds;
        this.RaisePropertyChanged(nameof (Duration));
      }
    }

    public double Distance {
      get => this._distance;
      set {
        if (this._distance == value)
          return;
        this._distance = value;
        this.RaisePropertyChanged(nameof (Distance));
      }
    }

    public double Ascend {
      get => this._ascend;
      set {
        if (this._ascend == value)
          return;
        this._ascend = value;
        this.RaisePropertyChanged(nameof (Ascend));
      }
    }

    public double Descend {
      get => this._descend;
      set {
        if (this._descend == value)
          return;
        this._descend = value;
        this.RaisePropertyChanged(nameof (Descend));
      }
    }

    public double? Lat {
      get => this._lat;
      set {
        if (this._lat.Equals(value))
          return;
        this._lat = value;
        this.RaisePropertyChanged(nameof (Lat));
      }
    }

    public double? Lon {
      get => this._lon;
      set {
        if (this._lon.Equals(value))
          return;
        this._lon = value;
        this.RaisePropertyChanged(nameof (Lon));
      }
    }

    public double? LatEnd {
      get => this._latEnd;
      set {
        if (this._latEnd.Equals(value))
          return;
        this._latEnd = value;
        this.RaisePropertyChanged(nameof (LatEnd));
      }
    }

    public double? LonEnd {
      get => this._lonEnd;
      set {
        if (this._lonEnd.Equals(value))
          return;
        this._lonEnd = value;
        this.RaisePropertyChanged(nameof (LonEnd));
      }
    }

    /// <summary>
    /// List of all segments of the route.
    /// </summary>
    [Ignore]
    public IList<RouteSegment> RouteSegments {
      get => this._routeSegments;
      set {
        if (object.Equals(this.RouteSegments, value))
          return;
        this._routeSegments = value;
        this.RaisePropertyChanged(nameof (RouteSegments));
      }
    }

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
