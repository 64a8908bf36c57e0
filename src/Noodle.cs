using UnityEngine;
using System.Linq;

/// <summary>
/// Runs in the editor too, so the line follows the points while editing.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(LineRenderer))]
public class Noodle : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public Transform[] points;
    Rigidbody2D Rigidbody2;
    // Start is called before the first frame update
    public void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        // Must match points.Length, or SetPositions drops or misses points.
        lineRenderer.positionCount = points.Length;
    }

    // Update is called once per frame
    public void Update()
    {
        // Rebuilt every frame so the line tracks the moving points.
        lineRenderer.SetPositions(points.Select(q => q.position).ToArray());
    }

}
