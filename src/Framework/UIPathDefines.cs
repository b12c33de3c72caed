using System;

// Where UIManager finds a panel: the prefab is Resources/UGUIPrefab/<EnumUIType name>; a componentType, when given,
// names the panel's script type.
public static class UIPathDefines
{
    public static string GetPrefabPathByType(EnumUIType uiType, string componentType)
    {
        return AppConst.UIPREFAB + uiType;
    }

    public static Type GetUIScriptByType(EnumUIType uiType, string componentType)
    {
        return string.IsNullOrEmpty(componentType) ? null : Type.GetType(componentType);
    }
}
