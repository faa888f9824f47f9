/*
 * Holds a known sensor's identity and state and raises PropertyChanged when that state changes.
 * Id, Name, Type, ConnectionType and IsActivated are serialized, while connection and availability
 * are runtime-only.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using EvsaTra.Core.Annotations;
using Newtonsoft.Json;

namespace EvsaTra.Core
{
    /// <summary>
    /// A sensor that the app knows: the settings keep it, the sensor services connect it.
    /// </summary>
    [Preserve(AllMembers = true)]
    public abstract class SensorBase : INotifyPropertyChanged
    {
        private bool _isActivated;
        private bool _isConnected;
        private bool _isAvailable;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; set; }

        public string Name { get; set; }

        public SensorDataType Type { get; set; }

        public SensorConnectionType ConnectionType { get; set; }

        public bool IsActivated
        {
            get => _isActivated;
            set => SetField(ref _isActivated, value);
        }

        /// <summary>
        /// Connection state is excluded from JSON, so a loaded sensor always starts as not
        /// connected.
        /// </summary>
        [JsonIgnore]
        public bool IsConnected
        {
            get => _isConnected;
            set => SetField(ref _isConnected, value);
        }

        [JsonIgnore]
        public bool IsAvailable
        {
            get => _isAvailable;
            set => SetField(ref _isAvailable, value);
        }

        [NotifyPropertyChangedInvocator]
        protected void SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Setting the value a field already holds raises no event.
            if (Equals(field, value)) return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Two sensors are equal only when they have the same runtime type and the same Id.
        /// </summary>
        public override bool Equals(object obj) => obj is SensorBase other && other.GetType() == GetType() && other.Id == Id;

        /// <summary>
        /// A null Id hashes to 0, which keeps this consistent with Equals.
        /// </summary>
        public override int GetHashCode() => Id?.GetHashCode() ?? 0;
    }
}
