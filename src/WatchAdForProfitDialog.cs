/// <summary>
/// Dialog subclass that adds no members of its own to its Dialog base.
/// </summary>
public class WatchAdForProfitDialog : Dialog {
}
