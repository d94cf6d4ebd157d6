/// <summary>
/// One line of a conversation (ConversationData.lines): who speaks it and what is said.
/// </summary>
[System.Serializable]
public class Line
{
    public Character character;
    [UnityEngine.TextArea]
    public string text;
}
