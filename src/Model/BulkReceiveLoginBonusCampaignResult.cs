using System;

namespace Model
{

/// <summary>「POST:receiveLoginBonusCampaigns」レスポンスデータ</summary>
[Serializable]
public class BulkReceiveLoginBonusCampaignResult : ApiResponse
{
    /// <summary>結果</summary>
    public ReceiveLoginBonusCampaignResult[] receive_login_bonus_campaign_results;
}
}
