/*
 * A component holding one flag, overlapeed, which the tests read.
 */
using UnityEngine;

public class LineDemo : MonoBehaviour
{
    public bool overlapeed;
}
