namespace EvsaTra.Common {
  public interface IKeyboardHelper {
    public abstract void HideKeyboard();
  }
}
