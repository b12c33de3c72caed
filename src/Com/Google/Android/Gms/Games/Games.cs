namespace Com.Google.Android.Gms.Games
{
    /// <summary>
    ///  Android 类对应脚本
    /// 
    /// </summary>
    public class Games : global::Google.Developers.JavaObjWrapper
    {
    }
}
