/*
 * Holds a user's account profile (nickname, head icon, gender, email, phone, secureQa and
 * secureAnswer) as public fields, each tagged with a JR_Field index.
 */
using TaltaNex.Network;

/// <summary>
/// 用户账户信息.
/// </summary>
public class UserAccountInfo
{
    /// <summary>
    /// Indices run 1 through 8 in declaration order, one per field, with none repeated.
    /// </summary>
    [JR_Field(fieldIndex = 1)]
    public string nickname;

    [JR_Field(fieldIndex = 2)]
    public short headIcon;

    [JR_Field(fieldIndex = 3)]
    public string headIconUrl;

    [JR_Field(fieldIndex= 4)]
    public byte gender;

    [JR_Field(fieldIndex = 5)]    
    public string email;
    
    [JR_Field(fieldIndex = 6)]
    public string phone;

    [JR_Field(fieldIndex = 7)]
    public byte secureQa;

    [JR_Field(fieldIndex = 8)]
    public string secureAnswer;

}
