/*
 * Resets player, login, first-charge, message and mail state, then releases and reloads the
 * registered GamePlayModule instance.
 */
using UnityEngine;

public class ModelManager : Singleton<ModelManager>
{
    /// <summary>
    /// 清空数据
    /// </summary>
    public  void ClearAllData()
    {
        Singleton<PlayerModel>.Instance.Clear();
        Singleton<LoginModel>.Instance.Clear();
        Singleton<FristChargeModel>.Instance.Clear();
        Singleton<MessageManager>.Instance.Clear();
        Singleton<MailModel>.Instance.Clear();
        // Release runs before Load on the same instance. The instance MessageManager captured
        // therefore stays the one that receives red-dot updates.
        ModuleManager.Instance.Get<GamePlayModule>().Release();
        ModuleManager.Instance.Get<GamePlayModule>().Load();
    }
}
