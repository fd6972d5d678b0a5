/*
 * Ring-buffer pool of Line objects: Start creates maxLines inactive copies, GetLine hands them out
 * in turn and reuses the oldest once all are used, and GetActive collects those currently shown;
 * Start must run before either call.
 */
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
        pooledLines = new Line[maxLines];
        for (int i = 0; i < maxLines; i++)
        {
            pooledLines[i] = Instantiate(linePrefab).GetComponent<Line>();
            pooledLines[i].gameObject.SetActive(false);
        }
    }

    public Line GetLine(Vector2 start, Vector2 end, float width, Color color)
    {
        Line line = pooledLines[currentIndex];
        // Wraps with modulo: with maxLines 50, index 49 goes to 0, so the 51st call reinitialises
        // the first line even if it is still active.
        currentIndex = (currentIndex + 1) % maxLines;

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
