using System.Security.Cryptography;
using UnityEngine;

public class BaseManager : MonoBehaviour
{
    /// <summary>
    /// Each instance survives scene loads; unlike Main, duplicates are not destroyed.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
