using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AgreementHandle : BaseUI
{
    public override EnumUIType GetUIType()
    {
        return EnumUIType.AgreementPanel;
    }

    Button okBtn;
    Button cancelBtn;

    Button yinsiBtn;
    Button userBtn;
    Button childrenBtn;
    protected override void OnAwake()
    {
        base.OnAwake();

        okBtn = transform.Find("btn/okBtn").GetComponent<Button>();
        cancelBtn = transform.Find("btn/cancelBtn").GetComponent<Button>();

        yinsiBtn = transform.Find("Content/yinsiBtn").GetComponent<Button>();
        userBtn = transform.Find("Content/userBtn").GetComponent<Button>();
        childrenBtn = transform.Find("Content/childrenBtn").GetComponent<Button>();
    }

    protected override void OnStart()
    {
        base.OnStart();
        okBtn.onClick.AddListener(OK);
        cancelBtn.onClick.AddListener(Cancel);
        yinsiBtn.onClick.AddListener(OpenYinSi);
        userBtn.onClick.AddListener(OpenUser);
        childrenBtn.onClick.AddListener(OpenChildren);


    }

    private void OpenYinSi()
    {
        Application.OpenURL("http://agreement.example/secret");
    }

    private void OpenUser()
    {
        Application.OpenURL("http://agreement.example/user");
    }
    private void OpenChildren()
    {
        Application.OpenURL("http://agreement.example/children/");
    }
    void OK()
    {
    
        PlayerPrefs.SetInt("popAgreeMent", 1);
        MessageCenter.Instance.SendMessage("UPDATE_AGREEMENT", this, null, new Dictionary<string, object>());
        CloseUI();
        #if UNITY_ANDROID
        AndroidPermissionMgr.permissionList.Add("android.permission.READ_PHONE_STATE");
        AndroidPermissionMgr.permissionList.Add("android.permission.WRITE_EXTERNAL_STORAGE");
        AndroidPermissionMgr.permissionList.Add("android.permission.READ_EXTERNAL_STORAGE");
        AndroidPermissionMgr.StartCheckPermission(0.02f);
        #endif
    }

    void Cancel()
    {

        Application.Quit();
    }
    
}
