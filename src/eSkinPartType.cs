/// <summary>
/// Five skin parts; the scene's list entry is given HEAD.
/// </summary>
public enum eSkinPartType
{
    ARMS,
    BODY,
    HEAD,
    HELMET,
    LEGS
}
