/*
 * Walks a shared list of Android permission names, skipping granted ones and requesting the first
 * missing one, and the walk ends there. GetAndroid fills the list, reports whether any permission
 * is missing and starts the walk.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Android;

public static class AndroidPermissionMgr
{
    public static List<string> permissionList = new List<string>();
    private static int index;

    public static void StartCheckPermission(float time=0)
    {

        index = 0;
        if (permissionList.Count > 0)
        {
            Get(permissionList[index],time);
        }
    }

    static void Get(string type, float time)
    {
        if (!Permission.HasUserAuthorizedPermission(type))
        {
            Permission.RequestUserPermission(type);
            return;
        }
        else
        {
            // Only a granted entry moves the walk on; with three entries all granted, indexes 0, 1
            // and 2 are checked.
            if (index < permissionList.Count - 1)
            {
              
                index += 1;
                Get(permissionList[index], time);
            }
        }
    }

    public static bool GetAndroid()
    {
        // Each call appends these names again, so repeated calls leave duplicates in the list.
        permissionList.Add("android.permission.READ_PHONE_STATE");
        permissionList.Add("android.permission.READ_EXTERNAL_STORAGE");
        permissionList.Add("android.permission.WRITE_EXTERNAL_STORAGE");
        bool state = false;
        for (int i = 0; i < permissionList.Count; i++)
        {
            if(!Permission.HasUserAuthorizedPermission(permissionList[i]))
            {
                state = true;
            }
        }
        StartCheckPermission();
        return state;
    }

}
