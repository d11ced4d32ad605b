/*
 * Stores one tyre-mark sample: a position, a normal, a tangent, the extra positions posl and posr,
 * an intensity and lastIndex.
 */
using UnityEngine;

public class MarkPoint
{
    public Vector3 pos = Vector3.zero;
    public Vector3 normal = Vector3.zero;
    public Vector4 tangent = Vector4.zero;
    public Vector3 posl = Vector3.zero;
    public Vector3 posr = Vector3.zero;
    public float intensity;
    public int lastIndex = 0;
}
