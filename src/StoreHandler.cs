/*
 * Store panel that, each time it is enabled, pops its items in with staggered scale tweens and
 * labels four purchase buttons from PlayerPrefs. Button handlers forward to the purchaser or ads
 * manager, or hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreHandler : MonoBehaviour
{
    public GameObject[] anims;
    public Text Mini, Maga, Saver, Pro;

    public static StoreHandler instance;
    void Start()
    {
        instance = this;
    }

    public void OnStoreCashUpdate()
    {

    }

    void OnEnable()
    {
        OnStoreCashUpdate();

        float iDelay = 0;
        for (int i = 0; i < anims.Length; i++)
        {
            // Each item scales up from zero over 0.5 s, starting 0.15 s after the previous one.
            iTween.ScaleFrom(anims[i], iTween.Hash("scale", Vector3.zero, "time", 0.5, "delay", iDelay, "easeType", iTween.EaseType.easeOutBack));
            iDelay += 0.15f;
        }

        // Labels are stored under the ids of products 3–6, the same indices the click handlers
        // pass to BuyProductID; unset keys show "BUY".
        Mini.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[3].id.ToString(), "BUY");
        Maga.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[4].id.ToString(), "BUY");
        Saver.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[5].id.ToString(), "BUY");
        Pro.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[6].id.ToString(), "BUY");
    }

    public void OnMiniClick()
    {
        Purchaser.Instance.BuyProductID(3);
    }
    public void OnMagaClick()
    {
        Purchaser.Instance.BuyProductID(4);
    }
    public void OnSaverClick()
    {
        Purchaser.Instance.BuyProductID(5);
    }
    public void OnProclick()
    {
        Purchaser.Instance.BuyProductID(6);
    }

    public void StoreBack()
    {
        gameObject.SetActive(false);
    }

    public void OnMoreGamesClick()
    {
        AdsManager.Instance.ShowMoreGames();
    }

    public void OnFreCashClick()
    {
        AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
    }
}
