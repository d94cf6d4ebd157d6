using UnityEngine;

/// <summary>
/// Behaviour with no logic.
/// </summary>
public class FadeInAnim : MonoBehaviour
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
