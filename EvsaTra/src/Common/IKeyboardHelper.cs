/*
 * Declares a single operation, HideKeyboard, for implementations to dismiss the on-screen
 * keyboard.
 */
namespace EvsaTra.Common {
  public interface IKeyboardHelper {
    void HideKeyboard();
  }
}
