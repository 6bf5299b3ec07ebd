/*
 * One offer-wall tile: SetButtonInfo stores the reward type and amount and fills the title, info,
 * icon sprite and texture of named child objects, and CompleteTick shows its tick.
 */
using UnityEngine;

public class OfferWallSlot : MonoBehaviour
{
    public enum eRewardType
    {
        Coins,
        Gems,
        Random
    }

    public eRewardType RewardType;

    private int m_RewardAmount;

    public int RewardAmount
    {
        get { return m_RewardAmount; }
    }

    public void SetButtonInfo(string title, string info, string iconSpriteName, eRewardType rewardType, int reward)
    {
        // Passes a null texture, so TileTexture is left with none.
        SetButtonInfo(title, info, iconSpriteName, rewardType, reward, null);
    }

    public void SetButtonInfo(string title, string info, string iconSpriteName, eRewardType rewardType, int reward, Texture2D iconTexture)
    {
        RewardType = rewardType;
        m_RewardAmount = reward;

        // FindChild returns null for a missing child, so each of these named children must exist
        // or GetComponent throws NullReferenceException.
        transform.FindChild("TitleLabel").GetComponent<UILabel>().text = title;
        transform.FindChild("InfoLabel").GetComponent<UILabel>().text = info;
        transform.FindChild("TileIcon").GetComponent<UISprite>().spriteName = iconSpriteName;
        transform.FindChild("TileTexture").GetComponent<UITexture>().mainTexture = iconTexture;
    }

    public void CompleteTick()
    {
        transform.FindChild("Tick").gameObject.SetActive(true);
    }
}
