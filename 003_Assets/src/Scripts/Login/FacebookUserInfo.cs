/// <summary>
/// Facebookのユーザー情報
/// </summary>
public class FacebookUserInfo
{
    /// <summary>FacebookのユーザーID</summary>
    public string ID { get; set; }

    /// <summary>Facebookの表示名</summary>
    public string Name { get; set; }
}
