namespace Data
{
	public interface IDataSet
	{
		void Load(string postfix);
	}
}

// Holds the data set in use. The postfix names the folder under Assets/Data/text; Data loads it on
// first use, Reload loads it again, LoadBinary returns a separate copy.
public class DataContainer<T> where T : class, Data.IDataSet, new()
{
	static string postfix = "MASTER";
	static T data;

	public static T Data
	{
		get
		{
			if (data == null)
				data = LoadBinary();
			return data;
		}
	}

	public static string GetPostfix()
	{
		return postfix;
	}

	public static void SetPostfix(string value)
	{
		postfix = value;
	}

	public static T LoadBinary()
	{
		T result = new T();
		result.Load(postfix);
		return result;
	}

	public static void Reload()
	{
		data = LoadBinary();
	}
}
