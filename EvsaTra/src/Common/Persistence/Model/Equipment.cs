using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using EvsaTra.Core;
using SQLite;

namespace EvsaTra.Common.Persistence.Model {
  [DebuggerDisplay("Pk_EqId: {Id}, Fk_UsId: {Fk_UsId}, Name: {Name}, SportType: {SportType}")]
  public class Equipment : ISyncableObject, INotifyPropertyChanged {
    private string _id;
    private string _fkUsId;
    private string _fkUsgrid;
    private string _name;
    private int _sportTypeRaw;
    private double _extraWeight;
    private double _weight;
    private string _manufacturer;
    private string _manufacturerId;
    private string _pictureRelUrl;
    private DateTimeOffset _indate;
    private int? _type;
    private int _scaling;
    private double _aerialresistance;
    private int _scalingAerialresistance;
    private double _rollingresistance;
    private int _scalingRollingresistance;
    private int? _intensity;
    private double? _previousEquipmentMileage;
    private DateTimeOffset _lastServiceTimeStamp;
    private long _flagStateEquipmentRaw;
    private DateTimeOffset _lastSyncTime;
    private bool _isFallback;
    private bool _isFieldTesting;
    private bool _isDeleted;
    private DateTimeOffset _lastUpdated;
    private DateTimeOffset _clientLastUpdated;
    
    /// <summary>
    /// Equipment ID - PK.
    /// </summary>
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

    public Equipment() {
    }

    /// <summary>
    /// Id of the owner of the entry.
    /// </summary>
    public string Fk_UsId {
      get => this._fkUsId;
      set {
        if (string.Equals(this._fkUsId, value, StringComparison.Ordinal))
          return;
        this._fkUsId = value;
        this.RaisePropertyChanged(nameof (Fk_UsId));
      }
    }

    /// <summary>
    /// FK to UserGroup.
    /// </summary>
    public string Fk_Usgrid {
      get => this._fkUsgrid;
      set {
        if (string.Equals(this._fkUsgrid, value, StringComparison.Ordinal))
          return;
        this._fkUsgrid = value;
        this.RaisePropertyChanged(nameof (Fk_Usgrid));
      }
    }

    /// <summary>
    /// Equipment Name.
    /// </summary>
    public string Name {
      get => this._name;
      set {
        if (string.Equals(this._name, value, StringComparison.Ordinal))
          return;
        this._name = value;
        this.RaisePropertyChanged(nameof (Name));
      }
    }

    /// <summary>
    /// Sport type assigned to the equipment.
    /// </summary>
    public SportTypesEnum SportType {
      get => (SportTypesEnum) this.SportTypeRaw;
      set {
        if (this.SportType == value)
          return;
        this.SportTypeRaw = (int) value;
        this.RaisePropertyChanged(nameof (SportType));
      }
    }

    /// <summary>
    /// Data-layer helper property for automatic conversion between
    /// SportType and its raw value.
    /// </summary>
    public int SportTypeRaw {
      get => this._sportTypeRaw;
      set {
        if (this._sportTypeRaw == value)
          return;
        this._sportTypeRaw = value;
        this.RaisePropertyChanged(nameof (SportType));
        this.RaisePropertyChanged(nameof (SportTypeRaw));
      }
    }

    /// <summary>
    /// Extra Weight.
    /// </summary>
    public double ExtraWeight {
      get => this._extraWeight;
      set {
        if (this._extraWeight == value)
          return;
        this._extraWeight = value;
        this.RaisePropertyChanged(nameof (ExtraWeight));
      }
    }

    /// <summary>
    /// Weight.
    /// </summary>
    public double Weight {
      get => this._weight;
      set {
        if (this._weight == value)
          return;
        this._weight = value;
        this.RaisePropertyChanged(nameof (Weight));
      }
    }

    /// <summary>
    /// Equipment Manufacturer.
    /// </summary>
    public string Manufacturer {
      get => this._manufacturer;
      set {
        if (string.Equals(this._manufacturer, value, StringComparison.Ordinal))
          return;
        this._manufacturer = value;
        this.RaisePropertyChanged(nameof (Manufacturer));
      }
    }

    /// <summary>
    /// Equipment ManufacturerId.
    /// </summary>
    public string ManufacturerId {
      get => this._manufacturerId;
      set {
        if (string.Equals(this._manufacturerId, value, StringComparison.Ordinal))
          return;
        this._manufacturerId = value;
        this.RaisePropertyChanged(nameof (ManufacturerId));
      }
    }

    /// <summary>
    /// Image path of the bike.
    /// </summary>
    public string PictureRelUrl {
      get => this._pictureRelUrl;
      set {
        if (string.Equals(this._pictureRelUrl, value, StringComparison.Ordinal))
          return;
        this._pictureRelUrl = value;
        this.RaisePropertyChanged(nameof (PictureRelUrl));
      }
    }

    /// <summary>
    /// Equipment Indate.
    /// </summary>
    public DateTimeOffset Indate {
      get => this._indate;
      set {
        if (DateTimeOffset.Equals(this._indate, value))
          return;
        this._indate = value;
        this.RaisePropertyChanged(nameof (Indate));
      }
    }

    /// <summary>
    /// Equipment Type.
    /// </summary>
    public int? Type {
      get => this._type;
      set {
        if (object.Equals(this.Type, value))
          return;
        this._type = value;
        this.RaisePropertyChanged(nameof (Type));
      }
    }

    /// <summary>
    /// Equipment Scaling.
    /// </summary>
    public int Scaling {
      get => this._scaling;
      set {
        if (this._scaling == value)
          return;
        this._scaling = value;
        this.RaisePropertyChanged(nameof (Scaling));
      }
    }

