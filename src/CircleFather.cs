using UnityEngine;

/// <summary>
/// Holds a value and point references; no logic runs.
/// </summary>
public class CircleFather : MonoBehaviour
{
    public int ro;
    public Transform[] points;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
