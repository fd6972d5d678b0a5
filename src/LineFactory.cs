using System.Collections.Generic;
using UnityEngine;

public class LineFactory : MonoBehaviour
{
    public GameObject linePrefab;

    public int maxLines = 50;

    Line[] pooledLines;
    int currentIndex;

    void Start()
    {
        
    }

    public Line GetLine(Vector2 start, Vector2 end, float width, Color color)
    {
        GameObject lineGameObject = Instantiate(linePrefab);
        Line line = lineGameObject.GetComponent<Line>();

        line.Initialise(start, end, width, color);
        line.gameObject.SetActive(true);

        return line;
    }

    public List<Line> GetActive()
    {
        List<Line> linesActive = new List<Line>();

        foreach (Line line in pooledLines)
        {
            if (line.gameObject.activeSelf)
            {
                linesActive.Add(line);
            }
        }

        return linesActive;
    }
}
