/// <summary>
/// Store channel; the activity sends its integer value as text.
/// </summary>
public enum ChannelType
{
    ChannelType_Nothing,
    ChannelType_Mi,
    ChannelType_Meta,
    ChannelType_Oppo,
    ChannelType_Vivo,
    ChannelType_HuaWei,
    ChannelType_Pangle
}
