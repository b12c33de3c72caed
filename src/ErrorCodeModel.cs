/*
 * Singleton that treats code 100000 as success and turns other codes into text from
 * ConfigManager.ErrorConfig, falling back to an unknown-error prefix with the code appended when
 * there is no entry or its message is empty.
 */
using UnityEngine;

public class ErrorCodeModel : Singleton<ErrorCodeModel>
{
    public bool IsOk(long code)
    {
        return code == 100000;
    }

    public string ErrorMessage(long code)
    {
        Debug.Log("ErrorMessage: " + code);
        string msgContent = "未知错误：" + code.ToString();
        if( ConfigManager.ErrorConfig.dicInfo.ContainsKey(code) ) {
            string msgOrigin = ConfigManager.ErrorConfig.dicInfo[code].msg;
            if( !string.IsNullOrEmpty( msgOrigin ) ){
                msgContent = msgOrigin;
            }         
        }

        return msgContent;
    }
}
