/*
 * Defines plain data holders for tip dialogs, shop items and reward props, plus a static registry
 * that loads the JSON config tables from Resources. Init reads each TextAsset under Json/,
 * deserializes it, then calls AddDic on the result, so anything AddDic builds exists only after
 * Init has run. Main.Awake calls Init before it starts LoadConfig.
 */
using LitJson;
using UnityEngine;

public class Tip
{
    public string text;
    public string okText;
    public string cancelText;
    public UnityEngine.Events.UnityAction okAction;
    public UnityEngine.Events.UnityAction cancelAction;
    public bool showCanelBtn = false;

    public Tip() { }
    /// <summary>
    /// This form sets only the message; labels and actions stay null and showCanelBtn stays false.
    /// </summary>
    public Tip(string s) { text = s; }
}

public class ShopInfo
{
    public string name;
    public int price;
    public string order;
    public int payType;
    /// <summary>
    /// payType is not set here, so it stays 0 unless assigned afterwards.
    /// </summary>
    public ShopInfo(string name, int price, string order)
    {
        this.name = name;
        this.price = price;
        this.order = order;
    }
}

public class RewardProp
{
    public int id;
    public int quantity;
    public string icon;
    public string name;
}


public static class ConfigManager
{
    public static ItemConfigs ItemConfg;
    public static RedBagConfigs hbConfig;                 // 红包开奖概率
    public static FristRecharges FristRechargeConfig;     // 首次充值礼包概率
    public static ErrorConfigs ErrorConfig;
    public static DescriptionConfigs DescriptionConfig;
    public static Turntables turntable;

    public static OfferRewardTasks OfferRewardTaskConfig;

    public static EndlessBombs endlessBomb;

    public static Investments investments;

    public static EndlessGames EndlessGames;       // 水果连线概率
    public static void Init()
    {
        // ItemConfig alone is parsed with Unity's JsonUtility; every other table uses LitJson's
        // JsonMapper. If an asset is missing, Resources.Load returns null and reading .text
        // throws, which ends Init before the later tables load.
        ItemConfg = JsonUtility.FromJson<ItemConfigs>(Resources.Load<TextAsset>("Json/ItemConfig").text);
        ItemConfg.AddDic();

        hbConfig = JsonMapper.ToObject<RedBagConfigs>(Resources.Load<TextAsset>("Json/RedBagConfig").text);
        hbConfig.AddDic();

        FristRechargeConfig = JsonMapper.ToObject<FristRecharges>(Resources.Load<TextAsset>("Json/FristRecharge").text);
        FristRechargeConfig.AddDic();

        ErrorConfig = JsonMapper.ToObject<ErrorConfigs>(Resources.Load<TextAsset>("Json/ErrorConfig").text);
        ErrorConfig.AddDic();

        DescriptionConfig = JsonMapper.ToObject<DescriptionConfigs>(Resources.Load<TextAsset>("Json/DescriptionConfig").text);
        DescriptionConfig.AddDic();

        turntable = JsonMapper.ToObject<Turntables>(Resources.Load<TextAsset>("Json/Turntable").text);
        turntable.AddDic();

        OfferRewardTaskConfig = JsonMapper.ToObject<OfferRewardTasks>(Resources.Load<TextAsset>("Json/OfferRewardTask").text);
        OfferRewardTaskConfig.AddDic();

        endlessBomb = JsonMapper.ToObject<EndlessBombs>(Resources.Load<TextAsset>("Json/EndlessBomb").text);
        endlessBomb.AddDic();

        investments = JsonMapper.ToObject<Investments>(Resources.Load<TextAsset>("Json/Investment").text);
        investments.AddDic();

        EndlessGames = JsonMapper.ToObject<EndlessGames>(Resources.Load<TextAsset>("Json/EndlessGame").text);
        EndlessGames.AddDic();
    }
}
