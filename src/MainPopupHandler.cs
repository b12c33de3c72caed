using UnityEngine;

/// <summary>
/// Empty component; attaching it adds no behaviour to its object.
/// </summary>
public class MainPopupHandler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
