/*
 * Response with banner announcements and two separate lists of announcement text.
 */
using TaltaNex.Network;
using System.Collections.Generic;

[JR_MessageAttribute(messageCode = 221166, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetNewEditionAnnouncementResp : ResponseGameHead
{
    // 公告列表
    [JR_FieldAttribute(fieldIndex = 20)]
    public List<AnnouncementBanner> announcementBannerList;

    // 版本功能更新公告
    [JR_FieldAttribute(fieldIndex = 21)]
    public List<Announcement> activeAnnouncementList;
    /// <summary>
    /// Second Announcement list; it has the same element type as the list above and is kept apart
    /// only by fieldIndex 22.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 22)]
    public List<Announcement> updateAnnouncementList;
}
