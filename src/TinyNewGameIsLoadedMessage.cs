/// <summary>
/// TinyMessenger message whose only data is the Character passed as sender.
/// </summary>
public class TinyNewGameIsLoadedMessage : TinyMessenger.TinyMessageBase
{
    public TinyNewGameIsLoadedMessage(Character character) : base(character) { }
}
