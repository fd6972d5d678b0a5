/*
 * Draws a straight segment with a sprite by centring, rotating and stretching the object between
 * two points, and tints it with nondrawcolor while a 2D linecast along it hits the msck layers.
 * Every setter reapplies the transform or colour at once, so the renderer cached in Awake must
 * exist before Initialise or any setter runs. Each frame the blocked result feeds the shared
 * overlapeed flag on LineDemo.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Line : MonoBehaviour
{
    Vector2 startPosition;
    Vector2 endPosition;
    float lineWidth;
    Color lineColor;
    bool blocked;

    SpriteRenderer lineRenderer;

    public LayerMask msck;

    public Color nondrawcolor;

   
    public Vector2 start
    {
        get { return startPosition; }
        set
        {
            startPosition = value;
            UpdatePosition();
        }
    }

    public Vector2 end
    {
        get { return endPosition; }
        set
        {
            endPosition = value;
            UpdatePosition();
        }
    }

    public float width
    {
        get { return lineWidth; }
        set
        {
            lineWidth = value;
            UpdateWidth();
        }
    }

    public Color color
    {
        get { return lineColor; }
        set
        {
            lineColor = value;
            UpdateColor();
        }
    }

    void Awake()
    {
        lineRenderer = GetComponent<SpriteRenderer>();
       
    }


    public void Initialise(Vector2 start, Vector2 end, float width, Color color)
    {
        this.startPosition = start;
        this.endPosition = end;
        this.lineWidth = width;
        this.lineColor = color;

        UpdatePosition();
        UpdateWidth();
        UpdateColor();
    }

    private void UpdatePosition()
    {
        Vector2 dir = endPosition - startPosition;
        float distance = dir.magnitude;
        // When start equals end, dir stays zero instead of dividing by zero; Atan2(0,0) then gives
        // angle 0 and the x scale becomes 0.
        Vector2 dirNorm = distance > 0 ? dir / distance : dir;

        // Midpoint of the two ends: (0,0) to (4,2) puts the object at (2,1).
        Vector3 localPosition = new Vector3(startPosition.x + endPosition.x, startPosition.y + endPosition.y) / 2;

        lineRenderer.transform.position = localPosition;

        float angle = Mathf.Atan2(dirNorm.y, dirNorm.x) * Mathf.Rad2Deg;
        lineRenderer.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        // X scale is half the segment length, so a length of 4 gives 2; y takes the width and z is
        // kept.
        lineRenderer.transform.localScale = new Vector3(distance / 2.0f, width, lineRenderer.transform.localScale.z);
    }

    private void UpdateWidth()
    {
        lineRenderer.transform.localScale = lineRenderer.transform.localScale.WithY(lineWidth);
    }

    private void UpdateColor()
    {
        lineRenderer.color = lineColor;
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        Debug.Log(collision.collider.name);
        FindObjectOfType<LineDemo>().overlapeed = true;
    }
    private void Update()
    {
        // Start and end are used as world-space points.
        RaycastHit2D hit = Physics2D.Linecast(startPosition, endPosition, msck);
        blocked = hit.transform != null;
        if (hit.transform == null)
        {
            // A clear line resets the flag only to whether any other active line is still blocked,
            // so one blocked line keeps it true.
            FindObjectOfType<LineDemo>().overlapeed = FindObjectOfType<LineFactory>().GetActive().Exists(other => other.blocked);

            lineRenderer.color = lineColor;
        }
        else
        if (hit.transform != null)
        {
            lineRenderer.color = nondrawcolor;
            FindObjectOfType<LineDemo>().overlapeed = true;
        }
    }
}
