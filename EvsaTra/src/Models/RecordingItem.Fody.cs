using PropertyChanged;

namespace EvsaTra.Models
{
  [AddINotifyPropertyChangedInterface]
  public partial class RecordingItem
  {
  }
}
