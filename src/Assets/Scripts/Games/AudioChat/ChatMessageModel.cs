/// <summary>
/// Plain data for one chat message, which ChatItemHandler reads to fill a row.
/// </summary>
public class ChatMessageModel
{
    public long UserId;
    public string UserName;
    public string ProfileUrl;
    public string Message;
    public string Time;
    public bool IsVisitor;
}
