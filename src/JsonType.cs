/// <summary>
/// Selects JSON library: JsonUtlity at zero or LitJson at one.
/// </summary>
public enum JsonType
{
	JsonUtlity = 0,
	LitJson = 1
}
