/// <summary>
/// Payload-free TinyMessenger message whose sender is the constant 1.
/// </summary>
public class TinyAnimationDoneSequence : TinyMessenger.TinyMessageBase
{
    public TinyAnimationDoneSequence() : base(1) { }
}
