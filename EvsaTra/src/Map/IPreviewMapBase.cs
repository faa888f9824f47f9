/*
 * Exposes a single read-write LiteMode switch for map preview implementations.
 */
namespace EvsaTra.Map {
  public interface IPreviewMapBase {
    bool LiteMode { get; set; }
  }
}