    /// <summary>
    /// Equipment Aerial Resistance.
    /// </summary>
    public double Aerialresistance {
      get => this._aerialresistance;
      set {
        if (this._aerialresistance == value)
          return;
        this._aerialresistance = value;
        this.RaisePropertyChanged(nameof (Aerialresistance));
      }
    }

    /// <summary>
    /// Equipment ScalingAerialresistance.
    /// </summary>
    public int ScalingAerialresistance {
      get => this._scalingAerialresistance;
      set {
        if (this._scalingAerialresistance == value)
          return;
        this._scalingAerialresistance = value;
        this.RaisePropertyChanged(nameof (ScalingAerialresistance));
      }
    }

    /// <summary>
    /// Equipment Rolling Resistance.
    /// </summary>
    public double Rollingresistance {
      get => this._rollingresistance;
      set {
        if (this._rollingresistance == value)
          return;
        this._rollingresistance = value;
        this.RaisePropertyChanged(nameof (Rollingresistance));
      }
    }

    /// <summary>
    /// Equipment ScalingRollingResistance.
    /// </summary>
    public int ScalingRollingresistance {
      get => this._scalingRollingresistance;
      set {
        if (this._scalingRollingresistance == value)
          return;
        this._scalingRollingresistance = value;
        this.RaisePropertyChanged(nameof (ScalingRollingresistance));
      }
    }

    /// <summary>
    /// Equipment Intensity.
    /// </summary>
    public int? Intensity {
      get => this._intensity;
      set {
        if (object.Equals(this.Intensity, value))
          return;
        this._intensity = value;
        this.RaisePropertyChanged(nameof (Intensity));
      }
    }

    /// <summary>
    /// Equipment Previous Mileage.
    /// </summary>
    public double? PreviousEquipmentMileage {
      get => this._previousEquipmentMileage;
      set {
        if (object.Equals(this.PreviousEquipmentMileage, value))
          return;
        this._previousEquipmentMileage = value;
        this.RaisePropertyChanged(nameof (PreviousEquipmentMileage));
      }
    }

    /// <summary>
    /// Equipment Last Service Timestamp.
    ///
    /// Default: DateTimeOffset.MinValue.
    /// </summary>
    public DateTimeOffset LastServiceTimeStamp {
      get => this._lastServiceTimeStamp;
      set {
        if (DateTimeOffset.Equals(this._lastServiceTimeStamp, value))
          return;
        this._lastServiceTimeStamp = value;
        this.RaisePropertyChanged(nameof (LastServiceTimeStamp));
      }
    }

    /// <summary>
    /// Convenience property for automatic conversion between
    /// the raw flag state value and the Flags enum.
    /// </summary>
    public SportPortal.Core.Equipment.EquipmentFlags EquipmentFlags {
      get => (SportPortal.Core.Equipment.EquipmentFlags) (int) this.FlagStateEquipmentRaw;
      set {
        if (this.EquipmentFlags == value)
          return;
        this.FlagStateEquipmentRaw = (int) value;
        this.RaisePropertyChanged(nameof (EquipmentFlags));
      }
    }

    /// <summary>
    /// Data-layer helper property for automatic conversion between
    /// raw flag state value and the Flags enum.
    /// </summary>
    public long FlagStateEquipmentRaw {
      get => this._flagStateEquipmentRaw;
      set {
        if (this._flagStateEquipmentRaw == value)
          return;
        this._flagStateEquipmentRaw = value;
        this.RaisePropertyChanged(nameof (EquipmentFlags));
        this.RaisePropertyChanged(nameof (FlagStateEquipmentRaw));
      }
    }

    /// <summary>
    /// Last time this entity has been synced with the portal.
    /// </summary>
    public DateTimeOffset LastSyncTime {
      get => this._lastSyncTime;
      set {
        if (DateTimeOffset.Equals(this._lastSyncTime, value))
          return;
        this._lastSyncTime = value;
        this.RaisePropertyChanged(nameof (LastSyncTime));
      }
    }

    /// <summary>
    /// Equipment IsFallback.
    /// </summary>
    public bool IsFallback {
      get => this._isFallback;
      set {
        if (this._isFallback == value)
          return;
        this._isFallback = value;
        this.RaisePropertyChanged(nameof (IsFallback));
      }
    }

    /// <summary>
    /// Equipment IsFieldTesting.
    /// </summary>
    public bool IsFieldTesting {
      get => this._isFieldTesting;
      set {
        if (this._isFieldTesting == value)
          return;
        this._isFieldTesting = value;
        this.RaisePropertyChanged(nameof (IsFieldTesting));
      }
    }

    /// <summary>
    /// Indicates whether this object should be deleted.
    /// </summary>
    public bool IsDeleted {
      get => this._isDeleted;
      set {
        if (this._isDeleted == value)
          return;
        this._isDeleted = value;
        this.RaisePropertyChanged(nameof (IsDeleted));
      }
    }

    /// <summary>
    /// Last time this was updated.
    /// </summary>
    public DateTimeOffset LastUpdated {
      get => this._lastUpdated;
      set {
        if (DateTimeOffset.Equals(this._lastUpdated, value))
          return;
        this._lastUpdated = value;
        this.RaisePropertyChanged(nameof (LastUpdated));
      }
    }

    /// <summary>
    /// Latest update performed on the client.
    /// </summary>
    public DateTimeOffset ClientLastUpdated {
      get => this._clientLastUpdated;
      set {
        if (DateTimeOffset.Equals(this._clientLastUpdated, value))
          return;
        this._clientLastUpdated = value;
        this.RaisePropertyChanged(nameof (ClientLastUpdated));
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
