/// <summary>
/// Payload-free TinyMessenger message, sent with the constant 1 as its sender.
/// </summary>
public class TinyAreaManagerInitializedMessage : TinyMessenger.TinyMessageBase
{
    public TinyAreaManagerInitializedMessage() : base(1) { }
}
