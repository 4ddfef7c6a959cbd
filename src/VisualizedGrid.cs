/*
 * Declares an empty MonoBehaviour that adds no data or behaviour of its own.
 */
using UnityEngine;

public class VisualizedGrid: MonoBehaviour
{

}
