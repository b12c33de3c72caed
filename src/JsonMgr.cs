using System.IO;
using LitJson;
using UnityEngine;

public class JsonMgr
{
	static JsonMgr instance = new JsonMgr();
    public static JsonMgr Instance => instance;

	/// <summary>
	/// JsonUtility는 배열, List, Dictionary, new Vector3() 등 Class동시에 다중으로 저장 불가.
	/// 참고용으로 쓰기.
	/// </summary>
	JsonMgr()
    {
    }

	/// <summary>
	/// Writes to persistentDataPath as fileName.json, replacing any existing file. An unmatched
	/// type writes an empty file.
	/// </summary>
	public void SaveData(object data, string fileName, JsonType type = JsonType.LitJson)
	{
		string path = Application.persistentDataPath + "/" + fileName + ".json";
		string jsonData = "";

        switch (type)
		{
			case JsonType.JsonUtlity:
				jsonData = JsonUtility.ToJson(data);
				break;
			case JsonType.LitJson:
				jsonData = JsonMapper.ToJson(data);
				break;
		}

		File.WriteAllText(path, jsonData);
	}

	/// <summary>
	/// Looks in streamingAssetsPath first and falls back to persistentDataPath only when that file
	/// is absent. A file written by SaveData is therefore never read while a streaming-assets copy
	/// of the same name exists.
	/// </summary>
	public T LoadData<T>(string fileName, JsonType type = JsonType.LitJson) where T : new()
	{
		string path = Application.streamingAssetsPath + "/" + fileName + ".json";
		if (!File.Exists(path))
		{
			path = Application.persistentDataPath + "/" + fileName + ".json"; // 업그레이드 된 데이터가 저장되어 있다면
		}

		if (!File.Exists(path))
		{
			// With no file in either place, a freshly constructed T is returned instead of null.
			return new T(); // 디폴트 데이터가 없다면, 새로운 데이터를 생성
		}

		string jsonData = File.ReadAllText(path);
		// An unmatched type returns default(T), which is null for reference types.
		T data = default(T);
		switch (type)
		{
			case JsonType.JsonUtlity:
				data = JsonUtility.FromJson<T>(jsonData);
				break;
			case JsonType.LitJson:
				data = JsonMapper.ToObject<T>(jsonData);
				break;
		}

		return data;
	}
}
