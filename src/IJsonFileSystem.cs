// Where saved contexts (small JSON records) and data files are read and written.
public interface IJsonFileSystem
{
    string LoadContext(string key);

    void SaveContext(string key, string content);

    string Read(string path);

    void Write(string path, string content);
}
